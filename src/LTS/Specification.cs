using System.Collections.Generic;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;

namespace PAT.PAR.LTS
{
    /// <summary>
    /// A parametric model: its parameters, the variables' initial values, the labelled conditions
    /// that assertions name, and the process definitions.
    /// </summary>
    public sealed class Specification : SpecificationBase
    {
        /// <summary>The parameters in the order of their variables in every constraint.</summary>
        public static List<string> Parameters = new List<string>();

        public Dictionary<string, Expression> DeclarationDatabase = new Dictionary<string, Expression>();

        public Valuation SpecValuation = new Valuation();

        public Dictionary<string, Definition> DefinitionDatabase = new Dictionary<string, Definition>();

        public Specification(List<string> parameters)
        {
            Parameters = parameters;
            Constraint.InitParameters();
        }
    }
}
