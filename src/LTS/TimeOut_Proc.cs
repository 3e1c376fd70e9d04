/*
 * Three process combinators each wrap child processes and rewrap the successor configurations, so
 * the combinator survives the steps it allows. TimeOutProcess bounds its first process by a clock
 * and offers a τ handover to its second. Interrupt lets a second process take over a first.
 * PARWaituntilProcess splits termination into a bounded finish and a wait. SetTimer walks the same
 * trees with one timer ID and one ClockInfo, recording clocks and bounds; a null return means
 * nothing changed and the caller keeps its current process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.Expressions.ExpressionClass;
using PAT.PAR.Assertions;
using PAT.Common.Classes.Ultility;

namespace PAT.PAR.LTS
{
    /// <summary>
    /// Runs FirstProcess while clock TimerID stays at most the delay; when the clock equals the
    /// delay, a τ step hands control to SecondProcess. A TimerID of 0 means no clock is assigned
    /// yet, and SetTimer then takes the caller's ID.
    /// </summary>
    public sealed class TimeOutProcess : PARProcess
    {
        public byte TimerID;

        public PARProcess FirstProcess;

        public PARProcess SecondProcess;

        /// <summary>
        /// Evaluated again on every step against the step's GlobalEnv, so it may use variables,
        /// which GetGlobalVariables reports.
        /// </summary>
        public Expression DelayTime;


        public TimeOutProcess(PARProcess firstProcess, PARProcess secondProcess, Expression delay, byte timerID)
        {
            FirstProcess = firstProcess;
            SecondProcess = secondProcess;
            DelayTime = delay;
            TimerID = timerID;
            // The key passed to InitializeProcessID combines the child IDs with the delay's
            // ExpressionID; TimerID is not part of it.
            ProcessID = PARDataStore.DataManager.InitializeProcessID(FirstProcess.ProcessID + "T[" + DelayTime.ExpressionID + "]" + SecondProcess.ProcessID);
        }



        public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
        {
            int delayValue = (EvaluatorDenotational.Evaluate(DelayTime, eStep.GlobalEnv) as IntConstant).Value;
            // The at-most bound goes onto eStep itself before FirstProcess computes its steps, so
            // FirstProcess steps and the timeout branch cloned below both carry it.
            eStep.AddInequality(TimerID, TimerOperationType.LessThanOrEqualTo, delayValue);
            List<PARConfiguration> results = FirstProcess.MoveOneStep(eStep);

            // Only τ successors stay inside the timeout; after a visible event p.Process is the
            // bare successor, so the timeout no longer applies.
            foreach (PARConfiguration p in results)
            {
                if (p.Event == "τ")
                {
                    p.Process = new TimeOutProcess(p.Process, SecondProcess, DelayTime, TimerID);
                }
            }

            // Cloned so the equality holds only on the timeout branch; with delay 5 this branch
            // ends up with clock ≤ 5 and clock = 5, i.e. exactly 5.
            Constraint theConstraint = eStep.TheConstraint.Clone();
            theConstraint.AddInequality(TimerID, TimerOperationType.Equals, delayValue);

            // The handover step is τ, with label "[timeout[5]]" for a delay of 5, and
            // SecondProcess as the next process.
            results.Add(new PARConfiguration(SecondProcess, "τ", "[timeout[" + delayValue + "]]", eStep.GlobalEnv,false,false,theConstraint));

            return results;
        }




        /// <summary>
        /// Only FirstProcess can communicate, and its results come back unwrapped, so a
        /// communication also leaves the timeout.
        /// </summary>
        public override List<PARConfigurationWithChannelData> SyncOutput(PARConfiguration eStep)
        {
            return FirstProcess.SyncOutput(eStep);
        }




        public override List<PARConfiguration> SyncInput(PARConfigurationWithChannelData eStep)
        {
            return FirstProcess.SyncInput(eStep);
        }



        /// <summary>
        /// The list from FirstProcess is extended with SecondProcess's variables and those read by
        /// DelayTime.
        /// </summary>
        public override List<string> GetGlobalVariables()
        {
            List<string> vars = FirstProcess.GetGlobalVariables();
            vars.AddList(SecondProcess.GetGlobalVariables());
            vars.AddList(DelayTime.GetVars());

            return vars;
        }



        public override List<string> GetChannels()
        {
            List<string> vars = FirstProcess.GetChannels();
            vars.AddList(SecondProcess.GetChannels());

            return vars;
        }



        public override string ToString()
        {
            // The clock suffix is shown only once a timer has been assigned.
            if (TimerID == 0)
                return "(" + FirstProcess + " timeout[" + DelayTime + "] " + SecondProcess + ")";
            else
                return "(" + FirstProcess + " timeout[" + DelayTime + "]" + Constraint.ClockToString(TimerID) + " " + SecondProcess + ")";
        }


        public override HashSet<string> GetAlphabets(Dictionary<string,string> visitedDefinitionRefs)
        {
            // SecondProcess's set is the one returned, with FirstProcess's names merged into it.
            HashSet<string> result = SecondProcess.GetAlphabets(visitedDefinitionRefs);
            result.UnionWith(FirstProcess.GetAlphabets(visitedDefinitionRefs));

            return result;
        }




        public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
        {
            // Constants are substituted in both children and in DelayTime; TimerID carries over.
            return new TimeOutProcess(FirstProcess.ClearConstant(constMapping), SecondProcess.ClearConstant(constMapping), DelayTime.ClearConstant(constMapping), TimerID);
        }



        public override bool MustBeAbstracted()
        {
            return FirstProcess.MustBeAbstracted() || SecondProcess.MustBeAbstracted();
        }



        /// <summary>
        /// Uses its own TimerID when non-zero, otherwise the caller's timerID, and records that
        /// clock with the delay bound in every case. Only FirstProcess gets the timer;
        /// SecondProcess is left as it is. Example: TimerID 0, timerID 3, FirstProcess returns null
        /// gives clock 3 recorded and a new TimeOutProcess with TimerID 3. With TimerID 2 and a
        /// null child, clock 2 is recorded and null is returned.
        /// </summary>
        public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
        {
            PARProcess untimedFirstProc = FirstProcess.SetTimer(timerID, clocks);


            if (untimedFirstProc != null)
            {
                if (TimerID != 0)
                {
                    clocks.AddInequality(TimerID, DelayTime);
                    return new TimeOutProcess(untimedFirstProc, SecondProcess, DelayTime, TimerID);
                }
                else
                {
                    clocks.AddInequality(timerID, DelayTime);
                    return new TimeOutProcess(untimedFirstProc, SecondProcess, DelayTime, timerID);
                }
            }
            else
            {

                if (TimerID != 0)
                {
                    clocks.AddInequality(TimerID, DelayTime);
                    return null;
                }
                else
                {
                    clocks.AddInequality(timerID, DelayTime);

                    return new TimeOutProcess(FirstProcess, SecondProcess, DelayTime, timerID);
                }

            }


        }



    }






/// <summary>
/// FirstProcess runs until SecondProcess takes over. SecondProcess steps are offered in every
/// state, and any non-τ one discards FirstProcess.
/// </summary>
public sealed class Interrupt : PARProcess
{

    public PARProcess FirstProcess;

    public PARProcess SecondProcess;


    public Interrupt(PARProcess firstProcess, PARProcess secondProcess)
    {
        FirstProcess = firstProcess;
        SecondProcess = secondProcess;
        ProcessID = PARDataStore.DataManager.InitializeProcessID(FirstProcess.ProcessID + "^" + SecondProcess.ProcessID);
    }



    public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
    {
        List<PARConfiguration> results = FirstProcess.MoveOneStep(eStep);

        // Steps of FirstProcess stay interruptible except terminate, which ends the interrupt
        // together with FirstProcess.
        for (int i = 0; i < results.Count; i++)
        {
            PARConfiguration p = results[i];
            if (p.Event != "terminate")
            {
                p.Process = new Interrupt(p.Process, SecondProcess);
            }
        }


        List<PARConfiguration> results2 = SecondProcess.MoveOneStep(eStep);

        for (int i = 0; i < results2.Count; i++)
        {
            PARConfiguration p = results2[i];

            // A τ of SecondProcess keeps FirstProcess unchanged beside the successor, so internal
            // moves of the interrupter don't cancel it; any other event leaves only
            // SecondProcess's successor.
            if (p.Event == "τ")
            {
                p.Process = new Interrupt(FirstProcess, p.Process);
            }

            results.Add(p);
        }


        return results;
    }



    public override List<PARConfigurationWithChannelData> SyncOutput(PARConfiguration eStep)
    {
        List<PARConfigurationWithChannelData> results = FirstProcess.SyncOutput(eStep);

        for (int i = 0; i < results.Count; i++)
        {
            PARConfiguration p = results[i];
            if (p.Event != "terminate")
            {
                p.Process = new Interrupt(p.Process, SecondProcess);
            }
        }

        // SecondProcess's communications are added unwrapped, so the interrupter communicating
        // always discards FirstProcess.
        results.AddRange(SecondProcess.SyncOutput(eStep));

        return results;
    }



    public override List<PARConfiguration> SyncInput(PARConfigurationWithChannelData eStep)
    {
        List<PARConfiguration> results = FirstProcess.SyncInput(eStep);

        for (int i = 0; i < results.Count; i++)
        {
            PARConfiguration p = results[i];
            if (p.Event != "terminate")
            {
                p.Process = new Interrupt(p.Process, SecondProcess);
            }
        }

        // Same rule as SyncOutput: FirstProcess results stay wrapped unless they terminate, and
        // SecondProcess results replace the interrupt.
        results.AddRange(SecondProcess.SyncInput(eStep));

        return results;
    }



    public override List<string> GetGlobalVariables()
    {
        List<string> vars = FirstProcess.GetGlobalVariables();
        vars.AddList(SecondProcess.GetGlobalVariables());

        return vars;
    }



    public override List<string> GetChannels()
    {
        List<string> vars = FirstProcess.GetChannels();
        vars.AddList(SecondProcess.GetChannels());

        return vars;
    }



    public override string ToString()
    {
        return "(" + FirstProcess.ToString() + "|>" + SecondProcess.ToString() + ")";
    }


    public override HashSet<string> GetAlphabets(Dictionary<string,string> visitedDefinitionRefs)
    {
        HashSet<string> result = SecondProcess.GetAlphabets(visitedDefinitionRefs);
        result.UnionWith(FirstProcess.GetAlphabets(visitedDefinitionRefs));

        return result;
    }




    public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
    {
        return new Interrupt(FirstProcess.ClearConstant(constMapping), SecondProcess.ClearConstant(constMapping));
    }




    public override bool MustBeAbstracted()
    {
        return FirstProcess.MustBeAbstracted() || SecondProcess.MustBeAbstracted();
    }




    /// <summary>
    /// Both children get the same timerID and clocks. A null child is replaced by its current
    /// process, so a change in either one still yields a new Interrupt, and null comes back only
    /// when neither changed.
    /// </summary>
    public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
    {
        PARProcess untimedFirstProc = FirstProcess.SetTimer(timerID, clocks);
        PARProcess untimedSecondProc = SecondProcess.SetTimer(timerID, clocks);

        if (untimedFirstProc == null && untimedSecondProc == null)
        {
            return null;
        }
        else
        {
            if (untimedFirstProc == null)
                untimedFirstProc = FirstProcess;

            if (untimedSecondProc == null)
                untimedSecondProc = SecondProcess;

            return new Interrupt(untimedFirstProc, untimedSecondProc);
        }

    }




}


/// <summary>
/// Runs Process, and when Process would terminate, splits into two branches. One terminates with
/// clock TimerID at least Parameter; the other steps by τ into a PARWaitProcess with the clock at
/// most Parameter.
/// </summary>
public sealed class PARWaituntilProcess : PARProcess
{

    public PARProcess Process;

    public Variable Parameter;

    public byte TimerID;

    public PARWaituntilProcess(PARProcess process, Variable parameter, byte timerID)
    {
        Process = process;
        Parameter = parameter;
        TimerID = timerID;

        // As with TimeOutProcess, the ID key leaves out TimerID.
        StringBuilder sb = new StringBuilder(Process.ProcessID);
        sb.Append("U[" + Parameter + "]");
        ProcessID = PARDataStore.DataManager.InitializeProcessID(sb.ToString());
    }



    public override List<string> GetGlobalVariables()
    {
        return Process.GetGlobalVariables();
    }



    public override List<string> GetChannels()
    {
        return Process.GetChannels();
    }



    public override List<PARConfiguration> MoveOneStep(PARConfiguration eStep)
    {
        List<PARConfiguration> finalResults = new List<PARConfiguration>();

        List<PARConfiguration> results = Process.MoveOneStep(eStep);
        // The bounds refer to the parameter by its text, not by a value evaluated in GlobalEnv.
        string parS = Parameter.ToString();
        foreach (PARConfiguration p in results)
        {
            if (p.Event == "terminate")
            {
                // waitingConstraint keeps the unmodified constraint for the waiting branch, and
                // the clone carries the at-least bound on the terminating branch only.
                Constraint waitingConstraint = p.TheConstraint;
                Constraint p2Constraint = p.TheConstraint.Clone();
                p2Constraint.AddParInequality(TimerID, TimerOperationType.GreaterThanOrEqualTo, parS);
                // p itself becomes the terminating branch, keeping its event and process.
                p.TheConstraint = p2Constraint;
                finalResults.Add(p);


                // The waiting branch is cloned from the step as it was, without the at-least bound
                // from the line above.
                p2Constraint = waitingConstraint.Clone();

                Console.Out.WriteLine("About to add PAR inequality in WaitUntilProcess");
                // With Parameter x, the terminating branch carries clock ≥ x and the waiting
                // branch clock ≤ x.
                p2Constraint.AddParInequality(TimerID, TimerOperationType.LessThanOrEqualTo, parS);
                // The waiting branch takes p's GlobalEnv, event τ and label "[waituntil[x]]", and
                // waits on the same clock.
                PARConfiguration waitress = new PARConfiguration(new PARWaitProcess(Parameter,
                    TimerID), "τ",
                    "[waituntil[" + Parameter + "]]", p.GlobalEnv, false, true,
                    p2Constraint);
                waitress.IsAtomic = p.IsAtomic; //this line must not be omitted, becuase of the atomic setting
                finalResults.Add(waitress);
            }
            else
            {
                // Any other step of Process keeps the wait-until around its successor.
                p.Process = new PARWaituntilProcess(p.Process, Parameter, TimerID);
                finalResults.Add(p);
            }
        }


        return finalResults;
    }





    /// <summary>
    /// Unlike TimeOutProcess, communications stay inside the wait-until, so a later terminate is
    /// still split.
    /// </summary>
    public override List<PARConfigurationWithChannelData> SyncOutput(PARConfiguration eStep)
    {
        List<PARConfigurationWithChannelData> results = Process.SyncOutput(eStep);

        foreach (PARConfigurationWithChannelData p in results)
        {
            p.Process = new PARWaituntilProcess(p.Process, Parameter, TimerID);
        }

        return results;
    }



    public override List<PARConfiguration> SyncInput(PARConfigurationWithChannelData eStep)
    {
        List<PARConfiguration> results = Process.SyncInput(eStep);

        foreach (PARConfiguration p in results)
        {
            p.Process = new PARWaituntilProcess(p.Process, Parameter, TimerID);
        }

        return results;
    }



    public override string ToString()
    {
        if (TimerID == 0)
            return "(" + Process + " waituntil[" + Parameter + "])";
        else
            return "(" + Process + " waituntil[" + Parameter + "]" + Constraint.ClockToString(TimerID) + ")";
    }


    public override HashSet<string> GetAlphabets(Dictionary<string,string> visitedDefinitionRefs)
    {
        return Process.GetAlphabets(visitedDefinitionRefs);

    }




    public override PARProcess ClearConstant(Dictionary<string, Expression> constMapping)
    {
        return new PARWaituntilProcess(Process.ClearConstant(constMapping), Parameter, TimerID);
    }



    public override bool MustBeAbstracted()
    {
        return Process.MustBeAbstracted();
    }



    /// <summary>
    /// Chooses the clock the same way TimeOutProcess.SetTimer does, but records only the clock
    /// through AddClock; the parameter bounds are attached per step in MoveOneStep.
    /// </summary>
    public override PARProcess SetTimer(byte timerID, ClockInfo clocks)
    {
        PARProcess untimedProcess = Process.SetTimer(timerID, clocks);

        if (untimedProcess != null)
        {
            if (TimerID != 0)
            {
                clocks.AddClock(TimerID);

                return new PARWaituntilProcess(untimedProcess, Parameter, TimerID);
            }
            else
            {
                clocks.AddClock(timerID);

                return new PARWaituntilProcess(untimedProcess, Parameter, timerID);
            }
        }
        else
        {
            if (TimerID != 0)
            {
                clocks.AddClock(TimerID);
                return null;
            }
            else
            {
                clocks.AddClock(timerID);

                return new PARWaituntilProcess(Process, Parameter, timerID);
            }
        }

    }



    /// <summary>
    /// Reports Process's top-level concurrency as if the wait-until were absent.
    /// </summary>
    public override PARProcess GetTopLevelConcurrency(List<string> visitedDef)
    {
        return Process.GetTopLevelConcurrency(visitedDef);
    }





}
}
