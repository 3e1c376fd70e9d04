/*
 * Builds the starting symbolic state of an assertion and stores it on the assertion. It collects
 * the global variables that the process reads, and for reachability also those in its condition.
 * It clones the specification's valuation for just those variables and the process's channels,
 * wraps that in a PARConfiguration with event "init" and nonnegative parameters, and then starts
 * its timers. The refinement overload does this for both processes with one clock ID.
 */
using System.Collections.Generic;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS.Assertion;
using PAT.Common.Classes.Ultility;
using PAT.PAR.LTS;

namespace PAT.PAR.Assertions
{
    /// <summary>Binds an assertion's processes to their initial states.</summary>
    public static class PARAssertion
    {
        public static void Initialize(AssertionBase assertion, DefinitionRef process, SpecificationBase spec)
        {
            List<string> vars = process.GetGlobalVariables();
            AssertionReachability reachability = assertion as AssertionReachability;
            // The condition's variables are added so that the cloned valuation holds every
            // variable the reachability search evaluates the condition over.
            if (reachability != null && reachability.ReachableStateCondition != null)
                vars.AddList(reachability.ReachableStateCondition.GetVars());
            PARConfiguration init = InitialConfiguration(process, vars, spec as Specification);
            // With no argument, a fresh clock ID comes from the state's own constraint.
            init.SetTimer();
            assertion.InitialStep = init;
            assertion.MustAbstract = process.MustBeAbstracted();
        }

        /// <summary>The refinement form: also the specification's initial state. The timers that
        /// start in the first states get the clock timerID.</summary>
        public static void Initialize(AssertionRefinement assertion, DefinitionRef impl, DefinitionRef specProcess, SpecificationBase spec, byte timerID)
        {
            // Only the implementation's variables are listed here, and the specification's only on
            // the next lines, so each start state carries just the variables its own process
            // reads.
            PARConfiguration init = InitialConfiguration(impl, impl.GetGlobalVariables(), spec as Specification);
            init.SetTimer(timerID);
            PARConfiguration specInit = InitialConfiguration(specProcess, specProcess.GetGlobalVariables(), spec as Specification);
            specInit.SetTimer(timerID);
            assertion.InitialStep = init;
            assertion.InitSpecStep = specInit;
            // Only the implementation decides whether abstraction is needed; the specification
            // process is not asked.
            assertion.MustAbstract = impl.MustBeAbstracted();
        }

        private static PARConfiguration InitialConfiguration(DefinitionRef process, List<string> vars, Specification spec)
        {
            // The spec must be a Specification: the "as" cast gives null for any other
            // SpecificationBase, and reading SpecValuation then throws NullReferenceException.
            Valuation declaredGlobals = spec.SpecValuation.GetVariableChannelClone(vars, process.GetChannels());
            return new PARConfiguration(process, "init", null, declaredGlobals, false, false, Constraint.constraintWithNonNegativeParameters());
        }
    }
}
