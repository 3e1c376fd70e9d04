// Stand-in for the host framework's expressions and valuations, which can't be had: only what the
// module's callers use, so that conditions such as x == 1 and delays such as a - b can be built and
// evaluated under a valuation.
using System;
using System.Collections.Generic;
using System.Linq;
using PAT.Common.Classes.Expressions.ExpressionClass;

namespace PAT.Common.Classes.Expressions.ExpressionClass
{
    public abstract class Expression
    {
        public string ExpressionID { get { return ToString(); } }

        public abstract List<string> GetVars();

        /// <summary>Replaces every variable that constMapping names by its mapped expression.</summary>
        public abstract Expression ClearConstant(Dictionary<string, Expression> constMapping);
    }

    public sealed class Variable : Expression
    {
        public readonly string Name;

        public Variable(string name) { Name = name; }

        public override List<string> GetVars() { return new List<string> { Name }; }

        public override Expression ClearConstant(Dictionary<string, Expression> constMapping)
        {
            Expression value;
            return constMapping.TryGetValue(Name, out value) ? value : this;
        }

        public override string ToString() { return Name; }
    }

    public sealed class IntConstant : Expression
    {
        public readonly int Value;

        public IntConstant(int value) { Value = value; }

        public override List<string> GetVars() { return new List<string>(); }

        public override Expression ClearConstant(Dictionary<string, Expression> constMapping) { return this; }

        public override string ToString() { return Value.ToString(); }
    }

    public sealed class BoolConstant : Expression
    {
        public readonly bool Value;

        public BoolConstant(bool value) { Value = value; }

        public override List<string> GetVars() { return new List<string>(); }

        public override Expression ClearConstant(Dictionary<string, Expression> constMapping) { return this; }

        public override string ToString() { return Value ? "true" : "false"; }
    }

    /// <summary>A binary operator applied to two expressions: + - * / % == != &lt; &lt;= &gt; &gt;= &amp;&amp; ||.</summary>
    public sealed class PrimitiveApplication : Expression
    {
        public readonly string Operator;
        public readonly Expression Argument1;
        public readonly Expression Argument2;

        public PrimitiveApplication(string op, Expression argument1, Expression argument2)
        {
            Operator = op;
            Argument1 = argument1;
            Argument2 = argument2;
        }

        public override List<string> GetVars()
        {
            return Argument1.GetVars().Union(Argument2.GetVars()).ToList();
        }

        public override Expression ClearConstant(Dictionary<string, Expression> constMapping)
        {
            return new PrimitiveApplication(Operator, Argument1.ClearConstant(constMapping), Argument2.ClearConstant(constMapping));
        }

        public override string ToString() { return "(" + Argument1 + " " + Operator + " " + Argument2 + ")"; }
    }
}

namespace PAT.Common.Classes.Expressions
{
    /// <summary>Values of the model's variables, and its channels.</summary>
    public class Valuation
    {
        public Dictionary<string, Expression> Variables = new Dictionary<string, Expression>();
        public List<string> Channels = new List<string>();

        /// <summary>A copy holding just the named variables and channels.</summary>
        public Valuation GetVariableChannelClone(List<string> vars, List<string> channels)
        {
            Valuation clone = new Valuation();
            foreach (string name in vars)
                if (Variables.ContainsKey(name)) clone.Variables[name] = Variables[name];
            clone.Channels.AddRange(channels.Where(Channels.Contains));
            return clone;
        }

        /// <summary>The variables' values in name order, for telling states apart.</summary>
        public string GetID()
        {
            return string.Join(",", Variables.OrderBy(v => v.Key, StringComparer.Ordinal).Select(v => v.Key + "=" + v.Value));
        }
    }

    public static class EvaluatorDenotational
    {
        public static Expression Evaluate(Expression expression, Valuation env)
        {
            Variable variable = expression as Variable;
            if (variable != null)
            {
                Expression value;
                if (env == null || !env.Variables.TryGetValue(variable.Name, out value))
                    throw new ArgumentException("Variable " + variable.Name + " has no value.");
                return value;
            }
            PrimitiveApplication application = expression as PrimitiveApplication;
            if (application == null) return expression;

            Expression left = Evaluate(application.Argument1, env);
            Expression right = Evaluate(application.Argument2, env);
            if (left is BoolConstant)
            {
                bool a = ((BoolConstant)left).Value, b = ((BoolConstant)right).Value;
                switch (application.Operator)
                {
                    case "&&": return new BoolConstant(a && b);
                    case "||": return new BoolConstant(a || b);
                    case "==": return new BoolConstant(a == b);
                    case "!=": return new BoolConstant(a != b);
                }
            }
            else
            {
                int x = ((IntConstant)left).Value, y = ((IntConstant)right).Value;
                switch (application.Operator)
                {
                    case "+": return new IntConstant(x + y);
                    case "-": return new IntConstant(x - y);
                    case "*": return new IntConstant(x * y);
                    case "/": return new IntConstant(x / y);
                    case "%": return new IntConstant(x % y);
                    case "==": return new BoolConstant(x == y);
                    case "!=": return new BoolConstant(x != y);
                    case "<": return new BoolConstant(x < y);
                    case "<=": return new BoolConstant(x <= y);
                    case ">": return new BoolConstant(x > y);
                    case ">=": return new BoolConstant(x >= y);
                }
            }
            throw new ArgumentException("Operator " + application.Operator + " does not apply to " + left + " and " + right + ".");
        }
    }
}
