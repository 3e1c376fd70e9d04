/*
 * Wraps a PAR process so that each of its steps carries an inequality bounding the clock TimerID
 * by the named parameter. MoveOneStep adds the inequality to the configuration before delegating,
 * and re-wraps only successors reached by τ; any other event leaves the successor unwrapped.
 * SetTimer decides which clock the bound uses. Synchronisation, variables, channels, alphabets,
 * abstraction and concurrency queries go straight to the inner process.
 */
using System.Collections.Generic;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.PAR.Assertions;



namespace PAT.PAR.LTS
{
    public sealed class PARWithinProcess : PARProcess
    {
        public byte TimerID;

        public PARProcess FirstProcess;

        public Variable Parameter;
                
        public PARWithinProcess(PARProcess firstProcess, Variable parameter, byte timerID)
        {
            this.FirstProcess = firstProcess;
            this.Parameter = parameter;
            this.TimerID = timerID;
            // The ID is the inner ID followed by I[ and the parameter, so inner P with parameter d
            // gives PI[d]. TimerID is not part of it.
            ProcessID = PARDataStore.DataManager.InitializeProcessID(FirstProcess.ProcessID + "I[" + Parameter + "]");
        }
        

        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            string parameterName = Parameter.ToString();
            // The inequality is added to eStep itself, before the inner process computes its moves
            // from it.
            eStep.AddParInequality(TimerID, TimerOperationType.LessThanOrEqualTo, parameterName);

            List<PARConfiguration> result = FirstProcess.MoveOneStep(eStep);
            foreach (PARConfiguration aStep in result)
            {
                // A τ move keeps the successor inside a fresh wrapper with the same parameter and
                // clock. Any other event returns the inner successor bare.
                if (aStep.Event == "τ")
                    aStep.Process = new PARWithinProcess(aStep.Process, Parameter, TimerID);
            }
            return result;
        }

        public override List<PARConfigurationWithChannelData> SyncOutput(PARConfiguration eStep)
        {
            return FirstProcess.SyncOutput(eStep);
        }

        public override List<PARConfiguration> SyncInput(PARConfigurationWithChannelData eStep)
        {
            return FirstProcess.SyncInput(eStep);
        }

        public override List<string> GetGlobalVariables()
        {
            return FirstProcess.GetGlobalVariables();
        }

        public override List<string> GetChannels()
        {
            return FirstProcess.GetChannels();
        }

        public override string ToString()
        {
            // TimerID 0 is treated here and in SetTimer as no clock assigned yet, so no clock is
            // printed.
            if (TimerID == 0)
                return "(" + FirstProcess.ToString() + " within[" + Parameter + "])";
            return "(" + FirstProcess.ToString() + " within[" + Parameter + "]" + Constraint.ClockToString(TimerID) + ")";
        }

        public override HashSet<string> GetAlphabets(Dictionary<string, string> visitedDefinitionRefs)
        {
            return FirstProcess.GetAlphabets(visitedDefinitionRefs);
        }

        public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            return new PARWithinProcess(FirstProcess.ClearConstant(constMapping), Parameter, TimerID);
        }


        public override bool MustBeAbstracted()
        {
            return FirstProcess.MustBeAbstracted();
        }


        /// <summary>
        /// When the inner process yields a new process, the wrapper keeps its own clock if non-zero
        /// and otherwise takes timerID, recording the parameter inequality for that clock. When it
        /// yields null, an assigned clock is recorded and null returned; otherwise the original
        /// inner process is wrapped on timerID. For example, with TimerID 0 and offer 3, clock 3 is
        /// recorded.
        /// </summary>
        public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
        {
            PARProcess untimedFirstProc = FirstProcess.SetTimer(timerID, clocks);
            string parameterName = Parameter.ToString();

            if (untimedFirstProc != null)
            {
                if (TimerID != 0)
                {
                    clocks.AddParInequality(TimerID, parameterName);
                    return new PARWithinProcess(untimedFirstProc, Parameter, TimerID);
                }
                clocks.AddParInequality(timerID, parameterName);
                return new PARWithinProcess(untimedFirstProc, Parameter, timerID);
            }

            if (TimerID != 0)
            {
                clocks.AddParInequality(TimerID, parameterName);
                return null;
            }
            clocks.AddParInequality(timerID, parameterName);
            return new PARWithinProcess(FirstProcess, Parameter, timerID);
        }


        public override PARProcess GetTopLevelConcurrency(List<string> visitedDef)
        {
            return FirstProcess.GetTopLevelConcurrency(visitedDef);
        }
    }
}
