/*
 * Refinement assertion between two parametric processes: the constructor stores the implementation
 * and specification references, Initialize runs the base refinement setup before passing both
 * references, the specification and InitTimerID to PARAssertion.Initialize, and the two name
 * properties render the references as text.
 */
using PAT.PAR.LTS;

using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.SemanticModels.LTS;


namespace PAT.PAR.Assertions
{
    public class PARAssertionRefinement : AssertionRefinement
    {

        public DefinitionRef ImplementationProcess;
        public DefinitionRef SpecificationProcess;
        /// <summary>
        /// Timer ID handed to PARAssertion.Initialize; it is protected, so a subclass can give it
        /// another value before Initialize runs.
        /// </summary>
        protected byte InitTimerID = 1;

        public PARAssertionRefinement(DefinitionRef processDef, DefinitionRef target)
        {
            this.ImplementationProcess = processDef;
            this.SpecificationProcess = target;
        }

        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);//uses the virutal function in AssertionRefinement to do initialization
            PARAssertion.Initialize(this, ImplementationProcess, SpecificationProcess, spec, InitTimerID);
        }

        public override string StartingProcess
        {
            get { return ImplementationProcess.ToString(); }
        }

        public override string SpecProcess
        {
            get { return SpecificationProcess.ToString(); }
        }
    }
}
