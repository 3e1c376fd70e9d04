using System.Collections.Generic;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.Common.Classes.ModuleInterface;
using PAT.PAR.LTS;

namespace PAT.PAR.Tests
{
    /// <summary>Small models built from the module's process terms, as a host would load them.</summary>
    static class Models
    {
        public static Variable p = new Variable("p");

        /// <summary>A specification with the given parameters (p when none is given), variable x = 1
        /// and labels goal (x == 1) and never (x == 2).</summary>
        public static Specification Spec(params string[] parameters)
        {
            Specification spec = new Specification(new List<string>(parameters.Length == 0 ? new[] { "p" } : parameters));
            spec.SpecValuation.Variables["x"] = new IntConstant(1);
            spec.DeclarationDatabase["goal"] = new PrimitiveApplication("==", new Variable("x"), new IntConstant(1));
            spec.DeclarationDatabase["never"] = new PrimitiveApplication("==", new Variable("x"), new IntConstant(2));
            return spec;
        }

        public static DefinitionRef Define(string name, PARProcess body)
        {
            return new DefinitionRef(new Definition(name, new string[0], body));
        }

        /// <summary>P() = ((Skip timeout[5] Stop) within[p])</summary>
        public static DefinitionRef P()
        {
            return Define("P", new PARWithinProcess(new TimeOutProcess(new Skip(), new Stop(), new IntConstant(5), 0), p, 0));
        }

        /// <summary>Q() = (Stop timeout[1] Q()): a cycle of timeouts.</summary>
        public static DefinitionRef Q()
        {
            Definition q = new Definition("Q", new string[0], null);
            q.Process = new TimeOutProcess(new Stop(), new DefinitionRef(q), new IntConstant(1), 0);
            return new DefinitionRef(q);
        }

        public static T Run<T>(T assertion, string engine = null, Specification spec = null) where T : AssertionBase
        {
            assertion.Initialize(spec ?? Spec());
            assertion.SelectedEngineName = engine;
            assertion.RunVerification();
            return assertion;
        }

        /// <summary>The initial state of an assertion on body, in a specification with the given parameters.</summary>
        public static PARConfiguration Initial(PARProcess body, params string[] parameters)
        {
            AssertionBase assertion = new PAT.PAR.Assertions.PARAssertionDeadLock(Define("M", body));
            assertion.Initialize(Spec(parameters));
            return (PARConfiguration)assertion.InitialStep;
        }

        public static PARConfiguration[] Successors(PARConfiguration state)
        {
            return (PARConfiguration[])state.MakeOneMove();
        }
    }
}
