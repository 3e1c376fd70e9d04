using System.Collections.Generic;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.PAR.Assertions;

namespace PAT.PAR.LTS
{
    /// <summary>
    /// The waiting step of a waituntil: holds while the clock TimerID is at most Parameter, then
    /// terminates when the clock equals Parameter.
    /// </summary>
    public sealed class PARWaitProcess : PARProcess
    {
        public Variable Parameter;

        public byte TimerID;

        public PARWaitProcess(Variable parameter, byte timerID)
        {
            Parameter = parameter;
            TimerID = timerID;
            ProcessID = PARDataStore.DataManager.InitializeProcessID("W[" + Parameter + "]");
        }

        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            Constraint atParameter = eStep.TheConstraint.Clone();
            atParameter.AddParInequality(TimerID, TimerOperationType.Equals, Parameter.ToString());
            return new List<PARConfiguration> { new PARConfiguration(new Stop(), "terminate", null, eStep.GlobalEnv, false, false, atParameter) };
        }

        public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            return this;
        }

        /// <summary>Like the within: a given TimerID is kept, and the clock is bounded by Parameter.</summary>
        public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
        {
            if (TimerID != 0)
            {
                clocks.AddParInequality(TimerID, Parameter.ToString());
                return null;
            }
            clocks.AddParInequality(timerID, Parameter.ToString());
            return new PARWaitProcess(Parameter, timerID);
        }

        public override string ToString()
        {
            return "wait[" + Parameter + "]" + Constraint.ClockToString(TimerID);
        }
    }
}
