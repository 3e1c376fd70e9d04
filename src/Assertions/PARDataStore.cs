using System.Collections.Generic;

namespace PAT.PAR.Assertions
{
    /// <summary>Gives each process text a short ID: the same for the same text, distinct otherwise.</summary>
    public sealed class PARDataStore
    {
        public static readonly PARDataStore DataManager = new PARDataStore();

        private readonly Dictionary<string, string> ProcessIDs = new Dictionary<string, string>();

        public string InitializeProcessID(string key)
        {
            lock (ProcessIDs)
            {
                string id;
                if (!ProcessIDs.TryGetValue(key, out id))
                {
                    id = ProcessIDs.Count.ToString();
                    ProcessIDs.Add(key, id);
                }
                return id;
            }
        }
    }
}
