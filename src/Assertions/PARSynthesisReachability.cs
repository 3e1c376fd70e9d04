/*
 * Searches the states reachable from a PAR process for those where a labelled condition holds, and
 * collects their parameter constraints with all clocks hidden. Initialize resolves the label
 * through the specification's declaration database and then calls PARAssertion.Initialize.
 * RunVerification explores breadth-first from InitialStep, so it runs after Initialize. The
 * verdict depends only on whether any constraint was collected, and GetResultString lists the
 * collected constraints after the base result.
 */
using System.Collections.Generic;
using System.Text;
using PAT.Common.Classes.ModuleInterface;
using PAT.PAR.LTS;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;

namespace PAT.PAR.Assertions
{
    public class PARSynthesisReachability : AssertionReachability
    {
        DefinitionRef Process;
        /// <summary>The clock-free constraints of the reachable states where the condition holds.</summary>
        List<Constraint> Constraints = new List<Constraint>();
        public PARSynthesisReachability(DefinitionRef processDef, string reachableState)
            : base(reachableState)
        {
            Process = processDef;
        }


        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);
            // spec must be a PAR Specification, otherwise specification is null on the next line.
            Specification specification = spec as Specification;
            ReachableStateCondition = specification.DeclarationDatabase[ReachableStateLabel];
            PARAssertion.Initialize(this, Process, spec);
        }
            

        public override string StartingProcess
        {
            get { return Process.ToString(); }
        }

        public override string ToString()
        {
            return StartingProcess + " reaches " + ReachableStateLabel;
        }

        /// <summary>
        /// COnstructing the graph is done when the system is load. The specification for each client is not what users specify
        /// But this system automatically add the global constraint for all after prefix
        /// </summary>
        public override void RunVerification()
        {
            // States are deduplicated by GetID, so configurations with equal IDs are explored
            // once; found deduplicates constraints by their string form.
            HashSet<string> visited = new HashSet<string>();
            HashSet<string> found = new HashSet<string>();
            Queue<PARConfiguration> pending = new Queue<PARConfiguration>();
            PARConfiguration init = InitialStep as PARConfiguration;
            pending.Enqueue(init);
            // Marking the start as visited before the loop keeps a path back to it from enqueueing
            // it again.
            visited.Add(init.GetID());
            // Cleared on each run so a repeated verification does not carry constraints over from
            // an earlier one.
            Constraints = new List<Constraint>();
            int transitions = 0;
            while (pending.Count != 0)
            {
                PARConfiguration s = pending.Dequeue();
                if (Holds(s))
                {
                    Constraint parameters = s.TheConstraint.HideAllClocks();
                    // Two matching states whose hidden constraints print the same add only one
                    // entry.
                    if (found.Add(parameters.ToString()))
                        Constraints.Add(parameters);
                }
                foreach (PARConfiguration next in s.MakeOneMove())
                {
                    // Counts every successor produced, including those that lead to already
                    // visited states.
                    transitions++;
                    if (visited.Add(next.GetID()))
                        pending.Enqueue(next);
                }
            }
            // For example, three matching states with identical parameter constraints give one
            // entry and VALID, while no matching state gives INVALID.
            VerificationOutput.VerificationResult = Constraints.Count != 0 ? VerificationResultType.VALID : VerificationResultType.INVALID;
            VerificationOutput.NoOfStates = visited.Count;
            VerificationOutput.Transitions = transitions;
        }

        public override string GetResultString()
        {
            StringBuilder sb = new StringBuilder(base.GetResultString());
            sb.AppendLine();
            sb.AppendLine("Parameter constraints of the reachable states where " + ReachableStateLabel + " holds:");
            int j = 1;
            foreach (Constraint c in Constraints)
            {
                sb.AppendLine(j + ") " + c.ToString());
                j++;
            }
            return sb.ToString();
        }

    }
}
