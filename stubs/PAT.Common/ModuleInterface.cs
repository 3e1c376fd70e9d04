// Stand-in for the host framework's module interface, which can't be had: the base classes of a
// specification, a state and an assertion, as the module's code uses them.
using System.Collections.Generic;
using PAT.Common.Classes.Expressions;

namespace PAT.Common.Classes.ModuleInterface
{
    public abstract class SpecificationBase
    {
        /// <summary>True while the host parses a model text.</summary>
        public static bool IsParsing;
    }

    public enum VerificationResultType { VALID, INVALID, UNKNOWN }

    public class VerificationOutput
    {
        public VerificationResultType VerificationResult = VerificationResultType.UNKNOWN;
        public long NoOfStates;
        public long Transitions;
    }

    public class ModelCheckingOptions
    {
        /// <summary>For each behavior, the engine names a caller may put in SelectedEngineName.</summary>
        public Dictionary<string, List<string>> AddimissibleBehaviors = new Dictionary<string, List<string>>();

        public void AddAddimissibleBehavior(string behavior, List<string> engines)
        {
            AddimissibleBehaviors[behavior] = engines;
        }
    }

    /// <summary>A state of the model: the event that led to it and the variables' values.</summary>
    public abstract class ConfigurationBase
    {
        public string Event;
        public Valuation GlobalEnv;

        public abstract IEnumerable<ConfigurationBase> MakeOneMove();

        /// <summary>Equal for states that are the same.</summary>
        public abstract string GetID();
    }

    public abstract class AssertionBase
    {
        public ConfigurationBase InitialStep;
        public VerificationOutput VerificationOutput = new VerificationOutput();
        public ModelCheckingOptions ModelCheckingOptions = new ModelCheckingOptions();
        public string SelectedEngineName;
        public bool MustAbstract;
        public object AssertToken;

        public abstract string StartingProcess { get; }

        public virtual void Initialize(SpecificationBase spec) { }

        public abstract void RunVerification();

        public abstract string GetResultString();

        /// <summary>The verdict with the assertion's text and the counts.</summary>
        protected string Verdict()
        {
            string verdict = VerificationOutput.VerificationResult == VerificationResultType.VALID ? "VALID"
                : VerificationOutput.VerificationResult == VerificationResultType.INVALID ? "NOT valid" : "UNKNOWN";
            return "The Assertion (" + ToString() + ") is " + verdict + ".\n"
                + VerificationOutput.NoOfStates + " states, " + VerificationOutput.Transitions + " transitions.";
        }

        /// <summary>
        /// Walks the states from InitialStep breadth first, told apart by GetID(). visit sees each
        /// new state with its successors and returns false to stop the walk.
        /// </summary>
        protected void Explore(System.Func<ConfigurationBase, List<ConfigurationBase>, bool> visit)
        {
            Dictionary<string, ConfigurationBase> seen = new Dictionary<string, ConfigurationBase>();
            Queue<ConfigurationBase> pending = new Queue<ConfigurationBase>();
            seen.Add(InitialStep.GetID(), InitialStep);
            pending.Enqueue(InitialStep);
            VerificationOutput.Transitions = 0;
            while (pending.Count != 0)
            {
                ConfigurationBase state = pending.Dequeue();
                List<ConfigurationBase> successors = new List<ConfigurationBase>(state.MakeOneMove());
                VerificationOutput.Transitions += successors.Count;
                if (!visit(state, successors)) break;
                foreach (ConfigurationBase next in successors)
                {
                    string id = next.GetID();
                    if (seen.ContainsKey(id)) continue;
                    seen.Add(id, next);
                    pending.Enqueue(next);
                }
            }
            VerificationOutput.NoOfStates = seen.Count;
        }
    }
}
