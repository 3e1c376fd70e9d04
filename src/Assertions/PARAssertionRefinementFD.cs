/*
 * Failures-divergence refinement assertion for parametric processes: both references are stored at
 * construction, Initialize first runs AssertionRefinementFD's setup and then calls
 * PARAssertion.Initialize with both references and the specification, and StartingProcess and
 * SpecProcess return the references as text.
 */
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.SemanticModels.LTS;

using PAT.PAR.LTS;


namespace PAT.PAR.Assertions
{
    public class PARAssertionRefinementFD : AssertionRefinementFD
    {
        private DefinitionRef ImplementationProcess;
        private DefinitionRef SpecificationProcess;

        public PARAssertionRefinementFD(DefinitionRef processDef, DefinitionRef target)
        {
            this.ImplementationProcess = processDef;
            this.SpecificationProcess = target;
        }

        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);//uses the virutal function in AssertionRefinementFD to do initialization
            // The timer ID is fixed at 1 here, with no field to change it.
            PARAssertion.Initialize(this, ImplementationProcess, SpecificationProcess, spec, 1);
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
