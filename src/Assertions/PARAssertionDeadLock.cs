/*
 * Deadlock (or, with the flag, nontermination) assertion for a parametric model: it keeps the
 * process reference it was built with, lets the base assertion initialize against the
 * specification, then hands that reference to PARAssertion.Initialize, and reports the reference's
 * text as the starting process.
 */
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.SemanticModels.LTS;

using PAT.PAR.LTS;


namespace PAT.PAR.Assertions
{
    public class PARAssertionDeadLock : AssertionDeadLock
    {
        DefinitionRef Process;

        public PARAssertionDeadLock(DefinitionRef processDef)
        {
            this.Process = processDef;
        }

        public PARAssertionDeadLock(DefinitionRef processDef, bool isNontermination)
			:base(isNontermination)
        {
            this.Process = processDef;
        }

        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);
            PARAssertion.Initialize(this, this.Process, spec);
        }

        public override string StartingProcess
        {
            get
            {
                return this.Process.ToString();
            }
        }
    }
}
