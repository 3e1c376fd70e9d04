/*
 * Builds example model scripts as text. Each static method of this partial Examples class appends
 * script lines to a fresh StringBuilder and returns the joined string, and no state is shared
 * between methods or calls. Where a method takes integer arguments, they are spliced only into
 * #define lines near the top, so the rest of the script is the same for every input. The scripts
 * declare variables, parameters and processes, then end with #assert or #synthesize directives
 * naming the processes to check. Because AppendLine is used throughout, lines are separated by
 * Environment.NewLine.
 */
using System;
using System.Linq;
using System.Text;

namespace PAT.PAR.Ultility
{
    public partial class Examples
    {
        /// <summary>
        /// Returns a script with two copies of one timer model, each with its own DBM, timer set
        /// and flags, followed by an interleaving of the two. N becomes the cap on timers per copy,
        /// K becomes Ceiling, and N*K becomes Bound; for N=3 and K=2 the defines read 3, 2 and 6.
        /// Neither argument is range-checked, so zero or negative values go straight into the text.
        /// </summary>
        public static String LoadDBMTesting(int N, int K)
        {
            StringBuilder b = new StringBuilder();
            // The escaped quotes produce lines such as #import "PAT.Lib.DBM"; these imports supply
            // the DBM and Set types used by the var<DBM> and var<Set> declarations below.
            b.AppendLine("#import \"PAT.Lib.DBM\";");
            b.AppendLine("#import \"PAT.Lib.Set\";");
            b.AppendLine("#import \"PAT.Math\";");
            b.AppendLine("");
            b.AppendLine("//DBM model has two DBMs: dbm1 and dbm2");
            b.AppendLine("#define N "+N+";//the number of clocks of each DBM");
            b.AppendLine("#define Ceiling "+K+";//the number of constraints added in each DBM");
            // Bound is computed as N*K in C# before concatenation, so the script sees a single
            // literal; it is the limit passed to IsTimersBounded in the check step.
            b.AppendLine("#define Bound "+(N*K)+"; //the timer bound");
            b.AppendLine("");
            // First-copy state: dbm1 and timers1 are replaced wholesale on ConstraintNotSatisfied,
            // timerID1 starts at 1, and isBounded, containsClock1 and stopped feed the goal
            // definitions asserted later.
            b.AppendLine("var<DBM> dbm1 = new DBM(Ceiling);");
            b.AppendLine("var<Set> timers1 = new Set();");
            b.AppendLine("var timerCount1 = 0;");
            b.AppendLine("var timerID1 = 1;");
            b.AppendLine("var result1 = false;");
            b.AppendLine("var isBounded = true;");
            b.AppendLine("var containsClock1 = false;");
            b.AppendLine("var stopped = false;");
            b.AppendLine("");
            b.AppendLine("");
            // While fewer than N timers exist, each round gets a new id, adds it to both dbm1 and
            // timers1, recounts timerCount1 from the set, delays, runs OneCycle1, then checks the
            // DBM; once timerCount1 reaches N only the stop branch remains, and it loops on itself
            // with stopped set.
            b.AppendLine("DBMTest1() = ifa(timerCount1 < N) ");
            b.AppendLine("			 {");
            b.AppendLine("				newTimerID{timerID1 = dbm1.GetNewTimerID();stopped=false} -> AddTimer.timerID1{dbm1.AddTimer(timerID1); timers1.Add(timerID1); timerCount1 = timers1.Count();} -> ");
            b.AppendLine("				(Delay{dbm1.Delay()} -> 			");
            b.AppendLine("				(OneCycle1; ");
            b.AppendLine("					 check{result1 = dbm1.IsConstraintNotSatisfied(); isBounded=dbm1.IsTimersBounded(Bound);} ->");
            b.AppendLine("					 ifa (!result1)");
            b.AppendLine("					 {");
            // On success KeepTProcess1 receives 2 to the power timerCount1, so with two timers
            // powset is 4 and subset indices 1 to 3 are offered; afterwards the process either
            // starts another round or first resets one timer.
            b.AppendLine("					 	ConstraintSatisfied -> (KeepTProcess1(timerCount1, call(pow, 2, timerCount1)); (DBMTest1() [] ResetProcess1(timerCount1)))");
            b.AppendLine("					 }");
            b.AppendLine("					 else ");
            b.AppendLine("					 {");
            // On failure the DBM, timer set, count and next id go back to their initial values, so
            // the next round starts as if from the declarations; isBounded, containsClock1 and
            // stopped are not reset here.
            b.AppendLine("					 	ConstraintNotSatisfied{dbm1 = new DBM(Ceiling); timers1 = new Set(); timerCount1 =0; timerID1 = 1;} -> DBMTest1()");
            b.AppendLine("					 }");
            b.AppendLine("					)");
            b.AppendLine("				)");
            b.AppendLine("			 }");
            b.AppendLine("			 else");
            b.AppendLine("			 {");
            b.AppendLine("				stop{stopped =true;} -> DBMTest1()");
            b.AppendLine("			 };");
            b.AppendLine("");
            // OneCycle1 can repeat AddCProcess1 or Clone steps any number of times before choosing
            // Skip, so constraints can pile up before the check step runs.
            b.AppendLine("OneCycle1() = (AddCProcess1(timerCount1); OneCycle1)");
            b.AppendLine("		      [] (Clone{dbm1.Clone()} -> OneCycle1)");
            b.AppendLine("	    	  [] Skip;");
            b.AppendLine("			");
            // With size timers, one index from 0 to size-1 is picked and that timer is reset in
            // dbm1; with no timers the process returns straight to DBMTest1.
            b.AppendLine("ResetProcess1(size) = ifa(size > 0) { ");
            b.AppendLine("					 	[]t:{0..size-1}@ResetTimer{dbm1.ResetTimer(timers1.Get(t))} -> DBMTest1()");
            b.AppendLine("					  } else {");
            b.AppendLine("					 	 DBMTest1()");
            b.AppendLine("					  };");
            b.AppendLine("			");
            // The \t escapes emit tab characters, like the literal tabs elsewhere, and change only
            // the layout of the script.
            b.AppendLine("KeepTProcess1(size, powset) =  ifa(size > 0) ");
            b.AppendLine("\t\t\t\t\t \t\t   {");
            b.AppendLine("\t\t\t\t\t\t \t\t\tifa(powset ==1)");
            b.AppendLine("\t\t\t\t\t\t \t\t\t{");
            b.AppendLine("\t\t\t\t\t\t \t\t\t\tKeepTimers.1{dbm1 = dbm1.KeepTimers(timers1.GetSubsetByIndex(1)); timerCount1 = timers1.Count(); containsClock1=timers1.Contains(1); } -> Skip");
            b.AppendLine("\t\t\t\t\t\t \t\t\t}");
            b.AppendLine("\t\t\t\t\t\t \t        else");
            b.AppendLine("\t\t\t\t\t\t \t\t\t{");
            // After KeepTimers replaces dbm1, timerCount1 is recounted from timers1, and
            // containsClock1 records whether timer id 1 is still in the set, which goal2 reads.
            b.AppendLine("\t\t\t\t\t \t\t\t\t\t[] t:{1..powset-1}@KeepTimers.t{dbm1 = dbm1.KeepTimers(timers1.GetSubsetByIndex(t)); timerCount1 = timers1.Count(); containsClock1=timers1.Contains(1);} -> Skip");
            b.AppendLine("\t\t\t\t\t\t \t\t\t}");
            b.AppendLine("\t\t\t\t\t \t\t   };\t\t\t\t\t");
            b.AppendLine("");
            b.AppendLine("AddCProcess1(size) = ifa(size > 0) {");
            // Offers every combination of timer index, operator code 0 to 2 and value 0 to
            // Ceiling; with 2 timers and Ceiling 2 that gives 2*3*3 = 18 AddConstraint branches.
            b.AppendLine("						([] t:{0..size-1}@ ([]op:{0..2}@ ([]value:{0..Ceiling}@ AddConstraint.t.op.value{dbm1.AddConstraint(timers1.Get(t), op, value);} -> Skip )))");
            b.AppendLine("					 };	 ");
            b.AppendLine("\t\t\t\t\t");
            b.AppendLine("\t\t\t\t\t");
            // These assertions cover the first copy alone: deadlock freedom, reaching timerID1 ==
            // 0, isBounded holding in every state, and goal2 holding infinitely often.
            b.AppendLine("#assert DBMTest1 deadlockfree;");
            b.AppendLine("");
            b.AppendLine("#define goal timerID1 == 0;");
            b.AppendLine("#assert DBMTest1 reaches goal;");
            b.AppendLine("");
            b.AppendLine("#define goal1 isBounded == true;");
            b.AppendLine("#assert DBMTest1 |= []goal1;");
            b.AppendLine("");
            b.AppendLine("#define goal2 stopped==true || containsClock1 == false;");
            b.AppendLine("#assert DBMTest1 |= []<>goal2;	");
            b.AppendLine("	");
            b.AppendLine("//==============================================================================");
            // The second copy repeats the first with every variable suffixed 2, so dbm2 and
            // timers2 never touch first-copy state; the two copies stay alike only if any edit to
            // one process text is made to the other as well.
            b.AppendLine("var<DBM> dbm2 = new DBM(Ceiling);");
            b.AppendLine("var<Set> timers2 = new Set();");
            b.AppendLine("var timerCount2 = 0;");
            b.AppendLine("var timerID2 = 1;");
            b.AppendLine("var result2 = false;");
            b.AppendLine("var isBounded2 = true;");
            b.AppendLine("var containsClock2 = false;");
            b.AppendLine("var stopped2 = false;");
            b.AppendLine("");
            b.AppendLine("DBMTest2() = ifa(timerCount2 < N)");
            b.AppendLine("			{");
            b.AppendLine("				newTimerID{timerID2 = dbm2.GetNewTimerID();stopped2=false} -> AddTimer.timerID2{dbm2.AddTimer(timerID2); timers2.Add(timerID2); timerCount2 = timers2.Count();} -> ");
            b.AppendLine("				(Delay{dbm2.Delay()} -> 			");
            b.AppendLine("				(OneCycle2; ");
            b.AppendLine("					 check{result2 = dbm2.IsConstraintNotSatisfied(); isBounded2=dbm2.IsTimersBounded(Bound);} ->");
            b.AppendLine("					 ifa (!result2)");
            b.AppendLine("					 {");
            b.AppendLine("\t\t\t\t\t \tConstraintSatisfied -> (KeepTProcess2(timerCount2, call(pow, 2, timerCount2)); (DBMTest2() [] ResetProcess2(timerCount2)))");
            b.AppendLine("					 }");
            b.AppendLine("					 else ");
            b.AppendLine("					 {");
            b.AppendLine("\t\t\t\t\t \tConstraintNotSatisfied{dbm2 = new DBM(Ceiling); timers2 = new Set(); timerCount2 =0; timerID2 = 1;} -> DBMTest2()");
            b.AppendLine("					 }");
            b.AppendLine("					)");
            b.AppendLine("				)");
            b.AppendLine("			}");
            b.AppendLine("			else");
            b.AppendLine("			{");
            b.AppendLine("				stop{stopped2 =true;} -> DBMTest2()");
            b.AppendLine("			}");
            b.AppendLine("			;");
            b.AppendLine("");
            // OneCycle2 is declared without parentheses, unlike OneCycle1; its body is the same
            // choice between adding constraints, cloning and Skip.
            b.AppendLine("OneCycle2 = (AddCProcess2(timerCount2); OneCycle2)");
            b.AppendLine("		[] (Clone{dbm2.Clone()} -> OneCycle2)");
            b.AppendLine("		[] Skip;");
            b.AppendLine("			");
            b.AppendLine("ResetProcess2(size) = ifa(size > 0) { ");
            b.AppendLine("					 	[]t:{0..size-1}@ResetTimer{dbm2.ResetTimer(timers2.Get(t))} -> DBMTest2()");
            b.AppendLine("					 } else {");
            b.AppendLine("					 	DBMTest2()");
            b.AppendLine("					 };");
            b.AppendLine("			");
            b.AppendLine("KeepTProcess2(size, powset) = ifa(size > 0) ");
            b.AppendLine("					 		  {");
            b.AppendLine("\t\t\t\t\t\t \t\t\tifa(powset ==1)");
            b.AppendLine("\t\t\t\t\t\t \t\t\t{");
            b.AppendLine("\t\t\t\t\t\t \t\t\t\tKeepTimers.1{dbm2 = dbm2.KeepTimers(timers2.GetSubsetByIndex(1)); timerCount2 = timers2.Count(); containsClock2=timers2.Contains(1); } -> Skip");
            b.AppendLine("\t\t\t\t\t\t \t\t\t}");
            b.AppendLine("\t\t\t\t\t\t \t        else");
            b.AppendLine("\t\t\t\t\t\t \t\t\t{");
            b.AppendLine("\t\t\t\t\t \t\t\t\t\t[] t:{1..powset-1}@KeepTimers.t{dbm2 = dbm2.KeepTimers(timers2.GetSubsetByIndex(t)); timerCount2 = timers2.Count(); containsClock2=timers2.Contains(1);} -> Skip");
            b.AppendLine("\t\t\t\t\t\t \t\t\t}");
            b.AppendLine("\t\t\t\t\t \t\t  };\t\t\t\t\t");
            b.AppendLine("");
            b.AppendLine("AddCProcess2(size) = ifa(size > 0) {");
            b.AppendLine("						([] t:{0..size-1}@ ([]op:{0..2}@ ([]value:{0..Ceiling}@ AddConstraint.t.op.value{dbm2.AddConstraint(timers2.Get(t), op, value);} -> Skip )))");
            b.AppendLine("					 };	 ");
            b.AppendLine("");
            b.AppendLine("//==============================================================================");
            // The two copies run interleaved, and neither copy's process text refers to the
            // other's variables.
            b.AppendLine("aDBMTest = DBMTest1 ||| DBMTest2;");
            b.AppendLine("");
            b.AppendLine("#assert aDBMTest deadlockfree;");
            b.AppendLine("");
            // goal3 reads only timerID1, while goal4 and goal5 join the flags of both copies with
            // &&.
            b.AppendLine("#define goal3 timerID1 == 0;");
            b.AppendLine("#assert aDBMTest reaches goal3;");
            b.AppendLine("");
            b.AppendLine("#define goal4 isBounded == true && isBounded2 == true;");
            b.AppendLine("#assert aDBMTest |= []goal4;");
            b.AppendLine("");
            b.AppendLine("#define goal5 (stopped==true || containsClock1 == false) && (stopped2 ==true || containsClock2 == false);");
            b.AppendLine("#assert aDBMTest |= []<>goal5;");

            // Each call builds and returns a new string; nothing is cached between calls.
            return b.ToString();
        }



        /// <summary>
        /// Returns a fixed two-parameter script in which P runs a, Wait[u5], b and Stop inside
        /// interrupt[u3], and the handler does c and restarts P. The first two synthesize lines
        /// swap the values 3 and 5 between u3 and u5, and the last asks for reachesall.
        /// </summary>
        public static String LoadExRTSS()
        {
            StringBuilder b = new StringBuilder();
            b.AppendLine("parameter u3;");
            b.AppendLine("parameter u5;");
            b.AppendLine("");
            b.AppendLine("P = (a -> Wait[u5]; b -> Stop) interrupt[u3] c -> P;");
            b.AppendLine("");
            b.AppendLine("#synthesize P with u3 = 3, u5 = 5;");
            b.AppendLine("#synthesize P with u3 = 5, u5 = 3;");
            b.AppendLine("#synthesize P reachesall;");
            return b.ToString();
        }





        /// <summary>
        /// Returns a mutual-exclusion model in three forms over the same shared x and counter:
        /// untimed uP, timed P bounded by Delta and Epsilon, and PP using pDelta and pEpsilon. The
        /// arguments reach only the #define lines, and the final synthesize fixes pEpsilon to 3 and
        /// pDelta to 4 whatever Delta and Epsilon were passed.
        /// </summary>
        public static String LoadParFischer(int N, int Delta, int Epsilon)
        {
            StringBuilder b = new StringBuilder();
            b.AppendLine("parameter pDelta;");
            b.AppendLine("parameter pEpsilon;");
            b.AppendLine("");
            b.AppendLine("#define N " + N + ";");
            b.AppendLine("#define Delta " + Delta + ";");
            b.AppendLine("#define Epsilon " + Epsilon + ";");
            // Idle is -1, so it never equals a process id, which ranges over 0 to N-1; with N = 2
            // the ids are 0 and 1.
            b.AppendLine("#define Idle -1;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("var x = Idle;");
            b.AppendLine("var counter;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("//untimed version");
            // A process may start only when x is Idle. It writes its own id and enters cs only if
            // x still holds that id, otherwise it retries. counter rises on cs and falls on exit,
            // and exit sets x back to Idle.
            b.AppendLine("uP(i) = ifb(x == Idle) {");
            b.AppendLine("			update.i{x = i} -> ");
            b.AppendLine("		    if (x == i) {");
            b.AppendLine("				cs.i{counter++} -> exit.i{counter--; x=Idle} -> uP(i)");
            b.AppendLine("		    } else {");
            b.AppendLine("		        uP(i)");
            b.AppendLine("		    }");
            b.AppendLine("	   };");
            b.AppendLine("uFischersProtocol = ||| i:{0..N-1}@uP(i);");
            b.AppendLine("#synthesize uFischersProtocol reachesall;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("//timed version");
            b.AppendLine("P(i) = ifb(x == Idle) {");
            // The write and the Epsilon wait sit inside within[Delta]; this line is the only
            // difference from uP.
            b.AppendLine("	 	((update.i{x = i} -> Wait[Epsilon]) within[Delta]);");
            b.AppendLine("			if (x == i) {");
            b.AppendLine("				cs.i{counter++} -> exit.i{counter--; x=Idle} -> P(i)");
            b.AppendLine("		   } else {");
            b.AppendLine("		        P(i)");
            b.AppendLine("		   }");
            b.AppendLine("	   };");
            b.AppendLine("		    ");
            b.AppendLine("FischersProtocol = ||| i:{0..N-1}@P(i);	");
            b.AppendLine("#synthesize FischersProtocol reachesall;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("//parametric timed version");
            b.AppendLine("PP(i) = ifb(x == Idle) {");
            // This is the same as P but uses the parameters, so their values come from the
            // synthesize clause below rather than from the method arguments.
            b.AppendLine("	 	((update.i{x = i} -> Wait[pEpsilon]) within[pDelta]);");
            b.AppendLine("			if (x == i) {");
            b.AppendLine("				cs.i{counter++} -> exit.i{counter--; x=Idle} -> PP(i)");
            b.AppendLine("		   } else {");
            b.AppendLine("		        PP(i)");
            b.AppendLine("		   }");
            b.AppendLine("	   };");
            b.AppendLine("		    ");
            b.AppendLine("FischersProtocolParam = ||| i:{0..N-1}@PP(i);");
            b.AppendLine("");
            b.AppendLine("#synthesize FischersProtocolParam with");
            b.AppendLine("	pEpsilon = 3,");
            b.AppendLine("	pDelta = 4");
            // The lone semicolon closes the multi-line synthesize clause opened above.
            b.AppendLine(";");
            return b.ToString();
        }






        public static String LoadJobShop()
        {
            StringBuilder b = new StringBuilder();
            b.AppendLine("parameter d11;");
            b.AppendLine("parameter d12;");
            b.AppendLine("parameter d13;");
            b.AppendLine("parameter d14;");
            b.AppendLine("parameter d21;");
            b.AppendLine("parameter d22;");
            b.AppendLine("parameter d23;");
            b.AppendLine("parameter d24;");
            b.AppendLine("");
            b.AppendLine("");
            // These defines are emitted inside a script comment, so they do not clash with the
            // parameter declarations above.
            b.AppendLine("/*");
            b.AppendLine("#define d11 3;");
            b.AppendLine("#define d12 6;");
            b.AppendLine("#define d13 1;");
            b.AppendLine("#define d14 7;");
            b.AppendLine("#define d21 10;");
            b.AppendLine("#define d22 8;");
            b.AppendLine("#define d23 5;");
            b.AppendLine("#define d24 4;");
            b.AppendLine("*/");
            b.AppendLine("");
            b.AppendLine("var m1 = 0;");
            b.AppendLine("var m2 = 0;");
            b.AppendLine("var m3 = 0;");
            b.AppendLine("var m4 = 0;");
            b.AppendLine("");
            // The constraint line restricts which parameter values are admitted; since m1 starts
            // at 0, the first clause compares d11 against 0 in the initial state.
            b.AppendLine("constraint d11 > m1 && d14 > d12;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("/*************************************************************");
            b.AppendLine(" JOB 1");
            b.AppendLine("*************************************************************/");
            b.AppendLine("");
            // Job1 takes m3 for d13, m1 for d11, m2 for d12 and m4 for d14, in that order; each
            // ifb guard needs the flag at 0 first, and fin1 clears the last one before Skip.
            b.AppendLine("Job1 = ifb (m3 == 0) {");
            b.AppendLine("	/* I1 */");
            b.AppendLine("	b1{m3 = 1} -> (");
            b.AppendLine("	/* J1 */");
            b.AppendLine("	Wait[d13]; b1{m3 = 0} ->(");
            b.AppendLine("	/* K1 */");
            b.AppendLine("	ifb(m1 == 0){");
            b.AppendLine("		b1{m1 = 1} -> (");
            b.AppendLine("		/* L1 */");
            b.AppendLine("		Wait[d11]; b1{m1 = 0}->(");
            b.AppendLine("		/* M1 */");
            b.AppendLine("		ifb(m2 == 0){");
            b.AppendLine("			b1{m2 = 1} -> (");
            b.AppendLine("			/* N1 */");
            b.AppendLine("			Wait[d12]; b1{m2 = 0} -> (");
            b.AppendLine("			/* P1 */");
            b.AppendLine("			ifb(m4 == 0){");
            b.AppendLine("			b1{m4 = 1} ->(");
            b.AppendLine("			/* Q1 */");
            b.AppendLine("			Wait[d14]; fin1{m4 = 0} -> Skip");
            b.AppendLine("			)");
            b.AppendLine("			}");
            b.AppendLine("			)");
            b.AppendLine("			)");
            b.AppendLine("		}");
            b.AppendLine("		)");
            b.AppendLine("		)");
            b.AppendLine("	}");
            b.AppendLine("	))");
            b.AppendLine("};");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("/*************************************************************");
            b.AppendLine(" JOB 2");
            b.AppendLine("*************************************************************/");
            b.AppendLine("");
            // Job2 takes m2 for d22, m3 for d23, m1 for d21 and m4 for d24, an order different
            // from Job1's, so the jobs compete for flags at different stages.
            b.AppendLine("Job2 = ifb (m2 == 0) {");
            b.AppendLine("	/* I2 */");
            b.AppendLine("	b2{m2 = 1} -> (");
            b.AppendLine("	/* J2 */");
            b.AppendLine("	Wait[d22]; b2{m2 = 0} ->(");
            b.AppendLine("	/* K2 */");
            b.AppendLine("	ifb(m3 == 0){");
            b.AppendLine("		b2{m3 = 1} -> (");
            b.AppendLine("		/* L2 */");
            b.AppendLine("		Wait[d23]; b2{m3 = 0}->(");
            b.AppendLine("		/* M2 */");
            b.AppendLine("		ifb(m1 == 0){");
            b.AppendLine("			b2{m1 = 1} -> (");
            b.AppendLine("			/* N2 */");
            b.AppendLine("			Wait[d21]; b2{m1 = 0} -> (");
            b.AppendLine("			/* P2 */");
            b.AppendLine("			ifb(m4 == 0){");
            b.AppendLine("			b2{m4 = 1} ->(");
            b.AppendLine("			/* Q2 */");
            b.AppendLine("			Wait[d24]; fin2{m4 = 0} -> Skip");
            b.AppendLine("			)");
            b.AppendLine("			}");
            b.AppendLine("			)");
            b.AppendLine("			)");
            b.AppendLine("		}");
            b.AppendLine("		)");
            b.AppendLine("		)");
            b.AppendLine("	}");
            b.AppendLine("	))");
            b.AppendLine("};");
            b.AppendLine("");
            b.AppendLine("");
            // Job1 || Job2 runs both jobs in parallel over the shared flag variables.
            b.AppendLine("Jobshop = Job1 || Job2;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("#synthesize Jobshop with");
            b.AppendLine("	d11 = 3,");
            b.AppendLine("	d12 = 6,");
            b.AppendLine("	d13 = 1,");
            b.AppendLine("	d14 = 7,");
            b.AppendLine("	d21 = 10,");
            b.AppendLine("	d22 = 8,");
            b.AppendLine("	d23 = 5,");
            b.AppendLine("	d24 = 4");
            b.AppendLine(";");
            b.AppendLine("");
            // After the fixed-value clause, reachesall is requested over the same Jobshop process.
            b.AppendLine("#synthesize Jobshop reachesall;");



            return b.ToString();
        }







        /// <summary>
        /// Returns a three-component gate model with six parameters, used in pairs as a Wait bound
        /// inside a within bound: a and b for Train, c and d for Gate, e and f for Controller.
        /// Parallel composition synchronises the shared events approach, lower, raise and exit
        /// between the components.
        /// </summary>
        public static String LoadTrainAHV93()
        {
            StringBuilder b = new StringBuilder();
            // The leading block comment is plain script text and has no effect on the model.
            b.AppendLine("/*************************************************************");
            b.AppendLine("--   Railroad Gate Controller");
            b.AppendLine("--");
            b.AppendLine("--   Model described in");
            b.AppendLine("--   \"Parametric Real-Time Reasoning\" (fig. 2)");
            b.AppendLine("--   Alur, Henzinger, Vardi (STOC 1993)");
            b.AppendLine("--");
            b.AppendLine("--   Jane Doe");
            b.AppendLine("--   Example Research Laboratory");
            b.AppendLine("--");
            b.AppendLine("--                                Created : 2011/11/25");
            b.AppendLine("--                          Last modified : 2012/01/07 ");
            b.AppendLine("*************************************************************/");
            b.AppendLine("");
            b.AppendLine("parameter a;");
            b.AppendLine("parameter b;");
            b.AppendLine("parameter c;");
            b.AppendLine("parameter d;");
            b.AppendLine("parameter e;");
            b.AppendLine("parameter f;");
            b.AppendLine("");
            b.AppendLine("// UNUSED SO FAR");
            b.AppendLine("constraint a <= b;");
            b.AppendLine("");
            // With a = 4 and b = 6, in occurs after at least 4 units, and the whole in, out, exit
            // sequence must finish within 6.
            b.AppendLine("Train = approach -> ((Wait[a]; in -> out -> exit -> Skip) within[b]); Train;");
            b.AppendLine("");
            b.AppendLine("Gate = lower -> ((Wait[c]; down -> Skip) within[d]); raise -> ((Wait[c]; up -> Skip) within[d]); Gate;");
            b.AppendLine("");
            b.AppendLine("Controller = approach -> ((Wait[e]; lower -> Skip) within[f]); exit -> ((Wait[e]; raise -> Skip) within[f]); Controller;");
            b.AppendLine("");
            b.AppendLine("System = Train || Gate || Controller;");
            b.AppendLine("");
            b.AppendLine("#synthesize System with");
            b.AppendLine("	a = 4,");
            b.AppendLine("	b = 6,");
            b.AppendLine("	c = 1,");
            b.AppendLine("	d = 2,");
            b.AppendLine("	e = 2,");
            b.AppendLine("	f = 3");
            b.AppendLine(";");
            b.AppendLine("");
            b.AppendLine("#synthesize System reachesall;");
            return b.ToString();
        }



        /// <summary>
        /// Returns the same crossing in three forms: untimed System, TSystem with literal delays of
        /// 300, 20, 1 and 100, and PTSystem where those delays become parameters named after them.
        /// The synthesize clause gives each parameter the value in its name, so under it PTSystem
        /// has the same delays as TSystem.
        /// </summary>
        public static String LoadParTrainRTS()
        {
            StringBuilder b = new StringBuilder();
            b.AppendLine("parameter Wait300;");
            b.AppendLine("parameter Wait100;");
            b.AppendLine("parameter Wait20;");
            b.AppendLine("parameter Wait1;");
            b.AppendLine("");
            b.AppendLine("Train = trainnear -> nearind -> entercrossing -> leavecrossing -> outind -> Train;");
            b.AppendLine("Controller = (nearind -> downcommand -> confirm -> entercrossing -> Controller) [] (outind -> upcommand -> confirm -> Controller);");
            b.AppendLine("Gate =  (downcommand -> down -> confirm -> Gate) [] (upcommand -> up -> confirm -> Gate);");
            // Controller and Gate synchronise on downcommand, upcommand and confirm, and the
            // result joins Train on nearind, entercrossing and outind.
            b.AppendLine("Crossing = Controller || Gate;");
            b.AppendLine("System = Train || Crossing;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("TTrain = trainnear -> nearind ->Wait[300]; entercrossing -> Wait[20]; leavecrossing -> outind -> TTrain;");
            b.AppendLine("TController = (nearind -> Wait[1]; downcommand -> confirm -> entercrossing -> TController) [] (outind ->Wait[1]; upcommand -> confirm -> TController);");
            b.AppendLine("TGate =  (downcommand -> Wait[100]; down -> confirm -> TGate) [] (upcommand -> Wait[100]; up -> confirm -> TGate);");
            b.AppendLine("TCrossing = TController || TGate;");
            b.AppendLine("TSystem = TTrain || TCrossing;");
            b.AppendLine("");
            b.AppendLine("");
            b.AppendLine("PTTrain = trainnear -> nearind ->Wait[Wait300]; entercrossing -> Wait[Wait20]; leavecrossing -> outind -> PTTrain;");
            b.AppendLine("PTController = (nearind -> Wait[Wait1]; downcommand -> confirm -> entercrossing -> PTController) [] (outind ->Wait[Wait1]; upcommand -> confirm -> PTController);");
            b.AppendLine("PTGate =  (downcommand -> Wait[Wait100]; down -> confirm -> PTGate) [] (upcommand -> Wait[Wait100]; up -> confirm -> PTGate);");
            b.AppendLine("PTCrossing = PTController || PTGate;");
            b.AppendLine("PTSystem = PTTrain || PTCrossing;");
            b.AppendLine("");
            b.AppendLine("/*#assert System deadlockfree;");
            b.AppendLine("#assert TSystem deadlockfree;");
            b.AppendLine("#assert TSystem refines System;");
            b.AppendLine("#assert System refines TSystem;");
            b.AppendLine("#assert TSystem refines<F> System;");
            b.AppendLine("#assert TSystem refines<FD> System;");
            b.AppendLine("#assert System refines<F> TSystem;");
            b.AppendLine("#assert System refines<FD> TSystem;*/");
            b.AppendLine("");
            b.AppendLine("#synthesize PTSystem with");
            b.AppendLine("	Wait300 = 300,");
            b.AppendLine("	Wait100 = 100,");
            b.AppendLine("	Wait20 = 20,");
            b.AppendLine("	Wait1 = 1");
            b.AppendLine(";");
            b.AppendLine("");
            b.AppendLine("#synthesize TSystem reachesall;");
         
            return b.ToString();
        }
    }
}
