/*
 * Stands for an indexed choice as a process template plus index variables with bound expressions.
 * ClearConstant puts constants into the template and the bounds, while GetIndexedProcesses
 * evaluates the bounds and returns one copy of the template for each combination of index values.
 * Each bound must evaluate to an integer constant once constMapping is put in.
 */
using System.Collections.Generic;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.Expressions.ExpressionClass;

namespace PAT.PAR.LTS
{
    /// <summary>
    /// The indexed form of a choice: Process for each value of its index variables, each ranging
    /// over the whole numbers from its lower to its upper bound, both included.
    /// </summary>
    public sealed class IndexedProcess
    {
        public PARProcess Process;

        public List<string> IndexVariables;

        public List<Expression> LowerBounds;

        public List<Expression> UpperBounds;

        public IndexedProcess(PARProcess process, List<string> indexVariables, List<Expression> lowerBounds, List<Expression> upperBounds)
        {
            Process = process;
            IndexVariables = indexVariables;
            LowerBounds = lowerBounds;
            UpperBounds = upperBounds;
        }

        public IndexedProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            // The index variables hide any constant of the same name inside the process.
            Dictionary<string, Expression> inner = new Dictionary<string, Expression>(constMapping);
            foreach (string index in IndexVariables) inner.Remove(index);
            // The bounds are cleared with the outer mapping, because an index variable's bounds
            // sit outside its own scope.
            return new IndexedProcess(Process.ClearConstant(inner), IndexVariables,
                LowerBounds.ConvertAll(b => b.ClearConstant(constMapping)), UpperBounds.ConvertAll(b => b.ClearConstant(constMapping)));
        }

        /// <summary>One process for each value of the index variables, with that value put in.</summary>
        public List<PARProcess> GetIndexedProcesses(Dictionary<string, Expression> constMapping)
        {
            List<Dictionary<string, Expression>> mappings = new List<Dictionary<string, Expression>> { new Dictionary<string, Expression>(constMapping) };
            for (int i = 0; i < IndexVariables.Count; i++)
            {
                // Evaluation gets no environment, so the cleared bound must already be a closed
                // integer expression.
                int lower = ((IntConstant)EvaluatorDenotational.Evaluate(LowerBounds[i].ClearConstant(constMapping), null)).Value;
                int upper = ((IntConstant)EvaluatorDenotational.Evaluate(UpperBounds[i].ClearConstant(constMapping), null)).Value;
                List<Dictionary<string, Expression>> extended = new List<Dictionary<string, Expression>>();
                foreach (Dictionary<string, Expression> mapping in mappings)
                {
                    // If lower is greater than upper, nothing is added, so mappings becomes empty
                    // and so does the result.
                    for (int value = lower; value <= upper; value++)
                    {
                        // Each value needs its own copy, because writing into the shared mapping
                        // would overwrite the other branches.
                        Dictionary<string, Expression> next = new Dictionary<string, Expression>(mapping);
                        next[IndexVariables[i]] = new IntConstant(value);
                        extended.Add(next);
                    }
                }
                // This builds a cartesian product: i:{0..1} and j:{1..2} give four mappings,
                // (0,1), (0,2), (1,1) and (1,2), in that order.
                mappings = extended;
            }
            // With no index variables, this returns exactly one process built from constMapping.
            return mappings.ConvertAll(mapping => Process.ClearConstant(mapping));
        }

        public override string ToString()
        {
            List<string> ranges = new List<string>();
            for (int i = 0; i < IndexVariables.Count; i++)
                ranges.Add(IndexVariables[i] + ":{" + LowerBounds[i] + ".." + UpperBounds[i] + "}");
            return string.Join(";", ranges) + "@" + Process;
        }
    }
}
