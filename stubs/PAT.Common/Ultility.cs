// Stand-in for the host framework's utilities, which can't be had: the parser's exception and the
// AddList extension the module's processes use.
using System;
using System.Collections.Generic;

namespace PAT.Common.Classes.Ultility
{
    public class ParsingException : Exception
    {
        /// <summary>Where in the model text the fault lies, as the host's parser gave it.</summary>
        public readonly object Token;

        public ParsingException(string message, object token) : base(message)
        {
            Token = token;
        }
    }

    public static class Ultility
    {
        /// <summary>Adds each item that the list does not hold yet.</summary>
        public static void AddList<T>(this List<T> list, IEnumerable<T> items)
        {
            foreach (T item in items)
                if (!list.Contains(item)) list.Add(item);
        }
    }
}
