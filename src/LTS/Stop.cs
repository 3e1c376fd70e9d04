/*
 * Models the process that can do nothing: it has the fixed ID "!", prints as Stop and offers no
 * successor configurations.
 */
using System.Collections.Generic;
using PAT.PAR.Assertions;
using PAT.Common.Classes.Ultility;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS;

namespace PAT.PAR.LTS
{
    public sealed class Stop:PARProcess
    {
        #region Public   Methods
        public Stop()
        {
            ProcessID = "!";
        }

        /// <summary>
        /// this function only moves forward the PEStep, ignoring channel information
        /// </summary>
        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            return new List<PARConfiguration>();
        }

        public override string ToString()
        {
            return "Stop";
        }

        /// <summary>
        /// Stop holds no expressions, so constant substitution returns the same instance.
        /// IndexChoice checks for this type to drop such branches.
        /// </summary>
        public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            return this;
        }
        #endregion
    }
}
