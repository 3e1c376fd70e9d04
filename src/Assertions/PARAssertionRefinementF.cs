/*
 * Ties an AssertionRefinementF check to two PAR process definitions, the implementation and the
 * specification. Initialize runs the base setup first, then passes both references and a final
 * argument of 1 to PARAssertion.Initialize. Each reference's ToString text names its side of the
 * check.
 */
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.ModuleInterface;
using PAT.PAR.LTS;

namespace PAT.PAR.Assertions
{
    public class PARAssertionRefinementF : AssertionRefinementF
    {
        DefinitionRef ImplementationProcess;
        DefinitionRef SpecificationProcess;

        public PARAssertionRefinementF(DefinitionRef processDef, DefinitionRef target)
        {
            ImplementationProcess = processDef;
            SpecificationProcess = target;
        }

        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);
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
