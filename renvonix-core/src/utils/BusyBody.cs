/*
 * Tracks progress of nested operations for one process-wide display and lets the user cancel them.
 * The static methods forward to the current singleton instance, which each new instance replaces.
 * They do nothing when no instance exists or while disable calls outnumber enable calls. Each
 * start pushes a work record onto a stack, consume advances only the top record, and the overall
 * percent is the sum of every record's share. A nested start gets the share of the parent's next
 * step, so callers pair start and stop. Subclasses draw the display through the abstract on*
 * callbacks, which run inside the instance lock.
 */
using System;
using com.renvonix.net;
using com.renvonix.executive.locale;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    public abstract class BusyBody : IBusyBody, IRemote
    {
        /// <summary>
        /// Shared by all instances and by the static wrappers; disable clears it, and it is set
        /// again only once every disable has been matched by an enable.
        /// </summary>
        private static bool enabled = true;

        public void addOnCancelCallback(BinaryFunction function)
        {
            lock (this)
            {
            }
        }

        public void removeOnCancelCallback(BinaryFunction function)
        {
            lock (this)
            {
            }
        }

        private static IBusyBody singleton = null;
        /// <summary>
        /// Depth of outstanding disable calls; enable never lets it go below zero.
        /// </summary>
        private static int disabledCounter = 0;

        /// <summary>
        /// One level of the work stack, owning a slice (percentBlock) of the overall 100 percent.
        /// </summary>
        private abstract class Work
        {
            public abstract bool Done { get; }
            public abstract float SubPercentage { get ; }
            public abstract float PercentConsumed { get; }

            public abstract void consume(long units);

            protected Work()
            {}
        };

        /// <summary>
        /// Work made of maxUnits equal steps. With maxUnits 50 and percentBlock 100, each unit is
        /// worth 2, so after 10 units PercentConsumed is 20. A maxUnits of 0 or less is raised to
        /// 1, so the divisions stay finite.
        /// </summary>
        private class EqualWork : Work
        {
            private long maxUnits = 0, consumedUnits = 0;
            private float percentBlock = 0;

            public EqualWork(long maxUnits, float percentBlock)
            {
                this.maxUnits = Math.Max(maxUnits, 1);
                this.percentBlock = percentBlock;
            }

            public override void consume(long units)
            {
                consumedUnits += units;
            }

            /// <summary>
            /// Slice that a child started now would get: one unit's worth of this block.
            /// </summary>
            public override float SubPercentage
            {
                get { return this.percentBlock / this.maxUnits; }
            }

            public override float PercentConsumed
            {
                get
                {
                    return ((float)(this.consumedUnits) / (float)(this.maxUnits)) * this.percentBlock;
                }
            }

            public override bool Done
            {
                get { return consumedUnits >= maxUnits; }
            }
        };

        /// <summary>
        /// Work whose steps have unequal weights, given as percentages that must total exactly 100
        /// or the constructor throws. With increments {20,30,50} and percentBlock 100, after two
        /// units PercentConsumed is (20+30)/100*100 = 50.
        /// </summary>
        private class UnequalWork : Work
        {
            private int maxUnits = 0;
            private int[] unitIncrements = null;
            private int consumedUnits = 0;
            private float percentBlock = 0;

            public UnequalWork(int[] unitIncrements, float percentBlock) :
                base()
            {
                this.maxUnits = Math.Max(unitIncrements.Length, 1);
                this.percentBlock = percentBlock;

                int sum = 0;
                for (int i = 0; i < unitIncrements.Length; i++)
                {
                    sum += unitIncrements[i];
                }

                if (sum != 100)
                {
                    throw new Exception("Progress Increments do not total 100.");
                }

                this.unitIncrements = unitIncrements;
            }

            public override void consume(long units)
            {
                consumedUnits += (int)units;
            }

            public override float SubPercentage
            {
                get
                {
                    // Weight of the step about to be done, used as the slice for a nested start;
                    // at step 2 of {20,30,50} under a block of 100 this is 50. The block is
                    // floored at 0.000001, so a nested slice is never exactly zero.
                    return (unitIncrements[this.consumedUnits] / 100.0f) * (float)(this.percentBlock < 0.000001 ? 0.000001 : this.percentBlock);
                }
            }

            public override float PercentConsumed
            {
                get
                {
                    int sum = 0;
                    // Capped at the array length, so consuming more units than there are steps
                    // still yields at most the full block.
                    int maxSize = Math.Min(unitIncrements.Length, consumedUnits);
                    for (int i = 0; i < maxSize; i++)
                    {
                        sum += unitIncrements[i];
                    }
                    return ((float)sum / 100.0f) * (float)this.percentBlock;
                }
            }

            public override bool Done
            {
                get { return consumedUnits >= maxUnits; }
            }
        }


        /// <summary>
        /// Set by setCanceledInternal; once true, consume, start and text updates throw
        /// UserCanceledOperationException until terminateInternal clears it.
        /// </summary>
        private bool canceled = false;
        private SList workStack = new SList();
        private bool allowCancel = false;
        /// <summary>
        /// Starts true and is not changed here, so the summed percent is clamped to 0..100.
        /// </summary>
        private bool NO_ERRORS = true;


        /// <summary>
        /// Registering through the Singleton setter terminates any previous instance, so the newest
        /// instance owns the display.
        /// </summary>
        public BusyBody()
        {
            BusyBody.Singleton = this;
        }

        protected internal abstract void onConsume(long units);
        protected internal abstract void onReset();
        protected internal abstract void onSetProgressText(String text);
        protected internal abstract void onSetSecondaryText(String text);
        protected internal abstract void onStart();
        protected internal abstract void onTerminate();
        protected internal abstract void onAllowCancel(bool allowCancel);
        protected internal abstract void onCancel();

        /// <summary>
        /// Reports 100 when no instance exists.
        /// </summary>
        public static int PercentConsumed
        {
            get
            {
                return singleton == null ? 100 : singleton.getPercentConsumedInternal();
            }
        }

        public static IBusyBody Singleton
        {
            set
            {
                if (singleton != null)
                    singleton.terminateInternal();
                singleton = value;
            }
            get { return singleton; }
        }


        public static bool Initialized
        {
            get { return singleton != null; }
        }

        public static String ProgressText
        {
            set
            {
                if ((singleton != null) && enabled)
                    singleton.setProgressTextInternal(value);
            }
        }

        public static String SecondaryText
        {
            set
            {
                if ((singleton != null) && enabled)
                    singleton.setSecondaryTextInternal(value);
            }
        }

        /// <summary>
        /// Estimates remaining time by linear extrapolation and shows it as secondary text;
        /// elapsedTime is divided by 1000, so it is taken as milliseconds. Example: 25 of 100 done
        /// after 30000 gives 120000 - 30000 = 90000, then 90 + 1 = 91 seconds. That is 1 minute 31
        /// seconds and picks the minutes-and-seconds message. Nothing is shown when workDone is
        /// zero or negative.
        /// </summary>
        public static void calculateTimeLeft(long workDone, long totalWork, long elapsedTime, String postfixText)
        {
            if ((singleton != null) && enabled)
            {
                if (workDone > 0)
                {
                    long timeLeft = ((elapsedTime * totalWork) / workDone) - (elapsedTime);
                    timeLeft = timeLeft / 1000 + 1;
                    long hoursLeft = timeLeft / 3600; timeLeft = timeLeft % 3600;
                    long minutesLeft = timeLeft / 60; timeLeft = timeLeft % 60;

                    if (hoursLeft > 0)
                        singleton.setSecondaryTextInternal(LString.getLocalizedString("CORE_EST_TIME_REMAINING_HMS", new object[] { hoursLeft, minutesLeft, timeLeft, postfixText }));
                    else if (minutesLeft > 0)
                        singleton.setSecondaryTextInternal(LString.getLocalizedString("CORE_EST_TIME_REMAINING_MS", minutesLeft, (timeLeft), postfixText));
                    else if (timeLeft > 1)
                        singleton.setSecondaryTextInternal(LString.getLocalizedString("CORE_EST_TIME_REMAINING_S", (timeLeft), postfixText));
                    else
                        singleton.setSecondaryTextInternal(LString.getLocalizedString("CORE_EST_TIME_REMAINING_1_S", postfixText));
                }
            }
        }

        public static void consume()
        {
            if ((singleton != null) && enabled)
                singleton.consumeInternal(1);
        }

        public static void consume(int units)
        {
            if ((singleton != null) && enabled)
                singleton.consumeInternal(units);
        }

        public static void consume(long units)
        {
            if ((singleton != null) && enabled)
                singleton.consumeInternal(units);
        }

        /// <summary>
        /// Calls nest: two disables need two enables before the wrappers act again.
        /// </summary>
        public static void disable()
        {
            disabledCounter++;
            BusyBody.enabled = false;
        }

        public static void enable()
        {
            disabledCounter--;
            // Extra enable calls are absorbed by clamping the counter to zero.
            if (disabledCounter <= 0)
            {
                disabledCounter = 0;
                BusyBody.enabled = true;
            }
        }

        public static void reset()
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.resetInternal();
        }

        public static void setAllowCancel(bool allowCancel)
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.setAllowCancelInternal(allowCancel);
        }

        public static void setCanceled()
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.setCanceledInternal();
        }

        /// <summary>
        /// False whenever there is no instance or reporting is disabled, even if a cancel was
        /// recorded.
        /// </summary>
        public static bool getCanceled()
        {
            return (singleton != null) && BusyBody.enabled && singleton.getCanceledInternal();
        }

        public static void start(int maxUnits)
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.startInternal((long)maxUnits);
        }

        public static void start(long maxUnits)
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.startInternal(maxUnits);
        }

        public static void start(int[] percentIncrements)
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.startInternal(percentIncrements);
        }

        public static void stop()
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.stopInternal();
        }

        public static void terminate()
        {
            if ((singleton != null) && BusyBody.enabled)
                singleton.terminateInternal();
        }

        /// <summary>
        /// Advances only the top work; with nothing started the units are dropped and onConsume is
        /// not called. The cancel check comes first, so a worker that keeps consuming learns of a
        /// user cancel through the exception.
        /// </summary>
        public void consumeInternal(long units)
        {
            lock (this)
            {
                if (canceled)
                    throw new UserCanceledOperationException();
                if (!workStack.isEmpty())
                {
                    ((Work)(workStack.back())).consume(units);
                    onConsume(units);
                }
            }
        }

        /// <summary>
        /// Sums PercentConsumed over the whole stack, truncating to int after each addition.
        /// Example: an outer EqualWork(50, 100) with 10 units done gives 20, and a nested
        /// EqualWork(10, 2) with 5 done adds 1, for 21. A parent's own units advance only when the
        /// caller consumes it after stopping the child.
        /// </summary>
        public int getPercentConsumedInternal()
        {
            lock (this)
            {
                int amount = 0;
                if (!workStack.isEmpty())
                {
                    ForwardIterator itr = workStack.start();
                    while (itr.hasMoreElements())
                    {
                        Work work = (Work)itr.nextElement();
                        amount = (int)(amount + work.PercentConsumed);
                    }
                }

                if (NO_ERRORS)
                {
                    if (amount < 0)
                        amount = 0;
                    else if (amount > 100)
                        amount = 100;
                }

                return amount;
            }
        }

        /// <summary>
        /// Drops every work record but, unlike terminateInternal, leaves the cancel flag and the
        /// allow-cancel state as they are.
        /// </summary>
        public void resetInternal()
        {
            lock (this)
            {
                workStack = new SList();
                onReset();
            }
        }

        public void setProgressTextInternal(String text)
        {
            lock (this)
            {
                if (canceled)
                    throw new UserCanceledOperationException();
                onSetProgressText(text);
            }
        }

        public void setSecondaryTextInternal(String text)
        {
            lock (this)
            {
                if (canceled)
                    throw new UserCanceledOperationException();
                    onSetSecondaryText(text);
            }
        }

        /// <summary>
        /// The first start owns the whole 100 percent; a nested start takes the parent's
        /// SubPercentage, so finishing it covers exactly one parent unit.
        /// </summary>
        public void startInternal(long maxUnits)
        {
            lock (this)
            {
                if (canceled)
                    throw new UserCanceledOperationException();
                if (workStack.isEmpty())
                    workStack.add(new EqualWork(maxUnits, 100f));
                else
                {
                    Work work = (Work)(workStack.back());
                    workStack.add(new EqualWork(maxUnits, work.SubPercentage));
                }

                onStart();
            }
        }

        public void startInternal(int[] percentIncrements)
        {
            lock (this)
            {
                // If the increments do not total 100, the constructor throws and the work falls
                // back to equal steps, one per increment. A cancel exception is caught here too,
                // then raised again by the fallback because the flag is still set.
                try
                {
                    if (canceled)
                        throw new UserCanceledOperationException();
                    if (workStack.isEmpty())
                        workStack.add(new UnequalWork(percentIncrements, 100));
                    else
                    {
                        Work work = (Work)(workStack.back());
                        workStack.add(new UnequalWork(percentIncrements, work.SubPercentage));
                    }
                }
                catch (Exception ex)
                {
                    startInternal((long)percentIncrements.Length);
                }

                onStart();
            }
        }


        /// <summary>
        /// Pops the top work; popping the last one ends the whole operation through the static
        /// terminate, which acts on the current singleton and only while reporting is enabled.
        /// </summary>
        public void stopInternal()
        {
            lock (this)
            {
                if (!workStack.isEmpty())
                {
                    workStack.popBack();
                    if (workStack.isEmpty())
                        terminate();
                }
            }
        }

        /// <summary>
        /// Clears the stack and the cancel flag so the next operation starts fresh. The
        /// allow-cancel reset goes through the static setAllowCancel, so it reaches the current
        /// singleton.
        /// </summary>
        public void terminateInternal()
        {
            lock (this)
            {
                setAllowCancel(false);
                canceled = false;
                workStack.clear();
                onTerminate();
            }
        }

        public void setAllowCancelInternal(bool allowCancel)
        {
            lock (this)
            {
                this.allowCancel = allowCancel;
                onAllowCancel(allowCancel);
            }
        }

        /// <summary>
        /// Only records the cancel; the work stops when the worker's next consume, start or text
        /// call throws.
        /// </summary>
        public void setCanceledInternal()
        {
            lock (this)
            {
                canceled = true;
                onCancel();
            }
        }

        public bool getCanceledInternal()
        {
            lock (this)
            {
                return canceled;
            }
        }

        protected internal bool getAllowCancel()
        {
            return this.allowCancel;
        }
    }
}
