using PAT.Common.Classes.ModuleInterface;
using PAT.PAR.LTS;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;

namespace PAT.PAR.Assertions
{
    public class PARSynthesisReachability : AssertionReachability
    {
        DefinitionRef Process;
        public PARSynthesisReachability(DefinitionRef processDef, string reachableState)
            : base(reachableState)
        {
            Process = processDef;
        }


        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);
            // spec must be a PAR Specification, otherwise s2 is null on the next line.
            Specification s2 = spec as Specification;
            // The condition is looked up by its label before PARAssertion.Initialize runs.
            ReachableStateCondition = s2.DeclarationDatabase[ReachableStateLabel];
            PARAssertion.Initialize(this, Process, spec);
        }
            

        public override string StartingProcess
        {
            get { return Process.ToString(); }
        }

        public override string ToString()
        {
            // For example, process P and label goal give "P reaches goal".
            return StartingProcess + " reaches " + ReachableStateLabel;
        }

        /// <summary>
        /// COnstructing the graph is done when the system is load. The specification for each client is not what users specify
        /// But this system automatically add the global constraint for all after prefix
        /// </summary>
        public override void RunVerification()
        {
           
        }

    }
}
