/*
 * Defines the abstract step semantics for parametric processes and the terminating process Skip.
 * Each concrete process computes its successor configurations through MoveOneStep and substitutes
 * constants through ClearConstant; the other virtual members default to empty collections, false
 * or null, so a subclass overrides only the ones it needs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PAT.Common.Classes.Expressions.ExpressionClass;


namespace PAT.PAR.LTS
{
	/*! \addtogroup ParametricProcess Parametric Process  
	 * Core data structures for parametric models
	 *  @{  */
    public abstract class PARProcess
    {
        public String ProcessID;

        public abstract List<PARConfiguration> MoveOneStep(PARConfiguration eStep);

        ///This function clears the constants, which must be done before any 
        ///TemporalVerification
        public abstract PARProcess ClearConstant(Dictionary<String, Expression> constMapping);


        public virtual List<string> GetGlobalVariables()
        { return new List<string>(); }

        public virtual List<string> GetChannels()
        { return new List<string>(); }

        public virtual HashSet<string> GetAlphabets(Dictionary<string, string> visitedDefinitionRefs)
        { return new HashSet<string>(); }

        public virtual bool MustBeAbstracted() { return false; }

        ///for interleaving only
        public virtual List<PARConfigurationWithChannelData> SyncOutput(PARConfiguration eStep)
        {
            return new List<PARConfigurationWithChannelData>();
        }

        ///for interleaving only
        public virtual List<PARConfiguration> SyncInput(PARConfigurationWithChannelData eStep)
        {
            return new List<PARConfiguration>();
        }

        public virtual PARProcess SetTimer(Byte timerID, ClockInfo clocks)
        {
            return null;
        }
        
        public virtual PARProcess GetTopLevelConcurrency(List<String> visitedDef)
        {
            return null;
        }
    }

    public sealed class Skip : PARProcess
    {
        public Skip()
        {
            this.ProcessID = "~";
        }

        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            List<PARConfiguration> PossibleNextSteps = new List<PARConfiguration>();
            // Skip has exactly one successor: a Stop process reached by the event "terminate",
            // carrying over eStep's global environment and constraint.
            PossibleNextSteps.Add(new PARConfiguration(new Stop(), "terminate", null, eStep.GlobalEnv, false, false, eStep.TheConstraint));
            return PossibleNextSteps;
        }

        public override string ToString()
        {
            return "Skip";
        }

        /// <summary>
        /// Skip holds no constants, so the same instance is returned unchanged.
        /// </summary>
        public override PARProcess ClearConstant(Dictionary<String, Expression> constMapping)
        {
            return this;
        }
    }
	/*! @} */
}
