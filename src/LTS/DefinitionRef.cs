using System.Collections.Generic;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.Ultility;
using PAT.PAR.Assertions;

namespace PAT.PAR.LTS
{
    /// <summary>A named process definition: its name, its parameter names and its body.</summary>
    public sealed class Definition
    {
        public string Name;

        public string[] LocalVariables;

        /// <summary>Settable after construction, so that a body can refer to its own definition.</summary>
        public PARProcess Process;

        /// <summary>Set while the body is being walked, so that recursion stops there.</summary>
        internal bool Visiting;

        public Definition(string name, string[] localVariables, PARProcess process)
        {
            Name = name;
            LocalVariables = localVariables;
            Process = process;
        }
    }

    /// <summary>
    /// A call of a definition with arguments. Moving or timing it unfolds the body with the
    /// arguments put in for the definition's parameters.
    /// </summary>
    public sealed class DefinitionRef : PARProcess
    {
        public Definition Def;

        public Expression[] Args;

        public DefinitionRef(Definition def, params Expression[] args)
        {
            Def = def;
            Args = args;
            ProcessID = PARDataStore.DataManager.InitializeProcessID("$" + ToString());
        }

        /// <summary>The body with the arguments put in; an indexed choice in it expands.</summary>
        public PARProcess Unfold()
        {
            Dictionary<string, Expression> mapping = new Dictionary<string, Expression>();
            for (int i = 0; i < Args.Length; i++)
                mapping[Def.LocalVariables[i]] = Args[i];
            return Def.Process.ClearConstant(mapping);
        }

        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            return Unfold().MoveOneStep(eStep);
        }

        public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
        {
            PARProcess body = Unfold();
            return body.SetTimer(timerID, clocks) ?? body;
        }

        public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            Expression[] args = new Expression[Args.Length];
            for (int i = 0; i < Args.Length; i++)
                args[i] = Args[i].ClearConstant(constMapping);
            return new DefinitionRef(Def, args);
        }

        public override List<string> GetGlobalVariables()
        {
            List<string> vars = new List<string>();
            foreach (Expression arg in Args)
                vars.AddList(arg.GetVars());
            if (Def.Visiting) return vars;
            Def.Visiting = true;
            List<string> bodyVars = Def.Process.GetGlobalVariables();
            Def.Visiting = false;
            bodyVars.RemoveAll(v => System.Array.IndexOf(Def.LocalVariables, v) >= 0);
            vars.AddList(bodyVars);
            return vars;
        }

        public override List<string> GetChannels()
        {
            if (Def.Visiting) return new List<string>();
            Def.Visiting = true;
            List<string> channels = Def.Process.GetChannels();
            Def.Visiting = false;
            return channels;
        }

        public override HashSet<string> GetAlphabets(Dictionary<string, string> visitedDefinitionRefs)
        {
            if (visitedDefinitionRefs.ContainsKey(Def.Name)) return new HashSet<string>();
            visitedDefinitionRefs.Add(Def.Name, Def.Name);
            return Def.Process.GetAlphabets(visitedDefinitionRefs);
        }

        public override bool MustBeAbstracted()
        {
            if (Def.Visiting) return false;
            Def.Visiting = true;
            bool result = Def.Process.MustBeAbstracted();
            Def.Visiting = false;
            return result;
        }

        public override string ToString()
        {
            return Def.Name + "(" + string.Join(", ", (object[])Args) + ")";
        }
    }
}
