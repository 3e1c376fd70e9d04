/*
 * Sets up a reachability check with a MIN/MAX constraint over a PAR process. Initialize resolves
 * the target condition by its label and builds a valuation limited to the variables and channels
 * the check uses. It then creates the starting configuration with its timer set, and rejects
 * processes that must be abstracted.
 */
using System.Collections.Generic;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common;
using PAT.Common.Classes.Ultility;
using PAT.PAR.LTS;
using PAT.Common.Classes;

namespace PAT.PAR.Assertions
{
    public class PARAssertionReachabilityWith : AssertionReachabilityWith
    {
        /// <summary>
        /// Process whose initial configuration seeds the search; StartingProcess prints it.
        /// </summary>
        private DefinitionRef Process;

        public PARAssertionReachabilityWith(DefinitionRef processDef, string reachableState, 
            QueryConstraintType cont, Expression constraintCondition)
            : base(reachableState, cont, constraintCondition)
        {
            Process = processDef;
        }

        public override void Initialize(SpecificationBase spec)
        {
            base.Initialize(spec);

            PAT.PAR.LTS.Specification myspec = spec as PAT.PAR.LTS.Specification;
            // The reachable-state label must name a condition held in the PAR specification's
            // declaration database.
            ReachableStateCondition = myspec.DeclarationDatabase[this.ReachableStateLabel];
            
            // Variables read by the process, the target condition and the constraint condition are
            // gathered so the cloned valuation holds every one of them.
            List<string> declaredBeforeGlobals = Process.GetGlobalVariables();
            declaredBeforeGlobals.AddRange(ReachableStateCondition.GetVars());
            declaredBeforeGlobals.AddRange(ConstraintCondition.GetVars());

            Valuation declaredGlobals = myspec.SpecValuation.GetVariableChannelClone(declaredBeforeGlobals, Process.GetChannels());
            // The initial configuration carries the event name "init" and a constraint whose
            // parameters are non-negative.
            InitialStep = new PARConfiguration(Process, "init", null, declaredGlobals, false, false, PAT.PAR.LTS.Constraint.constraintWithNonNegativeParameters());
            (InitialStep as PARConfiguration).SetTimer();

            MustAbstract = Process.MustBeAbstracted();
            if (MustAbstract) throw new ParsingException("Process " + StartingProcess + " has infinite states and therefore can not be used to assert reachability with MIN/MAX constraints!", this.AssertToken);
        }

        public override string StartingProcess
        {
            get { return Process.ToString(); }
        } 
    }
}
