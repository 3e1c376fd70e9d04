/*
 * Computes, by the inverse method, a constraint on the model's parameters around one given integer
 * valuation. RunVerification explores the parametric state space breadth-first from the initial
 * configuration; whenever a state's clock-free constraint is judged incompatible with the
 * valuation by Constraint.Incompatible, the returned inequality is conjoined into an accumulating
 * constraint and pushed into every stored state. At the end that constraint is intersected with
 * every stored state's clock-free constraint and kept in result, which GetResultString reports
 * with counters gathered during the run, so RunVerification must come before GetResultString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PAT.Common.Classes.ModuleInterface;
using PAT.Common.Classes.SemanticModels.LTS;
using PAT.PAR.LTS;
using PAT.Common.Classes.Expressions.ExpressionClass;

namespace PAT.PAR.Assertions
{
    public class PARInverseMethod : AssertionBase
    {

        private DefinitionRef Process;
        /// <summary>
        /// Parameter name to value expression pairs; each value's text must parse as an Int32 in
        /// the conversion methods below.
        /// </summary>
        private List<KeyValuePair<String, Expression>> ParameterValuation;
        private Constraint result; 
        /// <summary>
        /// Static, so shared by every instance; it is passed to Incompatible and also tested in
        /// GetResultString.
        /// </summary>
        private static bool RandomSelection = true; //do IM with random selection of one constraint
        /// <summary>
        /// Counts conflicts for which Incompatible reported a random choice.
        /// </summary>
        private int RandomChoices;
        private int nbStates;
        private int nbVisited;
        /// <summary>
        /// Counts dequeued states that were satisfiable and caused no conflict, repeated IDs
        /// included, rather than edges.
        /// </summary>
        private int nbTransitions;
        private int maxNbClocks;
        private List<Constraint> inequalities;

        public PARInverseMethod(DefinitionRef processDef, List<KeyValuePair<String, Expression>> pars)
        {
            this.Process = processDef;
            this.ParameterValuation = pars;
        }

        public override void Initialize(SpecificationBase spec)
        {
            // The two behaviour names registered here are the exact strings RunVerification and
            // GetResultString compare SelectedEngineName against, so they must stay identical.
            this.ModelCheckingOptions = new ModelCheckingOptions();
            List<string> behaviorOptions = new List<string>();
            behaviorOptions.Add("With state equivalence reduction");
            behaviorOptions.Add("Without state equivalence reduction");

            this.ModelCheckingOptions.AddAddimissibleBehavior("All", behaviorOptions);

            PARAssertion.Initialize(this, Process, spec);
        }

        /// <summary>
        /// Maps each parameter name to its value's text parsed with Convert.ToInt32, e.g. a value
        /// whose text is "3" gives 3; non-integer text throws FormatException and a repeated name
        /// throws ArgumentException from Dictionary.Add.
        /// </summary>
        public Dictionary<String,int> ValuationToDictionary()
        {
            Dictionary<String,int> valDictionary = new Dictionary<string, int>();
            foreach (KeyValuePair<String, Expression> kvp in ParameterValuation)
            {
                int valuation = Convert.ToInt32(kvp.Value.ToString());
                valDictionary.Add(kvp.Key, valuation);
            }
            return valDictionary;
        }

        public int[] ValuationToIntArray()
        {
            // Each value goes to its parameter's position in Specification.Parameters, the numbering
            // that Incompatible reads, whatever order ParameterValuation lists them in.
            int[] array = new int[ParameterValuation.Count];
            // Every name must occur in Specification.Parameters at an index below
            // ParameterValuation.Count, or the indexing throws; slots never written stay 0.
            foreach (KeyValuePair<String, Expression> kvp in ParameterValuation)
            {
                int valuation = Convert.ToInt32(kvp.Value.ToString());
                array[Specification.Parameters.IndexOf(kvp.Key)] = valuation;
            }
            return array;
        }

        public override void RunVerification()
        {
            PARConfiguration init = InitialStep as PARConfiguration;
            // init is the first state dequeued and gets AddConstraint applied in the loop; this
            // clone is assigned back at the end so init ends with its starting constraint.
            Constraint initialConstraint = init.TheConstraint.Clone(); //to restore initial constraint after IM analysis
            Dictionary<String, int> originalMapping = ValuationToDictionary();
            int[] originalArray = ValuationToIntArray();

            // States already expanded, keyed by GetID, so a state whose ID repeats is not expanded
            // again.
            Dictionary<string, PARConfiguration> waitingStates = new Dictionary<string, PARConfiguration>();
            Queue<PARConfiguration> PendingStates = new Queue<PARConfiguration>();
            PendingStates.Enqueue(init);
            nbTransitions = 0;
            // c accumulates every inequality found; it starts as the non-negativity constraint on
            // parameters and is applied to each state as it is dequeued.
            Constraint c = Constraint.constraintWithNonNegativeParameters();
            RandomChoices = 0;
            nbVisited = 0;
            maxNbClocks = 0;
            inequalities = new List<Constraint>();

            Polyhedron.Seed();
            // Constraint.EQUIVALENCE_REDUCTION is static, so this choice holds for every
            // Constraint until it is set again.
            if(SelectedEngineName == "With state equivalence reduction"){
                Constraint.EQUIVALENCE_REDUCTION = true;
            }
            else{
                Constraint.EQUIVALENCE_REDUCTION = false;
            }
            while (PendingStates.Count() != 0)
            {
                PARConfiguration s = PendingStates.Dequeue();
                nbVisited++;
                // Narrows the state by all inequalities found so far; a state whose constraint
                // then becomes unsatisfiable is dropped without expansion.
                s.AddConstraint(c);

                if (s.TheConstraint.IsSatisfiable())
                {
                    // Clocks are projected away so only parameter relations are compared with
                    // originalArray; Incompatible fills inequality and returns whether it made a
                    // random choice.
                    Constraint clockFreeConstraint = s.TheConstraint.HideAllClocks();
                    Constraint inequality = Constraint.constraintWithNonNegativeParameters();

                    bool rc = clockFreeConstraint.Incompatible(RandomSelection, originalArray, inequality);

                    if (inequality.IsSatisfiable()) //there is a "stable" conflict
                    {
                        if (rc) //a random choice has been made
                            RandomChoices++;
                        
                        // A conflict adds the inequality to c and to the list for the report; the
                        // current state is neither stored nor expanded in this branch.
                        c.Conjunction(inequality);
                        inequalities.Add(inequality);
                        
                        // Each stored state receives the inequality and is re-keyed by the ID it
                        // reports afterwards; if two stored states now share an ID, the
                        // ArgumentException from Add is swallowed and the first one is kept.
                        Dictionary<string, PARConfiguration> wS = new Dictionary<string, PARConfiguration>();
                        foreach (var kvp in waitingStates) //restart with new constraint 
                        {
                            PARConfiguration wpPar = kvp.Value;
                            wpPar.AddConstraint(inequality);
                            String wpPid = wpPar.GetID();
                            try
                            {
                                wS.Add(wpPid, wpPar);
                            }
                            catch (ArgumentException) { }
                        }
                        waitingStates = wS;
                        
                    }
                    else
                    {
                        String sID = s.GetID();
                        // Counted before the duplicate check, so repeated IDs still add to
                        // nbTransitions.
                        nbTransitions++;
                        if (!waitingStates.ContainsKey(sID))
                        {
                            waitingStates.Add(sID, s);
                            // maxNbClocks tracks the largest clock count among stored states and
                            // is printed in the result.
                            int lc = s.getNbClocks();
                            if (lc > maxNbClocks)
                                maxNbClocks = lc;
                            // Successors go to the back of the queue, which gives the
                            // breadth-first order.
                            PARConfiguration[] newSuccessors = s.MakeOneMove() as PARConfiguration[];
                            foreach (PARConfiguration newS in newSuccessors)
                                PendingStates.Enqueue(newS);
                        }
                    }
                }
   
            }
            
            // The final result intersects c with the clock-free constraint of every stored state.
            foreach(var kvp in waitingStates){
                PARConfiguration s = kvp.Value;
                c.Conjunction(s.TheConstraint.HideAllClocks());
            }
            result = c;
            nbStates = waitingStates.Count();
            // No verdict other than UNKNOWN is set; the constraint itself is the outcome, read
            // through GetResultString, and NoOfStates counts stored states only.
            this.VerificationOutput.VerificationResult = VerificationResultType.UNKNOWN;
            this.VerificationOutput.NoOfStates = waitingStates.Count;
            this.VerificationOutput.Transitions = nbTransitions;
            
            init.TheConstraint = initialConstraint;
        }

        public override string StartingProcess
        {
            get
            {
                return Process.ToString();
            }
        }

        public override string ToString()
        {
            return StartingProcess + " with " + ParameterValuationToString();
        }

        private String ParameterValuationToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (KeyValuePair<String, Expression> kvp in ParameterValuation)
            {
                result.Append(kvp.Key + "=" + kvp.Value + ", ");
            }
            // Drops the trailing ", " after the last pair, e.g. pairs a=1 and b=2 give "a=1, b=2";
            // with an empty valuation Substring gets length -2 and throws
            // ArgumentOutOfRangeException.
            return result.ToString().Substring(0, result.ToString().Length - 2);
        }

        public override string GetResultString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("********Inverse Method Result********"); 
            // result is only set by RunVerification, so before a run it is null and this line
            // throws.
            sb.AppendLine(result.ToString());
            if (SelectedEngineName == "With state equivalence reduction")
                sb.AppendLine("Algorithm version: with state equivalence reduction [ALSD12].");
            else
                sb.AppendLine("Algorithm version: without state equivalence reduction [ALSD12].");
            sb.AppendLine(nbStates + " states reachable.");
            if (RandomChoices == 0)
            {
                sb.AppendLine("The analysis has been fully deterministic.");
            }
            else
            {
                sb.AppendLine("The analysis may have been non-deterministic (" + RandomChoices + " random choices).");
                // RandomSelection is static and initialised to true, so this line appears only if
                // it has been set to false.
                if(!RandomSelection)
                    sb.AppendLine("But analysis has been performed in no-random mode.");
            }
            sb.AppendLine("Maximal number of clocks: " + maxNbClocks);
            sb.AppendLine("Inequalities added by IM:");
            // Inequalities are numbered from 1 in the order they were found.
            int j = 1;
            foreach (Constraint c in inequalities)
            {
                sb.AppendLine(j + ") " + c.ToString());
                j++;
            }
            return sb.ToString();
        }
    }
}
