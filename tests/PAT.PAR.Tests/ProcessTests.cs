using System.Collections.Generic;
using System.Linq;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.PAR.LTS;
using Xunit;
using static PAT.PAR.Tests.Models;

namespace PAT.PAR.Tests
{
    /// <summary>The rules of the process terms, through the states an assertion starts from.</summary>
    public class ProcessTests
    {
        static string Hidden(PARConfiguration state)
        {
            return state.TheConstraint.HideAllClocks().ToString();
        }

        [Fact]
        public void TimeoutFiresAtItsDelayWithinTheBound()
        {
            PARConfiguration[] next = Successors(Initial(P().Def.Process));
            Assert.Equal(new[] { "terminate", "τ" }, next.Select(s => s.Event));
            // Skip may end at any time up to both bounds; the timeout fires at 5, so only if p >= 5.
            Assert.Equal("Stop", next[0].Process.ToString());
            Assert.Equal("    0 <= p\n (TRUE)", Hidden(next[0]));
            Assert.Equal("(Stop within[p]x1)", next[1].Process.ToString());
            Assert.Equal("    5 <= p", Hidden(next[1]));
            Assert.Empty(Successors(next[1]));
        }

        [Fact]
        public void WaituntilWaitsForItsParameterThenTerminates()
        {
            // ((Skip within[q]) waituntil[p]): Skip ends by q, before or after p.
            PARConfiguration init = Initial(new PARWaituntilProcess(new PARWithinProcess(new Skip(), new Variable("q"), 0), new Variable("p"), 0), "p", "q");
            PARConfiguration[] next = Successors(init);
            Assert.Equal(new[] { "terminate", "τ" }, next.Select(s => s.Event));
            Assert.Equal("    0 <= p\n& p <= q", Hidden(next[0]));
            Assert.Equal("wait[p]x1", next[1].Process.ToString());
            Assert.Equal("    0 <= p\n& 0 <= q\n (TRUE)", Hidden(next[1]));

            PARConfiguration[] end = Successors(next[1]);
            Assert.Equal("terminate", end.Single().Event);
            Assert.Equal("Stop", end[0].Process.ToString());

            // A step of the inner process before it terminates keeps the wait-until around it.
            PARConfiguration timedOut = Successors(Initial(new PARWaituntilProcess(new TimeOutProcess(new Stop(), new Skip(), new IntConstant(1), 0), new Variable("p"), 0))).Single();
            Assert.Equal("(Skip waituntil[p]x1)", timedOut.Process.ToString());
        }

        [Fact]
        public void IndexedChoiceExpandsWhenItsDefinitionIsUnfolded()
        {
            // C(n) = []i:{1..n}@(Skip timeout[i] Stop), called as C(2)
            IndexedProcess indexed = new IndexedProcess(new TimeOutProcess(new Skip(), new Stop(), new Variable("i"), 0),
                new List<string> { "i" }, new List<Expression> { new IntConstant(1) }, new List<Expression> { new Variable("n") });
            DefinitionRef c = new DefinitionRef(new Definition("C", new[] { "n" }, new IndexChoice(indexed)), new IntConstant(2));
            PARConfiguration init = Initial(c);
            Assert.Equal("((Skip timeout[1]x1 Stop)[](Skip timeout[2]x1 Stop))", init.Process.ToString());
            // Both timeouts share the clock; the first fires at 1, before the second can.
            Assert.Equal(new[] { "terminate", "τ", "terminate" }, Successors(init).Select(s => s.Event));
        }

        [Fact]
        public void InterruptEndsWithTheFirstProcessOrAVisibleStepOfTheSecond()
        {
            PARConfiguration init = Initial(new Interrupt(new Skip(), new TimeOutProcess(new Stop(), new Skip(), new IntConstant(1), 0)));
            PARConfiguration[] next = Successors(init);
            Assert.Equal(new[] { "Stop", "(Skip|>Skip)" }, next.Select(s => s.Process.ToString()));
            // A silent step of the second keeps the first; a visible one drops it.
            PARConfiguration[] after = Successors(next[1]);
            Assert.Equal(new[] { "Stop", "Stop" }, after.Select(s => s.Process.ToString()));
        }

        [Fact]
        public void TimersThatStartTogetherShareAClockAndUnusedClocksAreDropped()
        {
            Constraint.EQUIVALENCE_REDUCTION = true;
            PARConfiguration init = Initial(new Interrupt(
                new TimeOutProcess(new Skip(), new Stop(), new IntConstant(3), 0),
                new TimeOutProcess(new Skip(), new Stop(), new IntConstant(4), 0)));
            Assert.Equal("((Skip timeout[3]x1 Stop)|>(Skip timeout[4]x1 Stop))", init.Process.ToString());
            Assert.Equal(1, init.getNbClocks());

            // Q() = (Stop timeout[1] Q()): after the timeout, the old clock goes and a new one starts.
            PARConfiguration q = Initial(Q());
            PARConfiguration again = Successors(q).Single();
            Assert.Equal(1, again.getNbClocks());
            Assert.Equal("(Stop timeout[1]x2 Q())", again.Process.ToString());
            Assert.Equal(q.GetID(), again.GetID());
        }
    }
}
