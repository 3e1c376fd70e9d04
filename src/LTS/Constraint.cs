/*
 * Represents a zone as a Polyhedron over parameters and clocks, numbered parameters first and then
 * clocks, together with the list of clock IDs the zone covers. InitParameters must run once before
 * anything that touches parameters. It fills the static name and index tables and NbParameters,
 * and builds the shared non-negativity polyhedron that constraintWithNonNegativeParameters clones
 * and ToString compares against. A typical zone starts from that clone, gains clocks fixed at 0,
 * lets time elapse with Delay, is tightened by AddInequality, AddParInequality or Conjunction, and
 * is projected with KeepClocks or HideAllClocks. ToString turns the polyhedron's identifier text
 * into readable names, and GetID turns it into a comparison key with clocks renumbered by first
 * appearance. Two static test routines print to the console and end by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace PAT.PAR.LTS
{
    //* Set of constraints used to represent a zone (of clocks),
    //  with their order between each other
    public class Constraint
    {

        //* The first "clock variable" is reserved for other purposes
        //  (e.g. for the artificial clocks created during reachability analysis).
        // The other clocks are therefore numbered starting from FIRST_CLOCK+1.
        private const int FIRST_CLOCK = 1;

        /// <summary>
        /// Clock IDs this constraint covers, in insertion order; Delay, HideAllClocks and
        /// ReplaceNamesIn map each entry to a polyhedron variable through ClockIdForConstraint. It
        /// is never null, because the constructor, Clone and both projection methods always assign
        /// a list.
        /// </summary>
        private List<byte> ClockList;

        /// <summary>
        /// Polyhedron over all variables: indices 0 to NbParameters-1 are parameters, and clock c
        /// sits at c + NbParameters - 1. It is public and may be replaced outright, as Incompatible
        /// does on its output argument.
        /// </summary>
        public Polyhedron thePolyhedron;



        // *****************************************************************************
        //  METHODS WORKING ON IDENTIFIERS USED TO REPRESENT PARAMETERS AND CLOCKS
        // *****************************************************************************

        #region variable_ids

        static string[] ParameterNames;
        /// <summary>
        /// Maps a parameter name to its polyhedron index in the order Specification.Parameters
        /// enumerates; ParameterNames is the inverse array that ReplaceNamesIn reads.
        /// </summary>
        static Dictionary<string, byte> ParameterIds;

        /// <summary>
        /// A name missing from the table yields 0, the index of the first parameter, because
        /// TryGetValue leaves the default. ParameterIds is null until InitParameters runs, so an
        /// earlier call throws.
        /// </summary>
        static byte GetParameterId(string ParameterName)
        {
            byte l_ret;
            ParameterIds.TryGetValue(ParameterName, out l_ret);
            return l_ret;
        }


        /// <summary>
        /// Places clocks after the parameters: with NbParameters = 3, clock 1 (FIRST_CLOCK) maps to
        /// 3 and clock 2 to 4.
        /// </summary>
        static byte ClockIdForConstraint(byte ClockID)
        {
            return (byte)(ClockID + NbParameters - 1);
        }

        /// <summary>
        /// Starts with no clocks and a newly constructed Polyhedron without the parameter
        /// non-negativity bounds; code outside the class gets instances through the static
        /// factories or Clone.
        /// </summary>
        private Constraint()
        {
            ClockList = new List<byte>();
            thePolyhedron = new Polyhedron();
        }


        #endregion

        // *****************************************************************************
        //  INITIALISATION OF PARAMETERS AND POLYHEDRON ALWAYS CONTAINING NON-NEGATIVE PARAMETERS
        // *****************************************************************************

        #region initialisation_parameters

        public static void InitParameters()
        {
            // The count is stored as a byte and doubles as the index of the first clock, so this
            // must run before any clock is mapped or any constraint is printed.
            NbParameters = (byte)Specification.Parameters.Count();

            ParameterNames = new string[NbParameters];
            ParameterIds = new Dictionary<string, byte>(NbParameters);

            Polyhedron PolyhedronWithNonNegativeParameter = new Polyhedron();

            // Parameters receive indices 0, 1, 2 and so on in enumeration order; a repeated name
            // makes Dictionary.Add throw ArgumentException.
            byte i = 0;
            foreach (string parameter in Specification.Parameters)
            {
                ParameterNames[i] = parameter;
                ParameterIds.Add(parameter, i);

                // One bound p_i >= 0 per parameter.
                PolyhedronWithNonNegativeParameter.AddGeqConst(i, 0);

                i++;
            }

            // Built once and shared: constraintWithNonNegativeParameters clones it, and ToString
            // compares identifiers against it to tag the trivial zone.
            NonNegativeParametersConstraint = PolyhedronWithNonNegativeParameter;
        }


        /// <summary>
        /// Gives the usual starting zone, with no clocks and only the non-negativity of every
        /// parameter. It takes a Clone instead of sharing the static object, because later calls
        /// such as AddClock and Delay change the polyhedron in place.
        /// </summary>
        public static Constraint constraintWithNonNegativeParameters()
        {
            Constraint l_ret = new Constraint();
            l_ret.thePolyhedron = NonNegativeParametersConstraint.Clone();
            return l_ret;
        }


        /// <summary>
        /// Builds a bare constraint holding only clock &lt;= constant. The clock is not added to
        /// ClockList and no parameter bounds are present, so a Conjunction with a constraint that
        /// has clocks throws, while AddConstraints does no list check.
        /// </summary>
        public static Constraint inequality(byte clockID, int constant)
        {
            Constraint l_ret = new Constraint();
            l_ret.thePolyhedron.AddLeqConst(ClockIdForConstraint(clockID), constant);
            return l_ret;
        }

        /// <summary>
        /// Same as inequality, but with the bound clock &lt;= parameter; an unknown parameter name
        /// resolves to index 0.
        /// </summary>
        public static Constraint parInequality(byte clockID, string parameter)
        {
            Constraint l_ret = new Constraint();
            byte parameterID = GetParameterId(parameter);
            l_ret.thePolyhedron.AddLeqVar(ClockIdForConstraint(clockID), parameterID);
            return l_ret;
        }


        #endregion



        // *****************************************************************************
        //  BASIC METHODS FOR ACCESSING CLOCK LISTS
        // *****************************************************************************

        #region basic_access_clocks

        //* Returns the number of clocks in the constraint
        public int GetNbClocks()
        {
            return ClockList.Count();
        }

        //* Checks whether there are some clocks in the constraint
        public bool HasClocks()
        {
            return (ClockList.Count() != 0);
        }

        //* Checks whether there is some dependence on a given clock
        public bool ContainsClock(byte clockID)
        {
            return ClockList.Contains(clockID);
        }

        /// <summary>
        /// Returns the smallest ID from FIRST_CLOCK upward that ClockList does not contain, which
        /// reuses gaps left by projections. With ClockList {1, 3} the loop stops at 2; with {1, 2}
        /// it returns 3.
        /// </summary>
        public byte GetNewClockID()
        {
            if (ClockList.Count() == 0)
            {
                return FIRST_CLOCK;
            }
            else
            {
                // Look for some identifier not used by any of the clocks
                byte i = FIRST_CLOCK;
                while (ClockList.Contains(i))
                {
                    i = (byte)(i + 1);
                }
                return i;
            }

        }

        #endregion


        // *****************************************************************************
        //  CHECK SATISFIABILITY
        // *****************************************************************************

        #region check_satisfiability

        //* FAST method testing whether this constraint is satisfiable,
        // based on the internal representation of 'this', its definition having been incrementally updated whenever clocks have been added
        public bool IsSatisfiable()
        {
            return thePolyhedron.IsSatisfiable();
        }


        /// <summary>
        /// When ClockList has entries it is returned itself, so a caller that modifies the result
        /// modifies this constraint. Only the empty case hands back a fresh list.
        /// </summary>
        public List<byte> GetNewClocks()
        {
            if (ClockList.Count() == 0)
            {
                return (new List<byte>());
            }
            else
            {
                return ClockList;
            }
        }


        /// <summary>
        /// Decides by the polyhedron, not by ClockList. A true or false polyhedron, or one whose
        /// greatest variable index is below NbParameters, has no clock dimension to hide, rename or
        /// delay. With NbParameters = 3, a greatest variable of 2 means only parameters appear.
        /// </summary>
        bool HasNoClocks()
        {
            return thePolyhedron.IsTrue() || thePolyhedron.IsFalse()
                || thePolyhedron.GreatestVariable() < NbParameters;
        }


        /// <summary>
        /// Gives the valuation's value for the parameter, or 0 when the name is absent.
        /// </summary>
        static int EvaluateParameter(string parameter, Dictionary<string, int> ParameterValuation)
        {
            int result = 0;
            ParameterValuation.TryGetValue(parameter, out result);
            return result;
        }

        #endregion


        // *****************************************************************************
        //  PRIORITY
        // *****************************************************************************

        #region incompatibility

        public bool Incompatible(bool random_selection, int[] pi0, Constraint negated_inequality)
        {

            // Runs the polyhedron's incompatibility test against pi0 and collects its second
            // result in a fresh polyhedron. That polyhedron then becomes negated_inequality's
            // polyhedron, so the argument must be non-null. RunPPLTests reports a false output
            // polyhedron as pi0-compatible.
            Polyhedron negated_pol = new Polyhedron();

            bool l_ret = thePolyhedron.Incompatible(random_selection, pi0, negated_pol);

            // Set the pointer's contents, not thw pointer itself
            negated_inequality.thePolyhedron = negated_pol;

            return l_ret;
        }



        /// <summary>
        /// Keeps list order and duplicates; with NbParameters = 2, [1, 3] becomes [2, 4]. This is
        /// the form Hide and TimeElapsing take.
        /// </summary>
        static int[] IntArrayOfByteList(List<byte> l)
        {
            int[] set = new int[l.Count()];

            int j = 0;
            foreach (byte i in l)
            {
                set[j] = ClockIdForConstraint(i);
                j++;
            }

            return set;
        }


        #endregion





        // *****************************************************************************
        //  BASIC FUNCTIONALITIES ON CONSTRAINTS
        // *****************************************************************************

        #region basic_functionalities

        //RED* keeps only the constraints involving the given clocks
        public Constraint KeepClocks(List<byte> ClocksToKeep)
        {
            // An unsatisfiable zone comes back as an unchanged copy, original clock list included,
            // with no projection attempted.
            if (!thePolyhedron.IsSatisfiable())
            {
                return Clone();
            }

            // Clocks present here but absent from ClocksToKeep: ClockList {1, 2, 3} with
            // ClocksToKeep {1, 2} gives {3}. Entries of ClocksToKeep that this constraint lacks
            // are not checked and still end up in the result's list.
            List<byte> ClocksToHide = ListDiff(ClockList, ClocksToKeep);


            // Without clock dimensions there is nothing to hide, so only the clock list changes.
            if (HasNoClocks())
            {
                Constraint result = Clone();
                result.ClockList = new List<byte>(ClocksToKeep);
                return result;
            }
            else
            {
                Constraint result = new Constraint();
                result.thePolyhedron = thePolyhedron.Clone();

                int[] pol_set = IntArrayOfByteList(ClocksToHide);

                // Projects the hidden clocks' variables out of the copy; with NbParameters = 2,
                // hiding clock 3 hides variable 4.
                result.thePolyhedron.Hide(pol_set);

                // The list constructor copies ClocksToKeep, so later changes to the caller's list
                // do not reach the result.
                result.ClockList = new List<byte>(ClocksToKeep);

                return result;
            }


        }


        //* Removes all the references to all the clocks of the current constraint
        public Constraint HideAllClocks()
        {
            if (HasNoClocks())
            {
                // Nothing to project, but the result still holds no clock.
                Constraint l_ret = Clone();
                l_ret.ClockList = new List<byte>();
                return l_ret;
            }
            else
            {
                Constraint l_ret = Clone();
                // Hides the variable of every listed clock, which leaves a polyhedron over
                // parameters only.
                l_ret.thePolyhedron.Hide(IntArrayOfByteList(ClockList));
                l_ret.ClockList = new List<byte>();
                return l_ret;
            }

        }


        /// <summary>
        /// Applies the polyhedron's time-elapsing operation in place to the variables of every
        /// clock in ClockList. RunTests calls it right after each AddClock, so the clock just fixed
        /// at 0 is included.
        /// </summary>
        public void Delay()
        {
            if (HasNoClocks())
            {
                return;
            }
            else
            {
                thePolyhedron.TimeElapsing(IntArrayOfByteList(ClockList));
            }

        }

        /// <summary>
        /// The parameter hides the field of the same name, so only the passed clocks receive the
        /// bound clock &gt;= 0; this.ClockList is neither read nor changed.
        /// </summary>
        public void EnsureClocksNonnegative(List<byte> ClockList)
        {
            foreach (byte clockID in ClockList)
            {
                this.thePolyhedron.AddGeqConst(ClockIdForConstraint(clockID), 0);
            }
        }

        /// <summary>
        /// True when every element of l1 occurs in l2. An empty l1 is always included, and order
        /// and duplicates are ignored.
        /// </summary>
        static bool ListIncluded(List<byte> l1, List<byte> l2)
        {
            foreach (byte elt in l1)
            {
                if (!l2.Contains(elt)) return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps l1's order and duplicates: [1, 2, 2, 3] minus [2] gives [1, 3].
        /// </summary>
        static List<byte> ListDiff(List<byte> l1, List<byte> l2)
        {
            List<byte> result = new List<byte>();
            foreach (byte elt in l1)
            {
                if (!l2.Contains(elt)) result.Add(elt);
            }
            return result;
        }




        //* Performs the conjunction with the given constraint
        // Précondition : les deux contraintes portent sur le même nombre de variables (paramètres + horloges),
        // c'est-à-dire concernent **exactement** les mêmes variables.
        public void Conjunction(Constraint otherConstraint)
        {
            // Mutual inclusion compares the lists as sets, so [1, 2] and [2, 1, 1] pass while [1]
            // and [1, 2] throw. The check runs before the polyhedron is touched, so a mismatch
            // leaves this constraint unchanged.
            if (!(ListIncluded(this.ClockList, otherConstraint.ClockList) && ListIncluded(otherConstraint.ClockList, this.ClockList)))
            {
                throw new System.InvalidOperationException(
                        "Constraints " + this.ToString() + " and "
                        + otherConstraint.ToString() + " have different clock lists: {" + this.ClocksToString() +
                        "} and {" + otherConstraint.ClocksToString() + "}.");
            }

            // Intersects in place: this polyhedron is updated, and ClockList stays as it was.
            this.thePolyhedron.Intersection(otherConstraint.thePolyhedron);
        }


        //* Adds a clock to the constraint, if not already present.
        //RED Here, no check is done about possibly equal clocks already present,
        // Because weShould assume that the caller module, when using constraints,
        // should be able to check it is not exceedingly using new clocks when so-and-so already exists.
        public void AddClock(byte clockID)
        {
            // An ID already in ClockList raises InvalidOperationException; GetNewClockID supplies
            // IDs that pass this check.
            if (ClockList.Contains(clockID))
            {
                throw new System.InvalidOperationException("Attempt to add clock " +
                    clockID.ToString() + " to the list of clocks '" + this.ClocksToString() + "'.");
            }

            ClockList.Add(clockID);

            // A newly added clock starts fixed at 0.
            this.thePolyhedron.AddEqConst(ClockIdForConstraint(clockID), 0);
        }


        /// <summary>
        /// Adds the bound clock op constant in place. An op outside the five listed cases matches
        /// no branch and adds nothing, and the clock is not checked against ClockList.
        /// </summary>
        public void AddInequality(byte clockID, TimerOperationType op, int constant)
        {

            byte realClockID = ClockIdForConstraint(clockID);

            switch (op)
            {
                case TimerOperationType.Equals:
                    thePolyhedron.AddEqConst(realClockID, constant);
                    break;
                case TimerOperationType.GreaterThanOrEqualTo:
                    thePolyhedron.AddGeqConst(realClockID, constant);
                    break;
                case TimerOperationType.LessThanOrEqualTo:
                    thePolyhedron.AddLeqConst(realClockID, constant);
                    break;
                case TimerOperationType.GreaterThan:
                    thePolyhedron.AddGConst(realClockID, constant);
                    break;
                case TimerOperationType.LessThan:
                    thePolyhedron.AddLConst(realClockID, constant);
                    break;
            }
        }

        /// <summary>
        /// Like AddInequality, but bounds the clock by a parameter variable. With NbParameters = 3,
        /// clock 2 = parameter 1 relates variables 4 and 1. An unknown parameter name uses index 0.
        /// </summary>
        public void AddParInequality(byte clockID, TimerOperationType op, string parameter)
        {
            byte parameterID = GetParameterId(parameter);
            byte realClockID = ClockIdForConstraint(clockID);
            switch (op)
            {
                case TimerOperationType.Equals:
                    thePolyhedron.AddEqVar(realClockID, parameterID);
                    break;
                case TimerOperationType.GreaterThanOrEqualTo:
                    thePolyhedron.AddGeqVar(realClockID, parameterID);
                    break;
                case TimerOperationType.LessThanOrEqualTo:
                    thePolyhedron.AddLeqVar(realClockID, parameterID);
                    break;
                case TimerOperationType.GreaterThan:
                    thePolyhedron.AddGVar(realClockID, parameterID);
                    break;
                case TimerOperationType.LessThan:
                    thePolyhedron.AddLVar(realClockID, parameterID);
                    break;
                default:
                    break;
            }

        }


        /// <summary>
        /// Intersects each given polyhedron into this one in list order. Unlike Conjunction it does
        /// not compare clock lists, and ClockList is left unchanged; an empty list changes nothing.
        /// </summary>
        public void AddConstraints(List<Constraint> listOfConstraints)
        {
            foreach (Constraint aConstraint in listOfConstraints)
            {
                thePolyhedron.Intersection(aConstraint.thePolyhedron);
            }

        }


        #endregion


        //=====================
        // TO STRING FUNCTIONS
        //=====================

        #region to_string



        public static string ClockToString(byte clockID)
        {
            // With the default prefix, clock 3 gives x3.
            return STRING_CLOCK_NAME + clockID.ToString();
        }




        public static string opToString(TimerOperationType op)
        {
            // Returned unchanged for any op outside the five cases below.
            string result = "will be assigned later (function opToString)";
            switch (op)
            {
                case TimerOperationType.Equals:
                    result = "=";
                    break;
                case TimerOperationType.GreaterThanOrEqualTo:
                    result = ">=";
                    break;
                case TimerOperationType.LessThanOrEqualTo:
                    result = "<=";
                    break;
                case TimerOperationType.GreaterThan:
                    result = ">";
                    break;
                case TimerOperationType.LessThan:
                    result = "<";
                    break;
            }

            return result;

        }


        /// <summary>
        /// Rewrites the polyhedron's identifier text, where variable n appears as STRING_VAR_NAME
        /// followed by n, into parameter names and clock names.
        /// </summary>
        string ReplaceNamesIn(string theConstraint)
        {
            // First replace the numbers for all the variables starting with v
            // The first special variable, numbered v0, is never replaced

            string regex_pattern = "([^A-Za-z_]|^)" + STRING_VAR_NAME + "(\\d+)";
            // Any v followed by digits, at the start or after a character that is not a letter or
            // underscore, becomes ## with the same digits, and $1 puts the preceding character
            // back. So v3<=v12 becomes ##3<=##12, while av3 stays. Going through the ## form keeps
            // a parameter name that itself looks like v plus digits from being rewritten by a
            // later pass. STRING_VAR_NAME enters the pattern unescaped.
            string regex_replacement = "$1" + STRING_VAR_NAME_TMP + "$2";

            Regex searchPattern = new Regex(regex_pattern);

            string res = searchPattern.Replace(theConstraint, regex_replacement);




            // Then replace parameter names
            for (byte i = 0; i < NbParameters; i++)
            {
                // Parameter i replaces ##i: with parameters a and b, ##0 becomes a and ##1 becomes
                // b.
                string parameter = ParameterNames[i];
                res = ReplaceWholeNumber(res, STRING_VAR_NAME_TMP + i, parameter);
            }

            // Then clock names
            if (!HasNoClocks())
            {
                // Each listed clock replaces the marker of its polyhedron index, so with
                // NbParameters = 2, clock 1 turns ##2 into x1. Variables matched by neither loop
                // stay as ##n.
                foreach (byte clockID in ClockList)
                {
                    byte clockIDForConstraint = ClockIdForConstraint(clockID);
                    res = ReplaceWholeNumber(res, STRING_VAR_NAME_TMP + clockIDForConstraint,
                        ClockToString(clockID));

                }
            }

            return res;
        }


        /// <summary>
        /// Replaces name where no digit follows it, so "##1" is not replaced inside "##10".
        /// </summary>
        static string ReplaceWholeNumber(string text, string name, string replacement)
        {
            // Regex.Escape makes the marker match literally, and doubling each $ in the
            // replacement keeps a name containing $ from being read as a group substitution.
            return Regex.Replace(text, Regex.Escape(name) + "(?!\\d)", replacement.Replace("$", "$$"));
        }


        public override string ToString()
        {

            // Requires InitParameters to have run, since the comparison below reads the shared
            // polyhedron's identifier.
            string thePolyhedronId = thePolyhedron.GetId();

            // A zone whose identifier equals that of the bare non-negativity polyhedron is tagged
            // (TRUE), since it constrains nothing beyond parameters >= 0.
            if (thePolyhedronId == NonNegativeParametersConstraint.GetId())
            {
                thePolyhedronId += "\n (TRUE)";
            }

            // True and false polyhedra are shown as their identifier text, without name
            // replacement.
            if (!thePolyhedron.IsTrue() && !thePolyhedron.IsFalse())
            {
                thePolyhedronId = ReplaceNamesIn(thePolyhedronId);
            }

            // Each & conjunct starts a new line.
            thePolyhedronId = thePolyhedronId.Replace(STRING_SEP_AND, "\n" + STRING_SEP_AND + " ");
            // <= is parked as ~ so that the spacing of < and = below does not split it. For
            // example, x1<=5&a<3 ends as x1 <= 5, then a newline, then & a < 3.
            thePolyhedronId = thePolyhedronId.Replace("<=", "~");
            thePolyhedronId = thePolyhedronId.Replace("<", " < ");
            thePolyhedronId = thePolyhedronId.Replace("=", " = ");
            thePolyhedronId = thePolyhedronId.Replace("~", " <= ");

            return "    " + thePolyhedronId;


        }



        /// <summary>
        /// A null list prints as null and an empty one as an empty string. Otherwise names are
        /// joined by STRING_SEP_SET, so [1, 3] gives x1,x3.
        /// </summary>
        public static string SomeClocksToString(List<byte> ClockList)
        {

            if (ClockList == null)
            {
                return "null";
            }

            // Conversion of clock names into string
            List<string> ClockNames = new List<string>(ClockList.Count());

            foreach (byte clockID in ClockList)
            {
                ClockNames.Add(ClockToString(clockID));
            }

            // String version of the clock names
            return string.Join(STRING_SEP_SET, ClockNames.ToArray());
        }



        public string ClocksToString()
        {
            return SomeClocksToString(ClockList);
        }



        #endregion


        //=======================
        // IDENTIFIER FOR PARTIAL ORDER REDUCTION
        //=======================

        #region identifier_PO_reduction

        // Returns the identifier of the polyhedron corresponding to the constraint
        // Note: this identifier is up to invariance via equivalence reduction
        //       ==> use it only to check whether two constraints have the same shape
        public string GetID(List<byte> OldClockList)
        {
            // Receives the remapped old clock sequence as a prefix, each entry followed by $.
            string res = "";

            // Any renaming is applied to this Clone, not to thePolyhedron.
            Polyhedron newPolyhedron = this.thePolyhedron.Clone();

            // When the reduction is off or the polyhedron has no clock dimension, nothing is
            // renamed and the key is only the polyhedron identifier.
            if (EQUIVALENCE_REDUCTION && !HasNoClocks())
            {
                // We compare the two clock lists until the first difference, meaning we should rename clocks
                // Find the maximum variable in the two lists
                byte numberOfClockVariables = 0;
                // Gives each clock of OldClockList a compact number in order of first appearance,
                // starting at 1.
                Dictionary<byte, byte> ClockVariableMapping = new Dictionary<byte, byte>();

                //* The list is normally sorted in increasing order.
                // We assume that there cannot be any clock decreasing.
                byte newNumberOfClockVariables = 1;

                // OldClockList [2, 0, 1, 1, 2] maps 2 to 1, 0 to 2 and 1 to 3, and
                // numberOfClockVariables ends at the largest clock seen, here 2.
                for (int i = 0; i < OldClockList.Count(); i++)
                {
                    byte currentClock = OldClockList[i];
                    if (!ClockVariableMapping.ContainsKey(currentClock))
                    {
                        ClockVariableMapping.Add(currentClock, newNumberOfClockVariables);
                        newNumberOfClockVariables = (byte)(newNumberOfClockVariables + 1);
                        if (currentClock > numberOfClockVariables)
                        {
                            numberOfClockVariables = currentClock;
                        }
                    }
                }


                // The largest clock of this constraint also extends the range, so clocks absent
                // from OldClockList still get a slot.
                for (int i = 0; i < ClockList.Count(); i++)
                {
                    byte currentClock = ClockList[i];
                    if (currentClock > numberOfClockVariables)
                    {
                        numberOfClockVariables = currentClock;
                    }

                }

                // For the first clocks of both sets, we test whether they are the same clock and build a temporary identifier
                foreach (byte i in OldClockList)
                {
                    // Writes every entry of OldClockList, duplicates included, so [2, 0, 1, 1, 2]
                    // gives 1$2$3$3$1$ and the old sequence becomes part of the key.
                    byte remappedClock = 0;
                    ClockVariableMapping.TryGetValue(i, out remappedClock);
                    res += remappedClock + "$";
                }

                // If they are not the same, we build a new polyhedron with the new numbering and we compute its id as above
                // NB: 	- actual (big) numbers are of no importance here
                //		- but there should be no intersection between the two values sets
                //		- and the number sequences should be "compacted", e.g. 3 1 4 2 3 and not 7 9 2 14 0
                int[] set = new int[numberOfClockVariables + 1 - FIRST_CLOCK];

                bool identityMapping = true;

                // Each clock from FIRST_CLOCK up to the largest seen gets a zero-based target: a
                // mapped clock takes its number minus 1, and an unmapped one takes the next unused
                // number. With OldClockList [2, 1] and ClockList [1, 2, 3], clock 1 gets 1, clock
                // 2 gets 0 and clock 3 gets 2, so set is {1, 0, 2}. Clock 0 lies below the range
                // and gets no slot.
                for (byte clockID = FIRST_CLOCK; clockID <= numberOfClockVariables; clockID++)
                {
                    byte remappedClockID;
                    if (ClockVariableMapping.ContainsKey(clockID))
                    {
                        ClockVariableMapping.TryGetValue(clockID, out remappedClockID);
                    }
                    else
                    {
                        remappedClockID = newNumberOfClockVariables;
                        newNumberOfClockVariables = (byte)(newNumberOfClockVariables + 1);
                    }

                    set[clockID - FIRST_CLOCK] = remappedClockID - 1;
                    if (identityMapping && clockID != remappedClockID) identityMapping = false;
                }
                // When every clock maps to itself, as with OldClockList [1, 2] and ClockList [1,
                // 2] giving set {0, 1}, renaming is skipped.
                if (!identityMapping)
                {
                    // Note: 'NbParameters' is used to denote the number of parameters AND CLOCKS of the first clock
                    newPolyhedron.Rename(NbParameters, set);
                }


            }


            // The prefix and the possibly renamed polyhedron identifier together form the key.
            res += newPolyhedron.GetId();

            return res;
        }




        #endregion


        /// <summary>
        /// The polyhedron is copied through its Clone, and the result gets its own copy of
        /// ClockList, so adding or removing clocks on one does not affect the other's list.
        /// </summary>
        public Constraint Clone()
        {
            Constraint l_ret = new Constraint();
            l_ret.thePolyhedron = thePolyhedron.Clone();
            l_ret.ClockList = new List<byte>(this.ClockList);
            return l_ret;
        }



        // *******************************************
        // TESTS
        // ********************************************
        static void RunPPLTests()
        {
            // Prints identifiers and results for a fixed series of Polyhedron operations: bounds,
            // Clone, Intersection, Hide, TimeElapsing, Rename and Incompatible. It always ends by
            // throwing, so control never returns normally to a caller.
            Polyhedron p;
            Polyhedron p2;

            p = new Polyhedron();
            p2 = new Polyhedron();

            Console.Out.WriteLine("\n Id = " + p.GetId() + " ; Is satisfiable? " + p.IsSatisfiable());

            Console.Out.WriteLine("\n Id = " + p.GetId() + " ; Is true? " + p.IsTrue() + " ; Is false? " + p.IsFalse());

            p.AddLeqConst(2, 5);
            p.AddEqConst(3, 6);
            p.AddLConst(7, 1);

            Console.Out.WriteLine("\n Id = " + p.GetId() + " ; Is satisfiable? " + p.IsSatisfiable() + " ; Is true? " + p.IsTrue());

            p.AddLeqVar(1, 2);
            p.AddEqVar(4, 7);
            p.AddLVar(6, 10);
            Console.Out.WriteLine("\n Id = " + p.GetId() + " ; Is satisfiable? " + p.IsSatisfiable());

            // p2 is printed again after p changes, which shows whether the clone follows later
            // changes to p.
            p2 = p.Clone();

            Console.Out.WriteLine("\n Copy of p = " + p2.GetId());

            Console.Out.WriteLine("\n Modifying p = " + p.GetId());
            p.AddEqConst(1, 6);
            Console.Out.WriteLine("\n Id = " + p.GetId() + " ; Is satisfiable? " + p.IsSatisfiable());
            Console.Out.WriteLine("\n Copy: " + p2.GetId());

            p = new Polyhedron();
            p.AddEqConst(1, 6);
            Console.Out.WriteLine("\n First: " + p.GetId());
            p2 = new Polyhedron();
            p2.AddEqVar(2, 7);
            Console.Out.WriteLine("\n Second: " + p2.GetId());
            p.Intersection(p2);
            Console.Out.WriteLine("\n Intersection: " + p.GetId() + " (Other : " + p2.GetId() + ")");

            p2 = new Polyhedron();
            p2.AddEqConst(3, 6);
            Console.Out.WriteLine("\n First: " + p2.GetId());
            p = new Polyhedron();
            p.AddEqVar(2, 1);
            Console.Out.WriteLine("\n Second: " + p.GetId());
            p2.Intersection(p);
            Console.Out.WriteLine("\n (intersection done)");
            Console.Out.WriteLine("\n Intersection: " + p2.GetId() + " (Other : " + p.GetId() + ")");

            p = new Polyhedron();
            p.AddLeqVar(1, 2);
            p.AddLeqVar(2, 3);
            p.AddLeqVar(4, 5);
            p.AddLeqConst(5, 6);
            p.AddLeqConst(7, 2);

            int[] set4 = { 2, 5 };

            Console.Out.WriteLine("\n Before hiding: " + p.GetId());
            p.Hide(set4);
            Console.Out.WriteLine("\n After hiding 2,5: " + p.GetId());

            p = new Polyhedron();
            p.AddGeqConst(1, 0);
            p.AddLConst(0, 5);
            p.AddLeqVar(0, 2);
            p.AddEqVar(0, 3);
            p.AddLVar(1, 4);
            p.AddLeqVar(4, 0);

            int[] set5 = { };

            Console.Out.WriteLine("\n Before hiding: " + p.GetId());
            p.Hide(set5);
            Console.Out.WriteLine("\n After hiding {}: " + p.GetId());

            int[] set6 = { 3 };

            p.Hide(set6);
            Console.Out.WriteLine("\n After hiding { 3 }: " + p.GetId());

            int[] set7 = { 4 };
            p.Hide(set7);
            Console.Out.WriteLine("\n After hiding { 4 }: " + p.GetId());



            p = new Polyhedron();
            p.AddLeqVar(1, 2);
            p.AddLeqVar(2, 3);
            p.AddLeqConst(7, 2);

            int[] set8 = { 2, 5 };

            Console.Out.WriteLine("\n Before time elapsing: " + p.GetId());
            p.TimeElapsing(set8);
            Console.Out.WriteLine("\n After time elapsing: " + p.GetId());

            p = new Polyhedron();
            p.AddLeqVar(1, 2);
            p.AddLeqVar(2, 3);
            p.AddLeqVar(4, 5);
            p.AddLeqConst(5, 6);
            p.AddLeqConst(7, 2);
            int[] set9 = { 2, 5 };

            Console.Out.WriteLine("\n Before time elapsing: " + p.GetId());
            p.TimeElapsing(set9);
            Console.Out.WriteLine("\n After time elapsing: " + p.GetId());


            p = new Polyhedron();
            p.AddLeqVar(0, 1);
            p.AddLeqVar(1, 2);

            // Rename takes a start index and a list of targets, the same form GetID passes with
            // NbParameters as the start.
            int[] set11 = { 1, 2, 0 };

            Console.Out.WriteLine("\n Before renaming: " + p.GetId());
            p.Rename(0, set11);
            Console.Out.WriteLine("\n After renaming: " + p.GetId());

            p = new Polyhedron();
            p.AddLeqVar(0, 1);
            p.AddLeqVar(1, 2);

            int[] set13 = { 1, 2, 5 };

            Console.Out.WriteLine("\n Before renaming: " + p.GetId());
            p.Rename(0, set13);
            Console.Out.WriteLine("\n After renaming: " + p.GetId());


            p = new Polyhedron();
            p.AddLeqVar(0, 3);
            p.AddLeqVar(3, 5);

            int[] set16 = { 0, 3, 4, 1, 5, 2 };

            Console.Out.WriteLine("\n Before renaming: " + p.GetId());
            p.Rename(0, set16);
            Console.Out.WriteLine("\n After renaming: " + p.GetId());



            // Tests mode: nu = [0, 1], x1 = [0,1[
            Polyhedron Pi0 = new Polyhedron();
            int[] pi0 = { 0, 1, 2, 3, 4, 5 };
            // Seed is called once before the Incompatible runs, several of which pass
            // random_selection as true.
            Polyhedron.Seed();

            Polyhedron pi = new Polyhedron();
            bool random_check;


            Console.Out.WriteLine("\n Polyhedron: " + pi.GetId());
            // Pi0 is reused as the output polyhedron for every call below. A false result is
            // printed as pi0-compatible, and the returned flag is printed as whether the choice
            // was random.
            random_check = pi.Incompatible(false, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }


            pi = new Polyhedron();

            pi.AddLeqVar(0, 1);
            pi.AddLVar(3, 2);
            pi.AddEqConst(4, 5);

            Console.Out.WriteLine("\n Polyhedron: " + pi.GetId());
            random_check = pi.Incompatible(false, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible (no random selection)");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(false, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible (no random selection)");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            // Incompatible zone (strongly)

            pi = new Polyhedron();

            pi.AddLeqVar(0, 1);
            pi.AddLVar(3, 2);
            pi.AddEqConst(4, 5);

            Console.Out.WriteLine("\n Polyhedron: " + pi.GetId());
            random_check = pi.Incompatible(false, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible (no random selection)");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(false, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible (no random selection)");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            // Another incompatible zone (weakly)

            pi = new Polyhedron();

            pi.AddLeqVar(0, 1);
            pi.AddLVar(2, 3);
            pi.AddLeqVar(4, 5);

            Console.Out.WriteLine("\n Polyhedron: " + pi.GetId());
            random_check = pi.Incompatible(false, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible (no random check)");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            random_check = pi.Incompatible(true, pi0, Pi0);

            if (Pi0.IsFalse())
            {
                Console.Out.WriteLine("Pi0-compatible");
                Console.Out.WriteLine("(Result: " + Pi0.GetId() + ")");

            }
            else
            {
                Console.Out.WriteLine("Pi0-incompatible");
                Console.Out.WriteLine(Pi0.GetId());
                Console.Out.WriteLine("Was random? " + random_check);
            }

            throw new Exception("Tests in progress. Please do not use this module now.");


        }


        //RED* Runs basic tests on polyhedra
        public static void RunTests()
        {
            // Exercises Constraint end to end on the console and ends by throwing. The first
            // constraint comes from the private constructor and lacks parameter bounds, while
            // later ones require InitParameters to have run.
            Console.Out.WriteLine("****************************************");
            Console.Out.WriteLine("Starting tests");
            Console.Out.WriteLine("****************************************");

            // Empty constraint:
            Constraint c1 = new Constraint();
            Console.Out.WriteLine("%%%%% C1: " + c1);
            c1.AddInequality(1, TimerOperationType.LessThan, 2);
            c1.AddInequality(2, TimerOperationType.GreaterThanOrEqualTo, 5);
            Console.Out.WriteLine("%%%%% C1 with 2 ineq: " + c1);


            // Parameter-only constraint:
            c1 = constraintWithNonNegativeParameters();

            // The standard clock step: take the lowest free ID, fix it at 0, then let time elapse.
            c1.AddClock(c1.GetNewClockID());

            c1.Delay();

            Console.Out.WriteLine("%%%%% C1 init with 1 clock delayed: " + c1);
            c1.AddClock(c1.GetNewClockID());
            c1.Delay();

            Console.Out.WriteLine("%%%%% C1 init with 2 clocks delayed: " + c1);
            c1.AddClock(c1.GetNewClockID()); c1.Delay();
            Console.Out.WriteLine("%%%%% C1 init with 3 clocks delayed: " + c1);

            // GetID is called with several old clock lists, including repeats and an empty list,
            // to show how the remapped prefix changes the key.
            Console.Out.WriteLine("%%%%% Id: " + c1.GetID(new List<byte>(new byte[] { 0,1,2 })));
            c1.AddInequality(1, TimerOperationType.LessThan, 5);
            c1.AddInequality(2, TimerOperationType.GreaterThanOrEqualTo, 2);
            Console.Out.WriteLine("%%%%% C1 with 2 ineq: " + c1);
            Console.Out.WriteLine("%%%%% Id 0 1 2: " + c1.GetID(new List<byte>(new byte[] { 0,1,2 })));
            Console.Out.WriteLine("%%%%% Id 0 0 1 2: " + c1.GetID(new List<byte>(new byte[] { 0,0,1,2 })));
            Console.Out.WriteLine("%%%%% Id 2 0 1 1 2: " + c1.GetID(new List<byte>(new byte[] { 2,0,1,1,2 })));
            Console.Out.WriteLine("%%%%% Id 2 0: " + c1.GetID(new List<byte>(new byte[] { 2, 0 })));
            Console.Out.WriteLine("%%%%% Id 1: " + c1.GetID(new List<byte>(new byte[] { 1 })));
            Console.Out.WriteLine("%%%%% Id {}: " + c1.GetID(new List<byte>(new byte[] { })));

            c1.AddInequality(0, TimerOperationType.LessThanOrEqualTo, 1);
            Console.Out.WriteLine("%%%%% C1 false: " + c1);
            Console.Out.WriteLine("%%%%% Id: " + c1.GetID(new List<byte>(new byte[] { 0,1,2 })));

            // Parameter-only constraintt:
            c1 = constraintWithNonNegativeParameters();
            c1.AddClock(c1.GetNewClockID());
            c1.Delay();
            c1.AddClock(c1.GetNewClockID());
            c1.Delay();
            c1.AddClock(c1.GetNewClockID());
            c1.Delay();
            c1.AddInequality(1, TimerOperationType.LessThan, 5);
            // Names are resolved through GetParameterId, so a name missing from the specification
            // falls back to index 0.
            c1.AddParInequality(1, TimerOperationType.Equals, "u3");
            c1.AddParInequality(2, TimerOperationType.GreaterThan, "u5");
            Console.Out.WriteLine("%%%%% C1 with 3 par ineq: " + c1);
            Console.Out.WriteLine("%%%%% Id: " + c1.GetID(new List<byte>(new byte[] { 0, 1, 2 })));

            // KeepClocks and HideAllClocks return new constraints, so c1 itself is unchanged by
            // these five projections.
            Console.Out.WriteLine("%%%%% C1 after keeping clocks {0,1,2}: " + c1.KeepClocks(new List<byte>(new byte[] { 1, 2, 0 })));
            Console.Out.WriteLine("%%%%% C1 after keeping clocks {1,2}: " + c1.KeepClocks(new List<byte>(new byte[] { 1, 2 })));
            Console.Out.WriteLine("%%%%% C1 after keeping clocks {1}: " + c1.KeepClocks(new List<byte>(new byte[] { 1 })));
            Console.Out.WriteLine("%%%%% C1 after keeping clocks {0}: " + c1.KeepClocks(new List<byte>(new byte[] { 0 })));
            Console.Out.WriteLine("%%%%% C1 projected onto P: " + c1.HideAllClocks());
            c1.AddInequality(0, TimerOperationType.GreaterThan, 1);
            Console.Out.WriteLine("%%%%% C1: " + c1);

            Constraint c2 = constraintWithNonNegativeParameters();
            c2.AddClock(c2.GetNewClockID());
            c2.Delay();
            c2.AddInequality(0, TimerOperationType.LessThan, 3);

            Console.Out.WriteLine("%%%%% C2: " + c2);

            // AddConstraints intersects c2 into c1 even though their clock lists differ, which
            // Conjunction would reject.
            c1.AddConstraints(new List<Constraint>(new Constraint[] { c2 }));

            Console.Out.WriteLine("%%%%% C1 intersected with c2: " + c1);



            Console.Out.WriteLine("****************************************");
            Console.Out.WriteLine("Ending tests");
            Console.Out.WriteLine("****************************************");

            throw new Exception("Tests in progress.");
        }



        /// <summary>
        /// Set by InitParameters and null until then, so ToString and
        /// constraintWithNonNegativeParameters depend on that call.
        /// </summary>
        static private Polyhedron NonNegativeParametersConstraint = null;


        /// <summary>
        /// Number of parameters, which is also the polyhedron index of clock FIRST_CLOCK; written
        /// by InitParameters.
        /// </summary>
        static public byte NbParameters = 0;

        // PAT interface
        // Name given to clocks, as displayed to the user
        public static string STRING_CLOCK_NAME = "x";

        /// <summary>
        /// Marker ReplaceNamesIn uses between its renaming passes; it is escaped before use as a
        /// pattern.
        /// </summary>
        public static string STRING_VAR_NAME_TMP = "##";

        // Separator between constraints within a set of constraints
        public static string STRING_SEP_SET = ",";


        // Same as above, for parameters
        public static string STRING_VAR_NAME = "v";
        /// <summary>
        /// ToString starts a new line at each occurrence of this separator in the polyhedron
        /// identifier.
        /// </summary>
        public static string STRING_SEP_AND = "&";

        /// <summary>
        /// This boolean globally indicates whether the equivalence reduction is supposed to be enabled or not.
        /// Disabling the reduction is required when verifying CTL properties.
        /// </summary>
        public static bool EQUIVALENCE_REDUCTION = true;

    }


}
