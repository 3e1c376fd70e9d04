// Stand-in for the host framework's assertions, which can't be had. Each base assertion runs a
// plain search over the states from InitialStep (breadth first through MakeOneMove(), told apart
// by GetID()) and states its verdict with the assertion's text and the counts.
using System.Collections.Generic;
using System.Linq;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;

namespace PAT.Common.Classes.SemanticModels.LTS.Assertion
{
    public enum QueryConstraintType { NONE, MAX, MIN }

    static class Tau
    {
        public const string EVENT = "τ";

        /// <summary>Whether the graph given by its edges holds a cycle.</summary>
        public static bool HasCycle(Dictionary<string, List<string>> edges)
        {
            Dictionary<string, bool> onPath = new Dictionary<string, bool>();
            foreach (string start in edges.Keys)
            {
                if (onPath.ContainsKey(start)) continue;
                Stack<KeyValuePair<string, IEnumerator<string>>> path = new Stack<KeyValuePair<string, IEnumerator<string>>>();
                onPath[start] = true;
                path.Push(new KeyValuePair<string, IEnumerator<string>>(start, edges[start].GetEnumerator()));
                while (path.Count != 0)
                {
                    KeyValuePair<string, IEnumerator<string>> top = path.Peek();
                    if (!top.Value.MoveNext())
                    {
                        onPath[top.Key] = false;
                        path.Pop();
                        continue;
                    }
                    string next = top.Value.Current;
                    bool open;
                    if (onPath.TryGetValue(next, out open))
                    {
                        if (open) return true;
                        continue;
                    }
                    onPath[next] = true;
                    List<string> nextEdges;
                    path.Push(new KeyValuePair<string, IEnumerator<string>>(next,
                        (edges.TryGetValue(next, out nextEdges) ? nextEdges : new List<string>()).GetEnumerator()));
                }
            }
            return false;
        }
    }

    /// <summary>INVALID when a reachable state has no successor and some transition other than
    /// "terminate" leads into it; with the nontermination flag, when any reachable state has no successor.</summary>
    public abstract class AssertionDeadLock : AssertionBase
    {
        protected bool IsNontermination;

        protected AssertionDeadLock() { }

        protected AssertionDeadLock(bool isNontermination) { IsNontermination = isNontermination; }

        public override void RunVerification()
        {
            VerificationOutput.VerificationResult = VerificationResultType.VALID;
            // States without successors, and states that a transition other than "terminate" enters.
            HashSet<string> stuck = new HashSet<string>(), entered = new HashSet<string>();
            Explore((state, successors) =>
            {
                bool deadlock = successors.Count == 0 && (IsNontermination || state.Event != "terminate" || entered.Contains(state.GetID()));
                if (successors.Count == 0) stuck.Add(state.GetID());
                foreach (string id in successors.Where(s => s.Event != "terminate").Select(s => s.GetID()))
                    deadlock |= entered.Add(id) && stuck.Contains(id);
                if (!deadlock) return true;
                VerificationOutput.VerificationResult = VerificationResultType.INVALID;
                return false;
            });
        }

        public override string GetResultString() { return Verdict(); }

        public override string ToString()
        {
            return StartingProcess + (IsNontermination ? " nonterminating" : " deadlockfree");
        }
    }

    /// <summary>INVALID when a cycle of "τ" steps is reachable.</summary>
    public abstract class AssertionDivergence : AssertionBase
    {
        public override void RunVerification()
        {
            Dictionary<string, List<string>> tauEdges = new Dictionary<string, List<string>>();
            Explore((state, successors) =>
            {
                tauEdges[state.GetID()] = successors.Where(s => s.Event == Tau.EVENT).Select(s => s.GetID()).ToList();
                return true;
            });
            VerificationOutput.VerificationResult = Tau.HasCycle(tauEdges) ? VerificationResultType.INVALID : VerificationResultType.VALID;
        }

        public override string GetResultString() { return Verdict(); }

        public override string ToString() { return StartingProcess + " divergencefree"; }
    }

    /// <summary>VALID when a reachable state's GlobalEnv makes ReachableStateCondition true.</summary>
    public abstract class AssertionReachability : AssertionBase
    {
        public string ReachableStateLabel;
        public Expression ReachableStateCondition;

        protected AssertionReachability(string label) { ReachableStateLabel = label; }

        protected bool Holds(ConfigurationBase state)
        {
            return ((BoolConstant)EvaluatorDenotational.Evaluate(ReachableStateCondition, state.GlobalEnv)).Value;
        }

        /// <summary>Called on each reachable state; returns false to stop the search.</summary>
        protected virtual bool Visit(ConfigurationBase state)
        {
            if (!Holds(state)) return true;
            VerificationOutput.VerificationResult = VerificationResultType.VALID;
            return false;
        }

        public override void RunVerification()
        {
            VerificationOutput.VerificationResult = VerificationResultType.INVALID;
            Explore((state, successors) => Visit(state));
        }

        public override string GetResultString() { return Verdict(); }

        public override string ToString() { return StartingProcess + " reaches " + ReachableStateLabel; }
    }

    /// <summary>The least (MIN) or greatest (MAX) value of ConstraintCondition over the reachable
    /// states where the condition holds.</summary>
    public abstract class AssertionReachabilityWith : AssertionReachability
    {
        public QueryConstraintType ConstraintType;
        public Expression ConstraintCondition;
        public int? Value;

        protected AssertionReachabilityWith(string label, QueryConstraintType constraintType, Expression constraintCondition)
            : base(label)
        {
            ConstraintType = constraintType;
            ConstraintCondition = constraintCondition;
        }

        protected override bool Visit(ConfigurationBase state)
        {
            if (ConstraintType == QueryConstraintType.NONE) return base.Visit(state);
            if (!Holds(state)) return true;
            VerificationOutput.VerificationResult = VerificationResultType.VALID;
            int value = ((IntConstant)EvaluatorDenotational.Evaluate(ConstraintCondition, state.GlobalEnv)).Value;
            if (Value == null || (ConstraintType == QueryConstraintType.MAX ? value > Value : value < Value))
                Value = value;
            return true;
        }

        public override void RunVerification()
        {
            Value = null;
            base.RunVerification();
        }

        public override string GetResultString()
        {
            if (Value == null) return Verdict();
            return Verdict() + "\nThe " + (ConstraintType == QueryConstraintType.MAX ? "maximum" : "minimum")
                + " value of " + ConstraintCondition + " is " + Value + ".";
        }

        public override string ToString()
        {
            return base.ToString() + " with " + ConstraintType.ToString().ToLower() + "(" + ConstraintCondition + ")";
        }
    }

    /// <summary>
    /// Traces refinement: walks pairs (implementation state, set of specification states closed
    /// under "τ"); INVALID when the implementation does a visible event that no state in the set can.
    /// </summary>
    public abstract class AssertionRefinement : AssertionBase
    {
        public ConfigurationBase InitSpecStep;

        public abstract string SpecProcess { get; }

        protected virtual bool ChecksFailures { get { return false; } }

        protected virtual bool ChecksDivergence { get { return false; } }

        protected virtual string Relation { get { return " refines "; } }

        private Dictionary<string, List<ConfigurationBase>> moves;

        private List<ConfigurationBase> Moves(ConfigurationBase state)
        {
            List<ConfigurationBase> result;
            string id = state.GetID();
            if (!moves.TryGetValue(id, out result))
                moves[id] = result = new List<ConfigurationBase>(state.MakeOneMove());
            return result;
        }

        private SortedDictionary<string, ConfigurationBase> TauClosure(IEnumerable<ConfigurationBase> states)
        {
            SortedDictionary<string, ConfigurationBase> closure = new SortedDictionary<string, ConfigurationBase>(System.StringComparer.Ordinal);
            Stack<ConfigurationBase> pending = new Stack<ConfigurationBase>(states);
            while (pending.Count != 0)
            {
                ConfigurationBase state = pending.Pop();
                string id = state.GetID();
                if (closure.ContainsKey(id)) continue;
                closure.Add(id, state);
                foreach (ConfigurationBase next in Moves(state).Where(s => s.Event == Tau.EVENT)) pending.Push(next);
            }
            return closure;
        }

        /// <summary>Whether a cycle of "τ" steps can be reached from state by "τ" steps.</summary>
        private bool Diverges(ConfigurationBase state)
        {
            Dictionary<string, List<string>> tauEdges = new Dictionary<string, List<string>>();
            foreach (ConfigurationBase reached in TauClosure(new[] { state }).Values)
                tauEdges[reached.GetID()] = Moves(reached).Where(s => s.Event == Tau.EVENT).Select(s => s.GetID()).ToList();
            return Tau.HasCycle(tauEdges);
        }

        private bool Stable(ConfigurationBase state)
        {
            return Moves(state).All(s => s.Event != Tau.EVENT);
        }

        public override void RunVerification()
        {
            moves = new Dictionary<string, List<ConfigurationBase>>();
            VerificationOutput.VerificationResult = VerificationResultType.VALID;
            VerificationOutput.Transitions = 0;
            HashSet<string> seen = new HashSet<string>();
            Queue<KeyValuePair<ConfigurationBase, SortedDictionary<string, ConfigurationBase>>> pending =
                new Queue<KeyValuePair<ConfigurationBase, SortedDictionary<string, ConfigurationBase>>>();
            pending.Enqueue(new KeyValuePair<ConfigurationBase, SortedDictionary<string, ConfigurationBase>>(InitialStep, TauClosure(new[] { InitSpecStep })));
            while (pending.Count != 0 && VerificationOutput.VerificationResult == VerificationResultType.VALID)
            {
                ConfigurationBase impl = pending.Peek().Key;
                SortedDictionary<string, ConfigurationBase> specs = pending.Dequeue().Value;
                List<ConfigurationBase> implMoves = Moves(impl);
                if (ChecksFailures && Stable(impl))
                {
                    HashSet<string> events = new HashSet<string>(implMoves.Select(s => s.Event));
                    if (!specs.Values.Any(s => Stable(s) && Moves(s).All(m => events.Contains(m.Event))))
                        VerificationOutput.VerificationResult = VerificationResultType.INVALID;
                }
                if (ChecksDivergence && Diverges(impl) && !specs.Values.Any(Diverges))
                    VerificationOutput.VerificationResult = VerificationResultType.INVALID;

                foreach (ConfigurationBase next in implMoves)
                {
                    VerificationOutput.Transitions++;
                    SortedDictionary<string, ConfigurationBase> nextSpecs = next.Event == Tau.EVENT ? specs
                        : TauClosure(specs.Values.SelectMany(s => Moves(s).Where(m => m.Event == next.Event)));
                    if (nextSpecs.Count == 0)
                        VerificationOutput.VerificationResult = VerificationResultType.INVALID;
                    else if (seen.Add(next.GetID() + "|" + string.Join(",", nextSpecs.Keys)))
                        pending.Enqueue(new KeyValuePair<ConfigurationBase, SortedDictionary<string, ConfigurationBase>>(next, nextSpecs));
                }
            }
            VerificationOutput.NoOfStates = seen.Count + 1;
        }

        public override string GetResultString() { return Verdict(); }

        public override string ToString() { return StartingProcess + Relation + SpecProcess; }
    }

    /// <summary>Failures refinement: also, at an implementation state with no "τ" step, its events
    /// must include all the events of some set state with no "τ" step.</summary>
    public abstract class AssertionRefinementF : AssertionRefinement
    {
        protected override bool ChecksFailures { get { return true; } }

        protected override string Relation { get { return " refines<F> "; } }
    }

    /// <summary>Failures-divergence refinement: also, a divergence of the implementation must be
    /// matched by one of the set.</summary>
    public abstract class AssertionRefinementFD : AssertionRefinementF
    {
        protected override bool ChecksDivergence { get { return true; } }

        protected override string Relation { get { return " refines<FD> "; } }
    }
}
