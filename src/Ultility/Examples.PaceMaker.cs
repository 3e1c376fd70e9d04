/*
 * Builds, as one string, a timed process model of a pacemaker for a model checker. The model holds
 * shared parameters and variables, a nondeterministic heart, atrial and ventricular sensors, and
 * an activity-driven rate controller, followed by one section per pacing mode. Each mode runs
 * Heart in parallel with the sensors it uses and its own pacing process, then hides the internal
 * events. It also defines SPEC_ processes describing the expected pattern of paceA and paceV, and
 * most modes end with a deadlock-freedom assertion. Sensors and pacing processes coordinate
 * through the shared flags SA and SV. The rate-adaptive modes share interval, which RateController
 * moves toward newInterval before every pacing cycle.
 */
using System.Text;

namespace PAT.PAR.Ultility
{
    public partial class Examples
    {
        /// <summary>
        /// Takes no input and builds a new StringBuilder on each call, so every call returns the
        /// same text and shares no state with other calls. Sections reference names defined earlier
        /// in the text (Heart, the sensors, ActSensorAndRateControll), so reordering whole blocks
        /// changes which definitions a reader meets first but not what is appended.
        /// </summary>
        public static string LoadTimedPaceMaker()
        {
            StringBuilder paceMaker = new StringBuilder();
            // Timing constants for the pacing processes. Many timeouts below are differences of
            // these constants, so changing one shifts every cycle built from it. With LRI 1000 and
            // URI 500, LRI - URI is 500 and LRI - AVDelay - URI is 350; both must stay positive
            // for the timeouts to make sense.
            paceMaker.AppendLine("/* Programmable parameters */");
            paceMaker.AppendLine("#define LRI 1000; //Lower Rate Interval");
            paceMaker.AppendLine("#define URI 500;//Upper Rate Interval");
            paceMaker.AppendLine("#define MSI 500;");
            paceMaker.AppendLine("#define AVDelay 150; //Atria-ventricle delay");
            paceMaker.AppendLine("#define ARP 400;");
            paceMaker.AppendLine("#define VRP 350;");
            paceMaker.AppendLine("#define PVARP 250;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* System Variables */");
            // SA and SV are the only channel from pacing processes to sensors. A pacing process
            // writes 0 right after a pace to stop pulses becoming senses, and writes 1 again
            // through enableSA or enableSV. Starting at 1 means both sensors are live until the
            // first pace.
            paceMaker.AppendLine("var SA = 1;//Allow Sensing Atria");
            paceMaker.AppendLine("var SV = 1;//Allow Sensing Ventricle");
            paceMaker.AppendLine("");
            // interval is the current pacing period for the O and R modes. Only RateController
            // writes it, so in modes without rate control it stays 500 for the whole run.
            // Hinterval is the heart's own period used by Heart.
            paceMaker.AppendLine("var interval = 500;");
            paceMaker.AppendLine("var Hinterval = 1000;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* Heart Behaviors */");
            // Extra delay added to one phase of Heart's slow-beat branches, lengthening that beat
            // past Hinterval.
            paceMaker.AppendLine("#define HAOFFSET 50;");
            paceMaker.AppendLine("#define HVOFFSET 50;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* Model a human heart */");
            // Each cycle, Heart picks one of six branches by internal choice (<>), so the checker
            // explores every heart behaviour against the pacemaker. In the normal branch, pulseA
            // is followed by Wait[AVDelay] = 150 and pulseV by Wait[Hinterval - AVDelay] = 850, a
            // 1000 cycle. The missing branches replace a pulse with pulseAmissing or
            // pulseVmissing, which no sensor listens to, so no sense follows.
            paceMaker.AppendLine("Heart() =");
            paceMaker.AppendLine("       //normal case");
            paceMaker.AppendLine("       (pulseA ->> Wait[AVDelay]);(pulseV ->> Wait[Hinterval-AVDelay]);Heart()");
            paceMaker.AppendLine("       <> //pulseAmissing");
            paceMaker.AppendLine("       (pulseAmissing ->> Wait[AVDelay]);(pulseV ->> Wait[Hinterval-AVDelay]);Heart()");
            paceMaker.AppendLine("       <> //pulseVmissing");
            paceMaker.AppendLine("       (pulseA ->> Wait[AVDelay]);(pulseVmissing ->> Wait[Hinterval-AVDelay]);Heart()");
            paceMaker.AppendLine("       <> //dead heart");
            paceMaker.AppendLine("       (pulseAmissing ->> Wait[AVDelay]);(pulseVmissing ->> Wait[Hinterval-AVDelay]);Heart()");
            paceMaker.AppendLine("       <> //slow pulseA");
            // Slow pulseA adds HVOFFSET to the first wait: 150 + 50 = 200, then 850, giving a 1050
            // cycle. Slow pulseV adds HAOFFSET to the second wait: 150, then 850 + 50 = 900, also
            // 1050.
            paceMaker.AppendLine("       (pulseA ->> Wait[AVDelay + HVOFFSET]);(pulseV ->> Wait[Hinterval-AVDelay]);Heart()");
            paceMaker.AppendLine("       <> //slow pulseV");
            paceMaker.AppendLine("       (pulseA ->> Wait[AVDelay]);(pulseV ->> Wait[Hinterval-AVDelay+ HAOFFSET]);Heart();");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* Sensor in Atria */");
            // With SA 1, a pulseA is followed by senseA inside atomic, so the sense comes straight
            // after the pulse. With SA 0, the second branch takes pulseA and emits no senseA. This
            // is how a pacing process blanks the atrium after a pace. The sensor recurses on
            // itself, so it runs for as long as Heart does.
            paceMaker.AppendLine("AtriaSensor = if(SA == 1) {atomic{pulseA -> senseA -> Skip}; AtriaSensor} else {AtriaSensor}");
            paceMaker.AppendLine("             []");
            paceMaker.AppendLine("             if(SA == 0) {pulseA -> AtriaSensor} else {AtriaSensor};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* Sensor in Ventricle */");
            // Same pattern as AtriaSensor, driven by SV and turning pulseV into senseV.
            paceMaker.AppendLine("VentricleSensor =");
            paceMaker.AppendLine("                       if(SV == 1) {atomic{pulseV -> senseV -> Skip}; VentricleSensor} else {VentricleSensor}");
            paceMaker.AppendLine("            []");
            paceMaker.AppendLine("            if(SV == 0) {pulseV -> VentricleSensor}  else {VentricleSensor};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* Rate Controller */");
            paceMaker.AppendLine(" /* Define values of activity data, i.e., the human's active level.");
            paceMaker.AppendLine(" * When activity data is low, heart beat is slow, and vice versa.");
            paceMaker.AppendLine(" */");
            // Activity levels run from 0 to 6. VHIGH is both the top level and the divisor in the
            // newInterval formula, so it must stay the largest value and non-zero.
            paceMaker.AppendLine(" #define VLOW 0;");
            paceMaker.AppendLine(" #define LOW 1;");
            paceMaker.AppendLine(" #define MEDLOW 2;");
            paceMaker.AppendLine(" #define MED 3;");
            paceMaker.AppendLine(" #define MEDHIGH 4;");
            paceMaker.AppendLine(" #define HIGH 5;");
            paceMaker.AppendLine(" #define VHIGH 6;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine(" #define RateSmoothing 20;");
            // ReactionTime divides the shortening step and RecoveryTime the lengthening step
            // below. The larger value therefore makes the rate fall more slowly than it rises.
            paceMaker.AppendLine(" #define ReactionTime 30000;");
            paceMaker.AppendLine(" #define RecoveryTime 300000;");
            paceMaker.AppendLine("");
            // The initial values describe a steady state. actData equals sensedAct, and the
            // formula at VHIGH gives URI = 500, which matches both newInterval and interval.
            // RateController therefore changes nothing until a different activity level is sensed.
            paceMaker.AppendLine("var actData = VHIGH;");
            paceMaker.AppendLine("var sensedAct = VHIGH;");
            paceMaker.AppendLine("var newInterval = 500;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* Activity Sensor and Ratecontroller */");
            // Chooses one of eight activity readings by internal choice, stores it in sensedAct,
            // and then runs RateController once. senseNone copies actData, so the target stays the
            // same and interval only keeps converging toward the existing newInterval. The
            // rate-adaptive modes call this before each pacing cycle and hide all these events.
            paceMaker.AppendLine("ActSensorAndRateControll =");
            paceMaker.AppendLine("                senseNone{sensedAct = actData} ->> RateController");
            paceMaker.AppendLine("               <>senseVLow{sensedAct = VLOW} ->> RateController");
            paceMaker.AppendLine("               <>senseLOW{sensedAct = LOW} ->> RateController");
            paceMaker.AppendLine("               <>senseMEDLOW{sensedAct = MEDLOW} ->> RateController");
            paceMaker.AppendLine("               <>senseMED{sensedAct = MED} ->> RateController");
            paceMaker.AppendLine("               <>senseMEDHIGH{sensedAct = MEDHIGH} ->> RateController");
            paceMaker.AppendLine("               <>senseHIGH{sensedAct = HIGH} ->> RateController");
            paceMaker.AppendLine("               <>senseVHIGH{sensedAct = VHIGH} ->> RateController;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            // The whole update runs as the single event rateControlling, after which the process
            // ends with Skip so the caller's sequence continues into its pacing step. newInterval
            // is recomputed only when the sensed level differs from actData. Interval then moves
            // one step toward newInterval and is clamped so it never overshoots. Because interval
            // starts at 500 and newInterval always lies in 500..1000, interval stays within
            // 500..1000.
            paceMaker.AppendLine("RateController = rateControlling{");
            paceMaker.AppendLine("                                       if(sensedAct != actData)");
            paceMaker.AppendLine("                                       {");
            paceMaker.AppendLine("                                               actData = sensedAct;");
            // Integer arithmetic, evaluated left to right. At VHIGH, 500 + 500*0/6 = 500. At MED
            // (3), 500 + 1500/6 = 750. At LOW (1), 500 + 2500/6 = 500 + 416 = 916. At VLOW, 500 +
            // 3000/6 = 1000. Lower activity therefore gives a longer interval.
            paceMaker.AppendLine("                                               newInterval = URI + (LRI - URI)*(VHIGH-sensedAct)/VHIGH;");
            paceMaker.AppendLine("                                       }");
            paceMaker.AppendLine("                                       if(interval < newInterval){");
            // Lengthening uses RecoveryTime, ten times ReactionTime, so the rate falls back more
            // slowly than it rises. The step is rounded up, so it is at least 1 even below an
            // interval of 600, where interval * 500 / 300000 alone would be 0.
            paceMaker.AppendLine("                                               interval = interval + (interval *  (LRI - MSI) + RecoveryTime - 1)/RecoveryTime;");
            // Clamp example: if interval is 999 and newInterval is 1000, the step of 2 would give
            // 1001, which is cut back to 1000.
            paceMaker.AppendLine("                                               if (interval > newInterval) interval = newInterval;");
            paceMaker.AppendLine("                                       }");
            paceMaker.AppendLine("                                       else if(interval > newInterval){");
            // The step is interval * 500 / 30000, truncated. At interval 1000 it is 16, giving
            // 984. At 500 it is 8. It reaches zero only for intervals below 60, which the
            // 500..1000 range never allows. The clamp on the next line keeps interval from
            // dropping below newInterval.
            paceMaker.AppendLine("                                               interval = interval - interval *  (LRI - MSI)/ReactionTime;");
            paceMaker.AppendLine("                                               if (interval < newInterval) interval = newInterval;");
            paceMaker.AppendLine("                                       }");
            paceMaker.AppendLine("                               } ->> Skip;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* AAT mode */");
            // Heart, AtriaSensor and the pacing process run in parallel. All heart pulses, senses
            // and enableSA are hidden, which leaves paceA as the visible event compared with
            // SPEC_AAT.
            paceMaker.AppendLine("Sys_AAT = (Heart || AtriaSensor || AATpace)\\{senseA, pulseA, pulseV, pulseAmissing,pulseVmissing,enableSA};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("// Whenever an atrial event(either sensed or paced) happens, atrial senses in the following ARP's time is ignored.");
            // The first cycle waits up to LRI for a sensed atrial beat. Either a sense, which is
            // answered at once by paceA, or the timeout, which gives paceA and then Wait[URI],
            // clears SA before enableSA turns sensing back on. The process then switches to
            // AATpace1 for all later cycles.
            paceMaker.AppendLine("AATpace =  (atomic{senseA -> paceA{SA = 0} -> Skip} timeout[LRI] (paceA{SA = 0} ->> Wait[URI]); (enableSA{SA = 1} ->> AATpace1));");
            paceMaker.AppendLine("");
            // The window is LRI - URI = 500 because the paced branch has already waited URI.
            // Without a sense, paces are therefore URI + (LRI - URI) = 1000 apart, matching LRI.
            paceMaker.AppendLine("AATpace1 = (atomic{senseA -> paceA{SA = 0} -> Skip} timeout[LRI-URI] (paceA{SA = 0} ->>  Wait[URI]); (enableSA{SA = 1} ->> AATpace1));");
            paceMaker.AppendLine("SPEC_AAT = paceA -> Loop_AAT;");
            // Expected pattern: after the first paceA, each further paceA falls within the
            // URI..LRI bounds of 500 and 1000.
            paceMaker.AppendLine("Loop_AAT = (paceA -> Loop_AAT) within[URI, LRI];");
            paceMaker.AppendLine("");
            // Only deadlock freedom of the composed system is asserted here. Checking the system
            // against SPEC_AAT would need its own assertion.
            paceMaker.AppendLine("#assert Sys_AAT deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* VVT mode */");
            // Ventricular twin of AAT: VentricleSensor and SV replace AtriaSensor and SA, paceV
            // replaces paceA, and the timings are the same, 1000 then 500.
            paceMaker.AppendLine("Sys_VVT = (Heart || VentricleSensor || VVTpace)\\{senseV, pulseA, pulseV, pulseAmissing,pulseVmissing,enableSV};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("// Whenever an atrial event(either sensed or paced) happens, atrial senses in the following ARP's time is ignored.");
            paceMaker.AppendLine("VVTpace =  (atomic{senseV -> paceV{SV = 0} -> Skip} timeout[LRI] (paceV{SV = 0} ->> Wait[URI]); (enableSV{SV = 1} ->> VVTpace1));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("VVTpace1 = (atomic{senseV -> paceV{SV = 0} -> Skip} timeout[LRI-URI] (paceV{SV = 0} ->> Wait[URI]); (enableSV{SV = 1} ->> VVTpace1));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VVT = paceV -> Loop_VVT;");
            paceMaker.AppendLine("Loop_VVT = (paceV -> Loop_VVT) within[URI, LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VVT deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* AOO mode*/");
            paceMaker.AppendLine("Sys_AOO = (Heart || AOOpace)\\{senseA, pulseA, pulseV, pulseAmissing,pulseVmissing};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//Pace the atrium without sensing");
            // Paces the atrium at a fixed period with no sensor in the composition. interval is
            // never updated in this mode, so paceA repeats every 500.
            paceMaker.AppendLine("AOOpace = (paceA ->> Wait[interval]);AOOpace;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_AOO = paceA -> Loop_AOO;");
            // SPEC_AOO expects each following paceA within interval of the previous one.
            paceMaker.AppendLine("Loop_AOO = (paceA -> Loop_AOO) within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_AOO deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* AOOR mode */");
            paceMaker.AppendLine("Sys_AOOR = (Heart || AOORpace)\\{senseA, pulseA, pulseV, pulseAmissing,pulseVmissing,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH,");
            paceMaker.AppendLine("                               senseHIGH, senseVHIGH, rateControlling};");
            paceMaker.AppendLine("");
            // Each cycle first runs activity sensing and rate control, then paces and waits the
            // freshly updated interval. This lets the period change from one beat to the next,
            // moving between 500 and 1000.
            paceMaker.AppendLine("AOORpace = ActSensorAndRateControll;AOORpace1;AOORpace;");
            paceMaker.AppendLine("AOORpace1 = (paceA ->> Wait[interval]);");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_AOOR = paceA -> LoopAOOR;");
            paceMaker.AppendLine("LoopAOOR = (paceA -> LoopAOOR)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_AOOR deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* AAI mode */");
            // Same timing structure as AAT: a first window of LRI, then LRI - URI after a paced
            // beat. A sensed atrial beat inside the window takes the atomic branch instead of the
            // timed pace.
            paceMaker.AppendLine("Sys_AAI = (Heart || AtriaSensor || AAIpace)\\{pulseA, pulseV, pulseAmissing,pulseVmissing,enableSA, disableSA, senseA};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//A sense in the atrium will inhibit a pending pace event");
            // The atomic group makes the sensed beat and the answering paceA{SA = 0} one
            // uninterrupted step, so no other pulse can slip in between them.
            paceMaker.AppendLine("AAIpace =  ((atomic{senseA -> paceA{SA = 0} -> Skip}) timeout[LRI] (paceA{SA = 0} ->> Wait[URI]); (enableSA{SA = 1} ->> AAIpace1));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("AAIpace1 = ((atomic{senseA -> paceA{SA = 0} -> Skip}) timeout[LRI - URI] (paceA{SA = 0} ->> Wait[URI]); (enableSA{SA = 1} ->> AAIpace1));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_AAI = paceA -> Loop_AAI;");
            paceMaker.AppendLine("Loop_AAI = (paceA -> Loop_AAI) within[URI, LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_AAI deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* AAIR mode */");
            paceMaker.AppendLine("Sys_AAIR = (Heart || AtriaSensor || AAIRpace)\\{senseA, pulseA, pulseV, pulseAmissing,pulseVmissing,enableSA,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH,");
            paceMaker.AppendLine("                               senseHIGH, senseVHIGH, rateControlling};");
            paceMaker.AppendLine("");
            // The first cycle uses AAIRpace1 with the full interval. AAIRpace2 then repeats
            // forever, calling the rate controller before every AAIRpace3 cycle.
            paceMaker.AppendLine("AAIRpace = ActSensorAndRateControll;AAIRpace1;AAIRpace2;");
            paceMaker.AppendLine("AAIRpace2 = ActSensorAndRateControll;AAIRpace3;AAIRpace2;");
            paceMaker.AppendLine("");
            // After a paced beat the atrium stays blanked for ARP = 400 before enableSA. At the
            // starting interval of 500, the first pace comes at most 500 after start.
            paceMaker.AppendLine("AAIRpace1 =  ((atomic{senseA -> paceA{SA = 0} -> Skip}) timeout[interval] (paceA{SA = 0} ->> Wait[ARP]); (enableSA{SA = 1} ->> Skip));");
            paceMaker.AppendLine("");
            // The window is interval - ARP because ARP has already elapsed, so a paced cycle lasts
            // ARP + (interval - ARP) = interval. At interval 500 the window is 100, and at 1000 it
            // is 600. Since interval never drops below 500, this stays positive.
            paceMaker.AppendLine("AAIRpace3 = ((atomic{senseA -> paceA{SA = 0} -> Skip}) timeout[interval - ARP] (paceA{SA = 0} ->> Wait[ARP]); (enableSA{SA = 1} ->> Skip));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_AAIR = paceA -> Loop_AAIR;");
            paceMaker.AppendLine("Loop_AAIR = (paceA -> Loop_AAIR) within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_AAIR deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* VOO mode */");
            // Ventricular twin of AOO. VentricleSensor is composed in, but with SV never cleared
            // it only turns each pulseV into a hidden senseV and has no effect on pacing.
            paceMaker.AppendLine("Sys_VOO = (Heart || VentricleSensor || VOOpace)\\{senseV, pulseA, pulseV, pulseAmissing,pulseVmissing,enableSA};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//Pace the ventricles without sensing");
            paceMaker.AppendLine("VOOpace = (paceV ->> Wait[interval]);VOOpace;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VOO = paceV -> Loop_VOO;");
            paceMaker.AppendLine("Loop_VOO = (paceV -> Loop_VOO) within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VOO deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* VOOR mode */");
            paceMaker.AppendLine("Sys_VOOR = (Heart || VOORpace)\\{senseA, pulseA, pulseV, pulseAmissing,pulseVmissing,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH,");
            paceMaker.AppendLine("                               senseHIGH, senseVHIGH, rateControlling};");
            paceMaker.AppendLine("");
            // Ventricular twin of AOOR: rate control runs, then paceV, then a wait of the updated
            // interval, and the cycle repeats.
            paceMaker.AppendLine("VOORpace = ActSensorAndRateControll;(paceV ->> Wait[interval]);VOORpace;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VOOR = paceV -> LoopVOOR;");
            paceMaker.AppendLine("LoopVOOR = (paceV -> LoopVOOR)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VOOR deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* VVI mode */");
            // Ventricular twin of AAI with the same timings, 1000 for the first window and 500
            // afterwards.
            paceMaker.AppendLine("Sys_VVI = (Heart || VentricleSensor || VVIpace)\\{pulseA, pulseV, pulseAmissing,pulseVmissing,enableSV, disableSV, senseV};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//A sense in the ventricle will inhibit a pending pace event");
            paceMaker.AppendLine("VVIpace =  ((atomic{senseV -> paceV{SV = 0} -> Skip}) timeout[LRI] (paceV{SV = 0} ->> Wait[URI]); (enableSV{SV = 1} ->> VVIpace1));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("VVIpace1 = ((atomic{senseV -> paceV{SV = 0} -> Skip}) timeout[LRI - URI] (paceV{SV = 0} ->> Wait[URI]); (enableSV{SV = 1} ->> VVIpace1));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VVI = paceV -> Loop_VVI;");
            paceMaker.AppendLine("Loop_VVI = (paceV -> Loop_VVI) within[URI, LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VVI deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* VVIR mode */");
            paceMaker.AppendLine("Sys_VVIR = (Heart || VentricleSensor || VVIRpace)\\{senseV, pulseA, pulseV, pulseAmissing,pulseVmissing,enableSV,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH,");
            paceMaker.AppendLine("                               senseHIGH, senseVHIGH, rateControlling};");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            // Ventricular twin of AAIR: one full-interval first cycle, then repeated rate control
            // and VVIRpace3 cycles.
            paceMaker.AppendLine("VVIRpace = ActSensorAndRateControll;VVIRpace1;VVIRpace2;");
            paceMaker.AppendLine("VVIRpace2 = ActSensorAndRateControll;VVIRpace3;VVIRpace2;");
            paceMaker.AppendLine("");
            // Blanking here uses VRP = 350. In VVIRpace3 the window is interval - VRP: 150 at
            // interval 500 and 650 at 1000, so each paced cycle still sums to interval.
            paceMaker.AppendLine("VVIRpace1 =  ((atomic{senseV -> paceV{SV = 0} -> Skip}) timeout[interval] (paceV{SV = 0} ->> Wait[VRP]); (enableSV{SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("VVIRpace3 = ((atomic{senseV -> paceV{SV = 0} -> Skip}) timeout[interval - VRP] (paceV{SV = 0} ->> Wait[VRP]); (enableSV{SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VVIR = paceV -> Loop_VVIR;");
            paceMaker.AppendLine("Loop_VVIR = (paceV -> Loop_VVIR) within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VVIR deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("/* VDD mode */");
            // Before the parallel system starts, setSASV sets SA to 0 and SV to 1, so only the
            // ventricle is sensed at first. setSASV is hidden, along with senseV and the enable
            // events. senseA stays visible because SPEC_VDD branches on it.
            paceMaker.AppendLine("Sys_VDD =  (setSASV{SA = 0; SV = 1;} ->> Skip);( Heart || VentricleSensor || AtriaSensor || VDDpace)");
            paceMaker.AppendLine("                       \\{pulseA, pulseV, pulseAmissing, pulseVmissing, senseV, enableSA, enableSV, setSASV };");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//sensing both chambers but only pace ventricle,");
            paceMaker.AppendLine("//and a sense in atrium shall cause a ventricular pace after an AV delay,");
            paceMaker.AppendLine("//unless a ventricular sense has been detected before that.");
            // The process paces or follows a sensed ventricle, blanks both chambers, and after URI
            // enables atrial sensing only. A sensed atrium or the timeout then runs setSASV,
            // switching to ventricle-only sensing before VDDpace1. A paced cycle takes URI 500 +
            // window 350 + AVDelay 150 = 1000, which equals LRI.
            paceMaker.AppendLine("VDDpace =  (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[LRI] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[URI];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> setSASV{SA = 0; SV = 1} -> Skip} timeout[LRI - AVDelay - URI](setSASV{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("                       VDDpace1;");
            paceMaker.AppendLine("");
            // From here on, the ventricle window is only AVDelay = 150, counted from the atrial
            // event that ended the previous step. This is the AV delay after an atrial sense
            // described above.
            paceMaker.AppendLine("VDDpace1 =      (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[AVDelay] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[URI];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> setSASV{SA = 0; SV = 1} -> Skip} timeout[LRI - AVDelay - URI](setSASV{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("                       VDDpace1;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VDD = paceV -> Loop_VDD;");
            // The spec chooses between two paths. After a visible senseA, the next paceV must come
            // within AVDelay. Otherwise it must fall within the URI..LRI bounds.
            paceMaker.AppendLine("Loop_VDD = senseA -> Loop_VDDA <> Loop_VDDV;");
            paceMaker.AppendLine("Loop_VDDA = (paceV -> Loop_VDD) within[AVDelay];");
            paceMaker.AppendLine("Loop_VDDV = (paceV -> Loop_VDD) within[URI, LRI];");
            paceMaker.AppendLine("");
            // Hiding senseA leaves paceV as the only visible event, which matches SPEC_VDDV, the
            // spec with only the URI..LRI path.
            paceMaker.AppendLine("Sys_VDDV = Sys_VDD\\{senseA};");
            paceMaker.AppendLine("SPEC_VDDV = paceV -> Loop_VDDV;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VDD deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* VDDR mode */");
            paceMaker.AppendLine("Sys_VDDR =  (setSASV{SA = 0; SV = 1;} ->> Skip);( Heart || VentricleSensor || AtriaSensor || VDDRpace)");
            paceMaker.AppendLine("                       \\{setSASV, pulseA, pulseV, pulseAmissing, pulseVmissing, senseV, enableSA, enableSV,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH, senseHIGH,");
            paceMaker.AppendLine("                               senseVHIGH, rateControlling };");
            paceMaker.AppendLine("");
            // Rate-adaptive VDD: the first cycle uses VDDRpace1, then VDDRpace2 loops with rate
            // control before each VDDRpace3.
            paceMaker.AppendLine("VDDRpace = ActSensorAndRateControll;VDDRpace1;VDDRpace2;");
            paceMaker.AppendLine("VDDRpace2 = ActSensorAndRateControll;VDDRpace3;VDDRpace2;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            // Here the timings come from interval and PVARP instead of LRI and URI. Blanking lasts
            // PVARP = 250, and the atrial window is interval - AVDelay - PVARP. That is 100 at
            // interval 500 and 600 at 1000, so PVARP + window + AVDelay equals interval.
            paceMaker.AppendLine("VDDRpace1 = (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[interval] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[PVARP];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> setSASV{SA = 0; SV = 1} -> Skip} timeout[interval - AVDelay - PVARP](setSASV{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            // Unlike VDDpace1, neither step names the next process. VDDRpace2 supplies the loop,
            // running rate control before each cycle.
            paceMaker.AppendLine("VDDRpace3 = (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[AVDelay] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[PVARP];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> setSASV{SA = 0; SV = 1} -> Skip} timeout[interval - AVDelay - PVARP](setSASV{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("SPEC_VDDR = paceV -> Loop_VDDR;");
            // Same two-path spec as VDD, with interval as the upper bound in place of URI..LRI.
            paceMaker.AppendLine("Loop_VDDR = senseA -> Loop_VDDRA <> Loop_VDDRV;");
            paceMaker.AppendLine("Loop_VDDRA = (paceV -> Loop_VDDR) within[AVDelay];");
            paceMaker.AppendLine("Loop_VDDRV = (paceV -> Loop_VDDR) within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_VDDRV = Sys_VDDR\\{senseA};");
            paceMaker.AppendLine("SPEC_VDDRV = paceV -> Loop_VDDRV;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_VDDR deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* DOO mode*/");
            // No sensor is composed in, so the hidden sense and enable events never occur. The
            // visible events are paceA and paceV.
            paceMaker.AppendLine("Sys_DOO = (Heart || DOOpace)\\{pulseA, pulseV, pulseAmissing, pulseVmissing, senseA, senseV, enableSA, enableSV, setSASV };");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//pace both chambers without sensing");
            // Each cycle paces the ventricle, waits interval - AVDelay = 350, paces the atrium and
            // waits AVDelay = 150. paceV events are therefore 500 apart, and each paceA is
            // followed by paceV 150 later.
            paceMaker.AppendLine("DOOpace = (paceV ->> Wait[interval - AVDelay]);(paceA ->> Wait[AVDelay]);DOOpace;");
            paceMaker.AppendLine("");
            // Hiding one chamber's pace lets each chamber be compared on its own with a
            // per-chamber spec. Sys_DOOAV keeps both visible for the combined spec.
            paceMaker.AppendLine("Sys_DOOA = Sys_DOO\\{paceV};");
            paceMaker.AppendLine("SPEC_DOOA = (paceA -> SPEC_DOOA)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DOOV = Sys_DOO\\{paceA};");
            paceMaker.AppendLine("SPEC_DOOV = (paceV -> SPEC_DOOV)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DOOAV = Sys_DOO;");
            // The combined spec starts with paceV, then alternates paceA and paceV. Each paceV
            // must come within AVDelay of the paceA before it.
            paceMaker.AppendLine("SPEC_DOOAV = paceV -> Loop_DOOA;");
            paceMaker.AppendLine("Loop_DOOA = paceA -> Loop_DOOV;");
            paceMaker.AppendLine("Loop_DOOV = (paceV -> Loop_DOOA)within[AVDelay];");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* DOOR mode */");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DOOR = ( Heart || DOORpace)");
            paceMaker.AppendLine("                               \\{pulseA, pulseV, pulseAmissing, pulseVmissing,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH, senseHIGH,");
            paceMaker.AppendLine("                               senseVHIGH, rateControlling };");
            paceMaker.AppendLine("");
            // Same two-pace cycle as DOO, but rate control runs first each time, so the cycle
            // length follows the updated interval.
            paceMaker.AppendLine("DOORpace = ActSensorAndRateControll;(paceV ->> Wait[interval - AVDelay]);(paceA ->> Wait[AVDelay]);DOORpace;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DOORV = Sys_DOOR\\{paceA};");
            paceMaker.AppendLine("SPEC_DOORV = paceV -> LoopDOORV;");
            paceMaker.AppendLine("LoopDOORV = (paceV -> LoopDOORV)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DOORA = Sys_DOOR\\{paceV};");
            paceMaker.AppendLine("SPEC_DOORA = paceA -> LoopDOORA;");
            paceMaker.AppendLine("LoopDOORA = (paceA -> LoopDOORA)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DOORAV = Sys_DOOR;");
            // After the first paceV, the spec alternates paceA and paceV, with each paceV within
            // AVDelay of the preceding paceA.
            paceMaker.AppendLine("SPEC_DOOR = paceV -> SPEC_DOOR1;");
            paceMaker.AppendLine("SPEC_DOOR1 = paceA -> LoopDOOR;");
            paceMaker.AppendLine("LoopDOOR = (paceV -> SPEC_DOOR1)within[AVDelay];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_DOOR deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* DDI mode */");
            // Starts like VDD with SA 0 and SV 1. senseA is hidden here because both the
            // per-chamber and the combined specs speak only of paceA and paceV.
            paceMaker.AppendLine("Sys_DDI=  (setSASV{SA = 0; SV = 1;} ->> Skip);( Heart || VentricleSensor || AtriaSensor || DDIpace)");
            paceMaker.AppendLine("                       \\{pulseA, pulseV, pulseAmissing, pulseVmissing, senseA, senseV, enableSA, enableSV, setSASV };");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//sensing and pacing both chambers, and a sense from a chamber will inhit the pending pace in that chamber");
            paceMaker.AppendLine("DDIpace =  (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[LRI] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[URI];(enableSA{SA = 1} ->> Skip);");
            // Differs from VDD in the timeout branch: it emits paceA rather than setSASV, so the
            // atrium is paced when no atrial beat is sensed. It still sets SA 0 and SV 1. The
            // timings are the same as VDD: 500 + 350 + 150 = 1000 per fully paced cycle.
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[LRI - AVDelay - URI](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("                       DDIpace1;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("DDIpace1 =      (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[AVDelay] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[URI];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[LRI - AVDelay - URI](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("                       DDIpace1;");
            paceMaker.AppendLine("");
            // Each chamber's paces are expected within the URI..LRI bounds. The combined spec
            // requires paceV within AVDelay of each paceA.
            paceMaker.AppendLine("Sys_DDIV = Sys_DDI\\{paceA};");
            paceMaker.AppendLine("SPEC_DDIV = paceV -> LoopDDIV;");
            paceMaker.AppendLine("LoopDDIV = (paceV -> LoopDDIV)within[URI,LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDIA = Sys_DDI\\{paceV};");
            paceMaker.AppendLine("SPEC_DDIA = paceA -> LoopDDIA;");
            paceMaker.AppendLine("LoopDDIA = (paceA -> LoopDDIA)within[URI,LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDIAV = Sys_DDI;");
            paceMaker.AppendLine("SPEC_DDI = paceV -> SPEC_DDI1;");
            paceMaker.AppendLine("SPEC_DDI1 = paceA -> LoopDDI;");
            paceMaker.AppendLine("LoopDDI = (paceV -> SPEC_DDI1)within[AVDelay];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("#assert Sys_DDI deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* DDIR mode */");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDIR = (setSASV{SA = 0; SV = 1;} ->> Skip);( Heart || VentricleSensor || AtriaSensor || DDIRpace)");
            paceMaker.AppendLine("                               \\{setSASV, pulseA, pulseV, pulseAmissing, pulseVmissing, senseA, senseV, enableSA, enableSV,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH, senseHIGH,");
            paceMaker.AppendLine("                               senseVHIGH, rateControlling };");
            paceMaker.AppendLine("");
            // Same shape as the other R modes, with the names swapped. DDIRpace2 runs once with
            // the full interval, then DDIRpace1 loops rate control and DDIRpace3.
            paceMaker.AppendLine("DDIRpace = ActSensorAndRateControll;DDIRpace2;DDIRpace1;");
            paceMaker.AppendLine("DDIRpace1 = ActSensorAndRateControll;DDIRpace3;DDIRpace1;");
            paceMaker.AppendLine("");
            // Rate-adaptive DDI. The atrial window is interval - AVDelay - PVARP, so a fully paced
            // cycle lasts PVARP + window + AVDelay = interval. At interval 500 that is 250 + 100 +
            // 150.
            paceMaker.AppendLine("DDIRpace2 = (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[interval] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[PVARP];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[interval - AVDelay - PVARP](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("DDIRpace3 = (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[AVDelay] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[PVARP];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[interval - AVDelay - PVARP](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            // Per-chamber specs bound the gaps between paces by interval. The combined spec again
            // requires paceV within AVDelay of each paceA.
            paceMaker.AppendLine("Sys_DDIRV = Sys_DDIR\\{paceA};");
            paceMaker.AppendLine("SPEC_DDIRV = paceV -> LoopDDIRV;");
            paceMaker.AppendLine("LoopDDIRV = (paceV -> LoopDDIRV)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDIRA = Sys_DDIR\\{paceV};");
            paceMaker.AppendLine("SPEC_DDIRA = paceA -> LoopDDIRA;");
            paceMaker.AppendLine("LoopDDIRA = (paceA -> LoopDDIRA)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDIRAV = Sys_DDIR;");
            paceMaker.AppendLine("SPEC_DDIR = paceV -> SPEC_DDIR1;");
            paceMaker.AppendLine("SPEC_DDIR1 = paceA -> LoopDDIR;");
            paceMaker.AppendLine("LoopDDIR = (paceV -> SPEC_DDIR1)within[AVDelay];");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("#assert Sys_DDIR deadlockfree;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/* DDD mode */");
            // DDD's composition and hide set match DDI's. DDDpace and DDDpace1 also match DDIpace
            // and DDIpace1 line for line apart from their names.
            paceMaker.AppendLine("Sys_DDD =  (setSASV{SA = 0; SV = 1;} ->> Skip);( Heart || VentricleSensor || AtriaSensor || DDDpace)");
            paceMaker.AppendLine("                       \\{pulseA, pulseV, pulseAmissing, pulseVmissing, senseA, senseV, enableSA, enableSV, setSASV };");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("//sensing and pacing both chambers, and an atrial event will begin and AV delay interval event.");
            // Cycle on the LRI/URI timings: ventricle window LRI, blanking for URI, atrial window
            // 350, then a 150 ventricle window after the atrial event.
            paceMaker.AppendLine("DDDpace =  (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[LRI] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[URI];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[LRI - AVDelay - URI](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("                       DDDpace1;");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("DDDpace1 =      (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[AVDelay] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[URI];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[LRI - AVDelay - URI](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("                       DDDpace1;");
            paceMaker.AppendLine("");
            // Specs match DDI's: URI..LRI bounds per chamber, and AVDelay from paceA to paceV in
            // the combined spec.
            paceMaker.AppendLine("Sys_DDDV = Sys_DDD\\{paceA};");
            paceMaker.AppendLine("SPEC_DDDV = paceV -> LoopDDDV;");
            paceMaker.AppendLine("LoopDDDV = (paceV -> LoopDDDV)within[URI,LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDDA = Sys_DDD\\{paceV};");
            paceMaker.AppendLine("SPEC_DDDA = paceA -> LoopDDDA;");
            paceMaker.AppendLine("LoopDDDA = (paceA -> LoopDDDA)within[URI,LRI];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDDAV = Sys_DDD;");
            paceMaker.AppendLine("SPEC_DDD = paceV -> SPEC_DDD1;");
            paceMaker.AppendLine("SPEC_DDD1 = paceA -> LoopDDD;");
            paceMaker.AppendLine("LoopDDD = (paceV -> SPEC_DDD1)within[AVDelay];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("#assert Sys_DDD deadlockfree;");
            paceMaker.AppendLine("");

            paceMaker.AppendLine("/*DDDR mode*/");
            // Rate-adaptive DDD. Its composition and hidden events match DDIR, including the
            // visible rate-control events being hidden.
            paceMaker.AppendLine("Sys_DDDR = (setSASV{SA = 0; SV = 1;} ->> Skip);( Heart || VentricleSensor || AtriaSensor || DDDRpace)");
            paceMaker.AppendLine("                               \\{setSASV, pulseA, pulseV, pulseAmissing, pulseVmissing, senseA, senseV, enableSA, enableSV,");
            paceMaker.AppendLine("                               senseNone, senseVLow, senseLOW, senseMEDLOW, senseMED, senseMEDHIGH, senseHIGH,");
            paceMaker.AppendLine("                               senseVHIGH, rateControlling };");
            paceMaker.AppendLine("");
            // The first cycle uses DDDRpace1 with the full interval. DDDRpace2 then recurses
            // forever, so the rate controller runs before each cycle.
            paceMaker.AppendLine("DDDRpace = ActSensorAndRateControll;DDDRpace1;DDDRpace2;");
            paceMaker.AppendLine("DDDRpace2 = ActSensorAndRateControll;DDDRpace3;DDDRpace2;");
            paceMaker.AppendLine("");
            // Same interval-based timings as DDIR: a fully paced cycle lasts PVARP + (interval -
            // AVDelay - PVARP) + AVDelay = interval.
            paceMaker.AppendLine("DDDRpace1 = (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[interval] (paceV{SA = 0; SV = 0} ->> Skip) );");
            paceMaker.AppendLine("                       Wait[PVARP];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[interval - AVDelay - PVARP](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("DDDRpace3 = (atomic{senseV -> paceV{SA = 0; SV = 0} -> Skip} timeout[AVDelay] (paceV{SA = 0; SV = 0} ->> Skip));");
            paceMaker.AppendLine("                       Wait[PVARP];(enableSA{SA = 1} ->> Skip);");
            paceMaker.AppendLine("                       (atomic{senseA -> paceA{SA = 0; SV = 1} -> Skip} timeout[interval - AVDelay - PVARP](paceA{SA = 0; SV = 1} ->> Skip));");
            paceMaker.AppendLine("");
            // Per-chamber specs bound the gaps between paces by interval. The combined spec keeps
            // the AVDelay bound from paceA to paceV.
            paceMaker.AppendLine("Sys_DDDRV = Sys_DDDR\\{paceA};");
            paceMaker.AppendLine("SPEC_DDDRV = paceV -> LoopDDDRV;");
            paceMaker.AppendLine("LoopDDDRV = (paceV -> LoopDDDRV)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDDRA = Sys_DDDR\\{paceV};");
            paceMaker.AppendLine("SPEC_DDDRA = paceA -> LoopDDDRA;");
            paceMaker.AppendLine("LoopDDDRA = (paceA -> LoopDDDRA)within[interval];");
            paceMaker.AppendLine("");
            paceMaker.AppendLine("Sys_DDDRAV = Sys_DDDR;");
            paceMaker.AppendLine("SPEC_DDDR = paceV -> SPEC_DDDR1;");
            paceMaker.AppendLine("SPEC_DDDR1 = paceA -> LoopDDDR;");
            paceMaker.AppendLine("LoopDDDR = (paceV -> SPEC_DDDR1)within[AVDelay];");
            paceMaker.AppendLine("");

            // The last appended line has no trailing blank line, so the returned text ends right
            // after this assertion and its newline.
            paceMaker.AppendLine("#assert Sys_DDDR deadlockfree;");

            // Returns the whole model as one string. A caller must parse it as a model; nothing
            // here checks its syntax.
            return paceMaker.ToString();
        }
    }
}
