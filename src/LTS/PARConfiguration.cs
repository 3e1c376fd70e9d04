using System.Collections.Generic;
using PAT.Common.Classes.Expressions;
using PAT.Common.Classes.ModuleInterface;

namespace PAT.PAR.LTS
{
    /// <summary>
    /// A symbolic state: a process, the event that led to it, the variables' values and the zone
    /// over parameters and clocks in which it may stay.
    /// </summary>
    public class PARConfiguration : ConfigurationBase
    {
        public PARProcess Process;

        public bool IsAtomic;

        /// <summary>
        /// The state's invariant. The process terms add their bounds to it while they move, and the
        /// successors they build share it until MakeOneMove gives each its own copy.
        /// </summary>
        public Constraint TheConstraint;

        /// <summary>The clocks in the order SetTimer saw them, so that GetID can rename them.</summary>
        private List<byte> ClockOrder = new List<byte>();

        public PARConfiguration(PARProcess process, string e, string displayName, Valuation globalEnv, bool isDataOperation, bool isAtomic, Constraint constraint)
        {
            Process = process;
            Event = e;
            GlobalEnv = globalEnv;
            IsAtomic = isAtomic;
            TheConstraint = constraint;
        }

        public void AddInequality(byte clockID, TimerOperationType op, int constant)
        {
            TheConstraint.AddInequality(clockID, op, constant);
        }

        public void AddParInequality(byte clockID, TimerOperationType op, string parameter)
        {
            TheConstraint.AddParInequality(clockID, op, parameter);
        }

        /// <summary>Intersects with a clock-free constraint.</summary>
        public void AddConstraint(Constraint constraint)
        {
            TheConstraint.AddConstraints(new List<Constraint> { constraint });
        }

        public void SetTimer()
        {
            SetTimer(TheConstraint.GetNewClockID());
        }

        /// <summary>
        /// Gives the timers that start now the clock newClock, at 0, keeps only the clocks in use,
        /// lets time pass and adds the bounds of the timers.
        /// </summary>
        public void SetTimer(byte newClock)
        {
            ClockInfo clocks = new ClockInfo(GlobalEnv, new List<byte>(), new List<Constraint>());
            PARProcess timed = Process.SetTimer(newClock, clocks);
            if (timed != null) Process = timed;

            ClockOrder = new List<byte>();
            foreach (byte clock in clocks.Clocks)
                if (!ClockOrder.Contains(clock)) ClockOrder.Add(clock);

            if (ClockOrder.Contains(newClock))
                TheConstraint.AddClock(newClock);
            TheConstraint = TheConstraint.KeepClocks(ClockOrder);
            TheConstraint.Delay();
            TheConstraint.AddConstraints(clocks.Constraints);
        }

        public override IEnumerable<ConfigurationBase> MakeOneMove()
        {
            PARConfiguration current = new PARConfiguration(Process, Event, null, GlobalEnv, false, IsAtomic, TheConstraint.Clone());
            List<PARConfiguration> successors = new List<PARConfiguration>();
            foreach (PARConfiguration step in Process.MoveOneStep(current))
            {
                step.TheConstraint = step.TheConstraint.Clone();
                step.SetTimer();
                if (step.TheConstraint.IsSatisfiable())
                    successors.Add(step);
            }
            return successors.ToArray();
        }

        public override string GetID()
        {
            return Process.ProcessID + "|" + GlobalEnv.GetID() + "|" + TheConstraint.GetID(ClockOrder);
        }

        public int getNbClocks()
        {
            return TheConstraint.GetNbClocks();
        }
    }

    /// <summary>A step that carries data over a channel, as SyncOutput offers it.</summary>
    public class PARConfigurationWithChannelData : PARConfiguration
    {
        public PARConfigurationWithChannelData(PARProcess process, string e, string displayName, Valuation globalEnv, bool isDataOperation, bool isAtomic, Constraint constraint)
            : base(process, e, displayName, globalEnv, isDataOperation, isAtomic, constraint)
        {
        }
    }
}
