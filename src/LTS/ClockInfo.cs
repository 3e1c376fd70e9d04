/*
 * Gathers the clocks and clock constraints produced while timers are assigned to processes. Each
 * add records a clock ID. The two inequality variants also append a constraint: one from an
 * integer delay evaluated in GlobalEnv, the other from a parameter given by name.
 */
using System.Collections.Generic;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.Expressions.ExpressionClass;

namespace PAT.PAR.LTS
{
    public sealed class ClockInfo
    {
        public List<byte> Clocks;

        public Valuation GlobalEnv;

        public List<Constraint> Constraints;


        public ClockInfo(Valuation globalEnv, List<byte> clocks, List<Constraint> constraints)
        {
            GlobalEnv = globalEnv;
            Clocks = clocks;
            Constraints = constraints;
        }

        public void AddClock(byte ClockID)
        {
            Clocks.Add(ClockID);
        }

        public void AddInequality(byte ClockID, Expression DelayTime)
        {
            // DelayTime must evaluate to an IntConstant under GlobalEnv, because the as-cast
            // yields null otherwise and reading Value then throws.
            int delayValue = (EvaluatorDenotational.Evaluate(DelayTime, GlobalEnv) as IntConstant).Value;
            Clocks.Add(ClockID);
            Constraints.Add(Constraint.inequality(ClockID, delayValue));
        }

        public void AddParInequality(byte ClockID, string parameter)
        {
            Clocks.Add(ClockID);
            Constraints.Add(Constraint.parInequality(ClockID, parameter));
        }


    }
}
