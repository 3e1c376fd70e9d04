/*
 * Ties a divergence assertion to one PAR process definition. Initialize runs the base setup first
 * and then hands the stored reference to PARAssertion.Initialize. The reference's text also serves
 * as the starting process name.
 */
using PAT.Common.Classes.ModuleInterface;
using PAT.PAR.LTS;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.Expressions.ExpressionClass;

namespace PAT.PAR.Assertions
{
    public class PARAssertionDivergence : AssertionDivergence
    {
        DefinitionRef Process;
        public PARAssertionDivergence(DefinitionRef processDef)
        {
            Process = processDef;
        }


        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);
            PARAssertion.Initialize(this, Process, spec);
        }

        public override string StartingProcess
        {
            get { return Process.ToString(); }
        }
    }
}
