/*
 * Represents a choice among several PAR processes, held either in indexed form or as a concrete
 * list of branches. While Processes is null, queries for alphabets, globals, channels and
 * abstraction are answered from the indexed definition's process. ClearConstant turns the indexed
 * form into the expanded form once parsing is over. In the expanded form, stepping and output and
 * input synchronization concatenate the results of each branch on the same configuration. The
 * choice is resolved by whichever branch's step the search follows.
 */
using System.Collections.Generic;
using PAT.PAR.Assertions;
using PAT.Common.Classes.Ultility;
using System.Text;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS;

namespace PAT.PAR.LTS
{
    public sealed class IndexChoice : PARProcess
    {
        /// <summary>
        /// Expanded branches. This is null while only IndexedProcessDefinition is set, and the
        /// query methods test it to pick their mode.
        /// </summary>
        public List<PARProcess> Processes;
        public IndexedProcess IndexedProcessDefinition;
        #region Public   Methods
        public IndexChoice(IndexedProcess definition)
        {
            IndexedProcessDefinition = definition;
        }

        /// <summary>
        /// The ID key prefixes each branch's ID with '#'. Branches with IDs 3 and 7 give "#3#7"
        /// before it is passed to the data manager, so the same branch IDs in the same order yield
        /// the same key string.
        /// </summary>
        public IndexChoice(List<PARProcess> processes)
        {
            Processes = processes;
            StringBuilder ids = new StringBuilder();

            foreach (PARProcess process in Processes)
            {
                ids.Append("#"); ids.Append(process.ProcessID);
            }

            ProcessID = PARDataStore.DataManager.InitializeProcessID(ids.ToString());
        }

        /// <summary>
        /// this function only moves forward the PEStep, ignoring channel information
        /// </summary>
        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            List<PARConfiguration> nextSteps = new List<PARConfiguration>();
            // No branch is preferred: the successors of every branch from the same configuration
            // are returned together, in branch order.
            for (int i = 0; i < Processes.Count; i++)
            {
                nextSteps.AddRange(Processes[i].MoveOneStep(eStep));
            }
            
            return nextSteps;
        }

        public override List<PARConfigurationWithChannelData> SyncOutput(PARConfiguration eStep)
        {
            List<PARConfigurationWithChannelData> nextSteps = new List<PARConfigurationWithChannelData>();
            for (int i = 0; i < Processes.Count; i++)
            {
                nextSteps.AddRange(Processes[i].SyncOutput(eStep));
            }
            return nextSteps;
        }

        public override List<PARConfiguration> SyncInput(PARConfigurationWithChannelData eStep)
        {
            List<PARConfiguration> nextSteps = new List<PARConfiguration>();
            for (int i = 0; i < Processes.Count; i++)
            {
                nextSteps.AddRange(Processes[i].SyncInput(eStep));
            }
            return nextSteps;
        }

        public override string ToString()
        {
            // The unexpanded form prints the choice operator in front of the indexed definition.
            if (Processes == null)
            {
                return "[]" + IndexedProcessDefinition;
            }

            // Expanded branches are wrapped in parentheses and separated by "[]", for example
            // "(P[]Q)".
            string result = "(";
            result += Processes[0];
            for (int i = 1; i < Processes.Count; i++)
            {
                result +=  "[]";
                result +=Processes[i].ToString();
            }
            result += ")";
            return result;
        }
        
        public override HashSet<string> GetAlphabets(Dictionary<string, string> visitedDefinitionRefs)
        {
            if (Processes == null)
            {
                return IndexedProcessDefinition.Process.GetAlphabets(visitedDefinitionRefs);
            }
            
            HashSet<string> alphabets = new HashSet<string>();
            for (int i = 0; i < Processes.Count; i++)
            {
                alphabets.UnionWith(Processes[i].GetAlphabets(visitedDefinitionRefs));
            }
            return alphabets;
        }

        public override List<string> GetGlobalVariables()
        {
            if (Processes == null)
            {
                return IndexedProcessDefinition.Process.GetGlobalVariables();
            }
            
            List<string> declaredBeforeGlobals = new List<string>();
            for (int i = 0; i < Processes.Count; i++)
            {
                List<string> vars = Processes[i].GetGlobalVariables();
                declaredBeforeGlobals.AddList(vars);
            }

            return declaredBeforeGlobals;
        }

        public override List<string> GetChannels()
        {
            if (Processes == null)
            {
                return IndexedProcessDefinition.Process.GetChannels();
            }
            
            List<string> result = new List<string>();
            for (int i = 0; i < Processes.Count; i++)
            {
                List<string> vars = Processes[i].GetChannels();
                result.AddList(vars);
            }

            return result;
        }


        public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            List<PARProcess> processes = Processes;
            if (Processes == null)
            {
                // While parsing, constants are substituted inside the indexed definition but no
                // branches are built. After parsing, the definition is expanded into concrete
                // processes using the constant mapping.
                if (SpecificationBase.IsParsing)
                    return new IndexChoice(IndexedProcessDefinition.ClearConstant(constMapping));
                processes = IndexedProcessDefinition.GetIndexedProcesses(constMapping);
            }
            List<PARProcess> resultingProcesses = new List<PARProcess>();

            for (int i = 0; i < processes.Count; i++)
            {
                PARProcess clearedProcess = processes[i].ClearConstant(constMapping);
                // Stop yields no successors from MoveOneStep, so removing it does not shrink the
                // stepping result.
                if (clearedProcess is Stop) continue; //ignore all stop branches
                resultingProcesses.Add(clearedProcess);
            }

            // With exactly one surviving branch the result is still an IndexChoice holding that
            // single process.
            if (resultingProcesses.Count == 0) 
                return new Stop();//This happens when there are no valid branches in the indexed process

            return new IndexChoice(resultingProcesses);
        }

        public override bool MustBeAbstracted()
        {
            if (Processes == null)
            {
                return IndexedProcessDefinition.Process.MustBeAbstracted();
            }
            
            // A single branch that needs abstraction makes the whole choice need it.
            for (int i = 0; i < Processes.Count; i++)
            {
                if (Processes[i].MustBeAbstracted()) return true;
            }

            return false;
        }

        public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
        {
            List<PARProcess> resultingProcess = new List<PARProcess>();
            // Null means nothing changed. Unchanged branches are reused as they are, and a new
            // IndexChoice is built only if at least one branch returned a replacement.
            bool hasNewProcess = false;

            for (int i = 0; i < Processes.Count; i++)
            {
                PARProcess process = Processes[i].SetTimer(timerID, clocks);

                if (process == null)
                {
                    resultingProcess.Add(Processes[i]);
                    continue;
                }

                hasNewProcess = true;
                resultingProcess.Add(process);
            }

            if (hasNewProcess)
            {
                return new IndexChoice(resultingProcess);
            }

            return null;
        }
        #endregion
    }
}
