/*
 * Exercises Constraint, the zone of clock and parameter inequalities, on its own. Each test calls
 * Spec with its parameter names and discards the result, so only building that specification
 * matters. The zones are built by hand: clocks are started, delayed and bounded, then hidden,
 * renamed in IDs or negated. The tests compare the printed constraints or IDs with the expected
 * text.
 */
using System.Collections.Generic;
using PAT.PAR.LTS;
using Xunit;
using static PAT.PAR.Tests.Models;

namespace PAT.PAR.Tests
{
    /// <summary>The zone operations the assertions rest on, through Constraint.</summary>
    public class ConstraintTests
    {
        /// <summary>The parameter constraint left by a clock, started and delayed, with x1 op 5 and x1 parOp p.</summary>
        static Constraint ParameterZone(TimerOperationType op, TimerOperationType parOp)
        {
            // Test 341 shows the trace: x1 >= 5 with x1 <= p hides to 5 <= p. x1 < 5 with x1 >= p
            // hides to p < 5, and 0 <= p from the non-negative start stays in the text.
            Constraint zone = Constraint.constraintWithNonNegativeParameters();
            zone.AddClock(zone.GetNewClockID());
            zone.Delay();
            zone.AddInequality(1, op, 5);
            // The literal clock 1 names the clock just added, so this relies on GetNewClockID
            // giving 1 on a fresh zone.
            zone.AddParInequality(1, parOp, "p");
            return zone.HideAllClocks();
        }

        [Fact]
        public void HidingABoundedClockLeavesTheParameterConstraint()
        {
            Spec("p");
            Assert.Equal("    5 <= p", ParameterZone(TimerOperationType.GreaterThanOrEqualTo, TimerOperationType.LessThanOrEqualTo).ToString());
            Assert.Equal("    0 <= p\n& p < 5", ParameterZone(TimerOperationType.LessThan, TimerOperationType.GreaterThanOrEqualTo).ToString());
        }

        /// <summary>Two clocks, the older one at least 3: started as clock 1 then 2, or as 2 then 1.</summary>
        static Constraint TwoClocks(byte older, byte newer)
        {
            Constraint zone = Constraint.constraintWithNonNegativeParameters();
            zone.AddClock(older);
            zone.Delay();
            zone.AddClock(newer);
            zone.Delay();
            // By now the older clock has been delayed twice and the newer once, so the two clocks
            // are not interchangeable.
            zone.AddInequality(older, TimerOperationType.GreaterThanOrEqualTo, 3);
            return zone;
        }

        [Fact]
        public void EquivalenceReductionRenamesClocksInTheOrderSeen()
        {
            Spec("p");
            // The flag is static and shared by every test, so it is saved here and put back in the
            // finally block.
            bool reduction = Constraint.EQUIVALENCE_REDUCTION;
            try
            {
                Constraint.EQUIVALENCE_REDUCTION = true;
                // With reduction on, clocks are renamed in the order the list gives them. Clocks
                // 1,2 and 2,1 then yield equal IDs, while raw numbering keeps them apart.
                Assert.Equal(TwoClocks(1, 2).GetID(new List<byte> { 1, 2 }), TwoClocks(2, 1).GetID(new List<byte> { 2, 1 }));
                Constraint.EQUIVALENCE_REDUCTION = false;
                Assert.NotEqual(TwoClocks(1, 2).GetID(new List<byte> { 1, 2 }), TwoClocks(2, 1).GetID(new List<byte> { 2, 1 }));
            }
            finally
            {
                Constraint.EQUIVALENCE_REDUCTION = reduction;
            }
        }

        static Constraint Negated(Constraint zone, int p)
        {
            Constraint negated = Constraint.constraintWithNonNegativeParameters();
            // Incompatible fills negated with the negation of the zone's inequality that the
            // reference value p breaks. If p breaks none, negated ends unsatisfiable, as the value
            // 7 shows against 5 <= p.
            zone.Incompatible(false, new[] { p }, negated);
            return negated;
        }

        [Fact]
        public void IncompatibleNegatesTheInequalityTheReferencePointViolates()
        {
            Spec("p");
            Constraint atLeast5 = ParameterZone(TimerOperationType.GreaterThanOrEqualTo, TimerOperationType.LessThanOrEqualTo);
            Assert.Equal("    p < 5", Negated(atLeast5, 3).ToString());
            Assert.False(Negated(atLeast5, 7).IsSatisfiable());
            // For an equality, the strict side the reference point lies on.
            Assert.Equal("    5 < p", Negated(ParameterZone(TimerOperationType.Equals, TimerOperationType.Equals), 7).ToString());
        }

        /// <summary>
        /// Eleven names, a to k; the checks want k printed whole in its own bound and no "b0"
        /// anywhere in the text.
        /// </summary>
        [Fact]
        public void NamesOfElevenOrMoreVariablesPrintWhole()
        {
            Spec("a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k");
            string text = Constraint.constraintWithNonNegativeParameters().ToString();
            Assert.Contains("& 0 <= k\n", text);
            Assert.DoesNotContain("b0", text);
        }
    }
}
