/*
 * Tracks progress of nested operations for one display item, using the same stacked work model as
 * the singleton tracker but held per instance. Start pushes a work record and consume advances the
 * top one. onUpdate is sent only when that record reports a step and the summed percent has
 * changed. A delayed start passes the item to ApplicationContext.assignThreadTo and sets delayed,
 * which holds back start, text, update and terminate callbacks until Run has waited up to 500 ms
 * or been pulsed by terminateInternal. The enabled flag and disable counter are static and shared
 * by every item, and the on* callbacks are called after the lock is released.
 */
using System;
using com.renvonix.net;
using com.renvonix.executive.locale;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    public abstract class BusyBodyItem : IBusyBodyItem, IThreadRunnable, IRemote
    {
        /// <summary>
        /// Static, so disable on any item silences every item until it is matched by enable.
        /// </summary>
        private static bool enabled = true;

        public virtual void addOnCancelCallback(BinaryFunction function)
        {
        }

        public virtual void removeOnCancelCallback(BinaryFunction function)
        {
        }


        public virtual void enableStatusBarHintText(bool enable)
        {
        }

        private static int disabledCounter = 0;

        /// <summary>
        /// One level of the work stack; consume returns whether enough progress has built up to be
        /// worth a display refresh.
        /// </summary>
        private abstract class Work
        {
            public abstract bool Done { get; }
            public abstract float SubPercentage { get; }
            public abstract float PercentConsumed { get; }

            public abstract bool consume(long units);
            public abstract void dump();
            public abstract void debugDump(String prefix);

            protected Work()
            { }
        }

        private class EqualWork : Work
        {
            private long maxUnits = 0, consumedUnits = 0;
            private long consumedStep = 0;
            private float percentBlock = 0;
            private long step;

            public EqualWork(long maxUnits, float percentBlock)
            {
                this.maxUnits = Math.Max(maxUnits, 1);
                this.percentBlock = percentBlock;

                // Units per refresh, about one percent point of this block, clamped to
                // 1..maxUnits. With maxUnits 1000 and percentBlock 100, step is 10, so consume(1)
                // returns true every tenth call; with maxUnits 50, step is 0, raised to 1, so
                // every unit reports. The raw maxUnits is used here, so a maxUnits of 0 gives step
                // 0 and every consume reports.
                step = (int)(maxUnits / percentBlock);
                step = Math.Min(maxUnits, Math.Max(1, step));
                consumedStep = 0;
            }

            /// <summary>
            /// Carries the remainder over, so consume(25) with step 10 returns true once and leaves
            /// 15 toward the next report.
            /// </summary>
            public override bool consume(long units)
            {
                consumedUnits += units;
                consumedStep += units;
                if (consumedStep >= step)
                {
                    consumedStep -= step;
                    return true;
                }
                return false;
            }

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

            public override void dump()
            {
                System.Console.WriteLine("EqualWork total: " + maxUnits + " consumed: " + consumedUnits);
            }

            public override void debugDump(String prefix)
            {
                System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
                prefix += "   ";
                System.Console.WriteLine(prefix + "maxUnits      = " + maxUnits);
                System.Console.WriteLine(prefix + "consumedUnits = " + consumedUnits);
                System.Console.WriteLine(prefix + "consumedStep  = " + consumedStep);
                System.Console.WriteLine(prefix + "percentBlock  = " + percentBlock);
            }
        }

        /// <summary>
        /// Weighted steps as in the singleton tracker, but the finished percentage is accumulated
        /// in consumedAmount as units are consumed instead of being summed on each read.
        /// </summary>
        private class UnequalWork : Work
        {
            private int maxUnits = 0;
            private int[] unitIncrements = null;
            private int consumedUnits = 0;
            private float percentBlock = 0;
            private float consumedAmount = 0;

            public UnequalWork(int[] unitIncrements, float percentBlock)
                :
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

            /// <summary>
            /// Adds the weight of each newly finished step, capped at the array length. Example
            /// with {20,30,50}: consume(1) adds 20, then consume(2) adds 30 and 50 for 100. Reports
            /// a refresh whenever the block is worth at least one percent, whatever the units.
            /// </summary>
            public override bool consume(long units)
            {
                int oldConsumedUnits = consumedUnits;
                consumedUnits = (int)(consumedUnits + units);
                long maxSize = Math.Min(consumedUnits, unitIncrements.Length);
                for (int i = oldConsumedUnits; i < maxSize; i++)
                {
                    consumedAmount += unitIncrements[i];
                }
                if (percentBlock >= 1)
                {
                    return true;
                }
                return false;
            }

            public override float SubPercentage
            {
                get
                {
                    // Weight of the next step scaled to this block, used as the slice for a nested
                    // start, with the block floored at 0.000001.
                    float newContributionPercentage;
                    try
                    {
                        newContributionPercentage = (unitIncrements[this.consumedUnits] / 100.0f) * (float)(this.percentBlock < 0.000001 ? 0.000001 : this.percentBlock);
                    }
                    catch (IndexOutOfRangeException ioore)
                    {
                        // this means that the array is now full and so the
                        // percentage so just return 100%
                        return 100f;
                    }
                    return (newContributionPercentage);
                }
            }

            public override float PercentConsumed
            {
                get
                {
                    return ((float)consumedAmount / 100f) * (float)this.percentBlock;
                }
            }

            public override bool Done
            {
                get { return consumedUnits >= maxUnits; }
            }

            public override void dump()
            {
                System.Console.Write("UnequalWork maxUnits = " + maxUnits + " units = {");
                for (int i = 0; i < unitIncrements.Length; i++)
                {
                    System.Console.Write(" " + unitIncrements[i]);
                }
                System.Console.WriteLine("} consumed: " + consumedUnits);
            }

            public override void debugDump(String prefix)
            {
                System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
                prefix += "   ";
                System.Console.WriteLine(prefix + "maxUnits        = " + maxUnits);
                System.Console.WriteLine(prefix + "consumedUnits   = " + consumedUnits);
                System.Console.WriteLine(prefix + "percentBlock    = " + percentBlock);
                System.Console.WriteLine(prefix + "consumedAmount  = " + consumedAmount);
                System.Console.WriteLine(prefix + "unitIncrements  = ");
                prefix += "                  ";
                for (int i = 0; i < unitIncrements.Length; i++)
                {
                    System.Console.WriteLine(prefix + " [" + ApplicationContext.padString(i, 2) + "]=" + ApplicationContext.padString(unitIncrements[i], 2));
                }
                System.Console.WriteLine();
            }
        }

        /// <summary>
        /// Last texts accepted while work was running, stored even when the callback is held back
        /// by a delay.
        /// </summary>
        protected internal string progressText;
        protected internal string secondaryText;
        protected internal int progress = 0;
        /// <summary>
        /// Last percent sent with a refresh; consumeInternal compares against it so onUpdate fires
        /// only on a change, and terminateInternal sets it back to 0.
        /// </summary>
        private int currentProgress = 0;

        private bool showAnimation = true;
        private bool canceled = false;
        private SList workStack = new SList();
        private bool allowCancel = false;
        /// <summary>
        /// True from a delayed start until Run finishes its wait; while set, the start, text,
        /// update and terminate callbacks are skipped.
        /// </summary>
        private bool delayed = false;
        /// <summary>
        /// Starts true and is not changed here, so the summed percent is clamped to 0..100.
        /// </summary>
        private bool NO_ERRORS = true;
        private bool backgroundProcess = false;

        public BusyBodyItem()
        { }

        protected internal abstract void onUpdate();

        protected internal abstract void onSetProgressText(String text);
        protected internal abstract void onSetSecondaryText(String text);

        protected internal abstract void onStart();
        protected internal abstract void onTerminate();
        protected internal abstract void onAllowCancel(bool allowCancel);
        protected internal abstract void onCancel();
        protected internal abstract void onChangeDisplayAnimation(bool value);

        public virtual int PercentConsumed
        {
            get { return currentProgress; }
        }

        /// <summary>
        /// Calls onChangeDisplayAnimation only on an actual change.
        /// </summary>
        public virtual bool ShowAnimation
        {
            get { return showAnimation; }
            set
            {
                if (showAnimation != value)
                {
                    showAnimation = value;
                    onChangeDisplayAnimation(value);
                }
            }
        }

        public virtual String ProgressText
        {
            get { return progressText; }
            set
            {
                if (BusyBodyItem.enabled)
                    ProgressTextInternal = value;
            }
        }

        public virtual String SecondaryText
        {
            set
            {
                if (BusyBodyItem.enabled)
                    SecondaryTextInternal = value;
            }
        }

        /// <summary>
        /// The text is kept only while work is running and is otherwise dropped, but the cancel
        /// check throws even with no work. The callback runs after the lock is released, and not
        /// during a delay.
        /// </summary>
        public virtual String ProgressTextInternal
        {
            set
            {
                bool working = false;
                lock (this)
                {
                    if (canceled)
                        throw new UserCanceledOperationException();
                    if (this.Working)
                    {
                        working = true;
                        progressText = value;
                    }
                }
                if (working && !delayed)
                    onSetProgressText(value);
            }
        }

        public virtual String SecondaryTextInternal
        {
            set
            {
                bool working = false;
                lock (this)
                {
                    if (canceled)
                        throw new UserCanceledOperationException();
                    if (Working)
                    {
                        working = true;
                        secondaryText = value;
                    }
                }

                if (working && !delayed)
                    onSetSecondaryText(value);
            }
        }

        /// <summary>
        /// Unlike the text setters, has no cancel check and always calls onAllowCancel.
        /// </summary>
        public virtual bool AllowCancelInternal
        {
            set
            {
                lock (this)
                {
                    this.allowCancel = value;
                }
                onAllowCancel(value);
            }
        }

        public virtual bool Working
        {
            get
            {
                return !workStack.isEmpty();
            }
        }

        /// <summary>
        /// Monitor.Wait releases the lock for up to 500 ms; a Pulse from terminateInternal during
        /// that wait ends it early. Afterwards a refresh is sent only if work is still running and
        /// the last reported progress (currentProgress) is under 50. delayed is cleared in every
        /// case, so later callbacks go through.
        /// </summary>
        public virtual void Run()
        {
            bool doUpdate = false;
            lock (this)
            {
                try
                {
                    System.Threading.Monitor.Wait(this, TimeSpan.FromMilliseconds(500));
                }
                catch (System.Threading.ThreadInterruptedException timrEx)
                { }

               if ((!workStack.isEmpty())
                   && (PercentConsumed < 50))
                   doUpdate = true;

                delayed = false;
            }
            if (doUpdate)
                onUpdate();
        }

        /// <summary>
        /// Same extrapolation as the singleton tracker: 10 of 40 done after 3600000 ms gives
        /// 14400000 - 3600000 = 10800000, so 10801 seconds, shown as 3 h 0 min 1 s. The text goes
        /// through SecondaryTextInternal, so it is kept only while work is running, and a recorded
        /// cancel throws.
        /// </summary>
        public virtual void calculateTimeLeft(long workDone, long totalWork, long elapsedTime, String postfixText)
        {
            if (BusyBodyItem.enabled)
            {
                if (workDone > 0)
                {
                    long timeLeft = ((elapsedTime * totalWork) / workDone) - (elapsedTime);
                    timeLeft = timeLeft / 1000 + 1;
                    long hoursLeft = timeLeft / 3600; timeLeft = timeLeft % 3600;
                    long minutesLeft = timeLeft / 60; timeLeft = timeLeft % 60;

                    if (hoursLeft > 0)
                        SecondaryTextInternal = LString.getLocalizedString("CORE_EST_TIME_REMAINING_HMS", new object[] { hoursLeft, minutesLeft, timeLeft, postfixText });
                    else if (minutesLeft > 0)
                        SecondaryTextInternal = LString.getLocalizedString("CORE_EST_TIME_REMAINING_MS", minutesLeft, (timeLeft), postfixText);
                    else if (timeLeft > 1)
                        SecondaryTextInternal = LString.getLocalizedString("CORE_EST_TIME_REMAINING_S", (timeLeft), postfixText);
                    else
                        SecondaryTextInternal = LString.getLocalizedString("CORE_EST_TIME_REMAINING_1_S", postfixText);

                }
            }
        }

        public virtual void consume()
        {
            if (BusyBodyItem.enabled)
                consumeInternal(1);
        }

        public virtual void consume(int units)
        {
            if (BusyBodyItem.enabled)
                consumeInternal(units);
        }

        public virtual void consume(long units)
        {
            if (BusyBodyItem.enabled)
                consumeInternal(units);
        }

        public virtual void debugDump(String prefix)
        {
            System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
            prefix += "   ";
            System.Console.WriteLine(prefix + "progress         = " + progress);
            System.Console.WriteLine(prefix + "currentProgress  = " + currentProgress);
            System.Console.WriteLine(prefix + "workStack.size() = " + workStack.size());

            int counter = 0;
            ForwardIterator fItr = workStack.start();
            while (fItr.hasMoreElements())
            {
                Work someWork = (Work)fItr.@get();
                System.Console.WriteLine(prefix + "   [" + ApplicationContext.padString(counter, 2) + "] ... ");
                someWork.debugDump(prefix + "      ");
                counter++;
                fItr.advance();
            }
        }

        /// <summary>
        /// The counter is static and shared by all items, so nested disable calls need as many
        /// enable calls.
        /// </summary>
        public virtual void disable()
        {
            disabledCounter++;
            BusyBodyItem.enabled = false;
        }

        public virtual void enable()
        {
            disabledCounter--;
            if (disabledCounter <= 0)
            {
                disabledCounter = 0;
                BusyBodyItem.enabled = true;
            }
        }

        public virtual void reset()
        {
            if (BusyBodyItem.enabled)
                resetInternal();
        }

        public virtual void setAllowCancel(bool allowCancel)
        {
            if (BusyBodyItem.enabled)
                AllowCancelInternal = allowCancel;
        }

        public virtual void setCanceled()
        {
            if (BusyBodyItem.enabled)
                setCanceledInternal();
        }

        /// <summary>
        /// False while disabled even if a cancel was recorded.
        /// </summary>
        public virtual bool getCanceled()
        {
            return ((BusyBodyItem.enabled) && getCanceledInternal());
        }

        public virtual void start(long maxUnits)
        {
            if (BusyBodyItem.enabled)
                startInternal(maxUnits);
        }

        public virtual void start(int[] percentIncrements)
        {
            if (BusyBodyItem.enabled)
                startInternal(percentIncrements);
        }

        public virtual void delayedStart(long maxUnits)
        {
            if (BusyBodyItem.enabled)
                delayedStartInternal(maxUnits);
        }

        public virtual void delayedStart(int[] percentIncrements)
        {
            if (BusyBodyItem.enabled)
                delayedStartInternal(percentIncrements);
        }

        public virtual void stop()
        {
            if (BusyBodyItem.enabled)
                stopInternal();
        }

        public virtual void terminate()
        {
            if (BusyBodyItem.enabled)
                terminateInternal();
        }

        /// <summary>
        /// Units go to the top work only. The percent is recomputed only when that work reports a
        /// step. onUpdate fires only when the result differs from currentProgress and no delay is
        /// active, so EqualWork(1000, 100) with step 10 refreshes at most once per 10 units.
        /// </summary>
        public void consumeInternal(long units)
        {
            bool updateConsumed = false;
            int consumed = currentProgress;
            bool result = false;
            bool found = false;
            lock (this)
            {
                if (canceled)
                    throw new UserCanceledOperationException();
                if (!workStack.isEmpty())
                {
                    result = ((Work)(workStack.back())).consume(units);
                    updateConsumed = true;
                    if (result)
                    {
                        consumed = this.getPercentConsumedInternal();
                    }
                }
            }
            if ((updateConsumed && !delayed) && (result) && (consumed != currentProgress))
            {
                currentProgress = consumed;
                onUpdate();
            }
        }

        /// <summary>
        /// Same summing as the singleton tracker, truncated to int after each record, so an outer
        /// block at 20 plus a nested block at 1.6 gives 21.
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

                // this is in a non-exception block because the busy body is not
                // really the best place to check for these types of ranges
                // that need to be checked. Work queues greater than the max can
                // exist and it can take a long time to complete.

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
        /// Drops every work record without touching the cancel flag or currentProgress; the refresh
        /// is skipped during a delay.
        /// </summary>
        public void resetInternal()
        {
            lock (this)
            {
                workStack = new SList();
            }
            if (!delayed)
                onUpdate();
        }

        /// <summary>
        /// Only the outermost start sends onStart, and not during a delay; a nested start takes the
        /// parent's SubPercentage as its block.
        /// </summary>
        public void startInternal(long maxUnits)
        {
            bool sendStart = false;
            lock (this)
            {
                if (canceled)
                    throw new UserCanceledOperationException();
                if (workStack.isEmpty())
                {
                    sendStart = true;
                    workStack.add(new EqualWork(maxUnits, 100f));
                }
                else
                {
                    Work work = (Work)(workStack.back());
                    workStack.add(new EqualWork(maxUnits, work.SubPercentage));
                }
            }

            if ((!delayed) && (sendStart))
                onStart();
        }

        /// <summary>
        /// Any exception in this block falls back to equal steps with one unit per increment: an
        /// unbalanced increment array, a recorded cancel or one from onStart. A cancel is raised
        /// again there, since the flag stays set.
        /// </summary>
        public void startInternal(int[] percentIncrements)
        {
            try
            {
                bool sendStart = false;
                lock (this)
                {
                    if (canceled)
                        throw new UserCanceledOperationException();
                    if (workStack.isEmpty())
                    {
                        sendStart = true;
                        workStack.add(new UnequalWork(percentIncrements, 100));
                    }
                    else
                    {
                        Work work = (Work)(workStack.back());
                        workStack.add(new UnequalWork(percentIncrements, work.SubPercentage));
                    }
                }

                if ((!delayed) && (sendStart))
                    onStart();
            }
            catch (Exception e)
            {
                startInternal(percentIncrements.Length);
            }
        }


        /// <summary>
        /// Sets up the delay only for an outermost start; a nested delayed start behaves as a plain
        /// start. The item is passed to assignThreadTo before the work is pushed.
        /// </summary>
        public void delayedStartInternal(long maxUnits)
        {
            lock (this)
            {
                if (workStack.isEmpty())
                {
                    this.delayed = true;
                    ApplicationContext.assignThreadTo(this, "Progress Delay", 4);
                }
            }
            this.startInternal(maxUnits);
        }

        public void delayedStartInternal(int[] percentIncrements)
        {
            lock (this)
            {
                if (workStack.isEmpty())
                {
                    this.delayed = true;
                    ApplicationContext.assignThreadTo(this, "Progress Delay", 4);
                }
            }
            this.startInternal(percentIncrements);
        }


        /// <summary>
        /// Pops the top work; popping the last one calls terminateInternal directly rather than the
        /// enabled-checked terminate.
        /// </summary>
        public void stopInternal()
        {
            bool doTerminate = false;
            lock (this)
            {
                if (!workStack.isEmpty())
                {
                    workStack.popBack();
                    if (workStack.isEmpty())
                        doTerminate = true;
                }
            }

            if (doTerminate)
                terminateInternal();
        }

        /// <summary>
        /// Clears the stack and the cancel flag so the next start begins fresh, and Pulse wakes Run
        /// if it is waiting. onAllowCancel(false) is sent every time, while onTerminate is skipped
        /// during a delay, matching the skipped onStart.
        /// </summary>
        public void terminateInternal()
        {
            lock (this)
            {
                this.canceled = false;
                workStack.clear();
                this.allowCancel = false;
                System.Threading.Monitor.Pulse(this);
                currentProgress = 0;
            }
            onAllowCancel(false);
            if (!delayed)
                onTerminate();
        }

        /// <summary>
        /// Only records the cancel; the running work stops at its next consume, start or text call,
        /// which throws.
        /// </summary>
        public void setCanceledInternal()
        {
            lock (this)
            {
                canceled = true;
            }
            onCancel();
        }

        public bool getCanceledInternal()
        {
            lock (this)
            {
                return canceled;
            }
        }

        public virtual void setIsBackgroundProcess(bool value)
        {
            backgroundProcess = value;
        }

        public virtual bool IsBackgroundProcess()
        {
            return backgroundProcess;
        }

        protected internal bool getAllowCancel()
        {
            return this.allowCancel;
        }
    }
}
