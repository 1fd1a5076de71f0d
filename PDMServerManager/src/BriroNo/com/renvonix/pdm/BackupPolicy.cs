/*
 * Holds a once-per-day backup setting plus three retention rules, and turns them into the set of
 * backup times to keep around an anchor date. getRetainedDays starts from the anchor and adds the
 * last N days, the selected weekdays of the last N Sunday-based weeks and of the current week
 * before the anchor, and the selected month days of the last N months and of the current month up
 * to the anchor's day. toCommaDelimitedString and fromStringTokens write and read one fixed token
 * order, so a change to one must be mirrored in the other.
 */
using BriroNo.com.renvonix.resources;
using System;
using System.Collections.Generic;

namespace BriroNo.com.renvonix.pdm
{

    // backup policy
    public class BackupPolicy
    {
        private const int BACKUP_POLICY_SCHEMA_VERSION_1 = 1;
        /// <summary>
        /// Day value beyond any real month day, used in retainedMonthDays to mean the last day of
        /// whichever month is processed, e.g. 29 for February 2024 and 31 for December.
        /// </summary>
        private const int END_OF_MONTH = 32;

        // when (once per day)
        private bool bDoBackup = false;
        /// <summary>
        /// Only hours and minutes survive serialization; seconds are dropped on a round trip.
        /// </summary>
        private TimeSpan backupTime = new TimeSpan(0, 0, 0);

        // keep daily backups - keep last N days
        private bool bRetainDaily = false;
        private int numDaysRetained;
        
        // keep weekly backups - keep last N weeks on designated days of the week
        private bool bRetainWeekly = false;
        private int numWeeksRetained;
        /// <summary>
        /// Sets, so adding the same day twice has no effect; their iteration order decides the
        /// order of values in the serialized string.
        /// </summary>
        private HashSet<DayOfWeek> retainedWeekDays = new HashSet<DayOfWeek>();

        // keep monthly backups - keep last N months on designated days of the month
        private bool bRetainMonthly = false;
        private int numMonthsRetained;
        private HashSet<int> retainedMonthDays = new HashSet<int>();

        public BackupPolicy(string serializedString)
        {
        }

        /// <summary>
        /// Starts with every rule switched off, one unit retained per rule and no weekdays or month
        /// days selected.
        /// </summary>
        public BackupPolicy()
        {
            this.numDaysRetained = 1;

            this.numWeeksRetained = 1;

            this.numMonthsRetained = 1;

        }

        // given a target (anchor) date, get the list of date values for each of the days that would be retained
        // according to this backup policy 
        public HashSet<DateTime> getRetainedDays(DateTime targetDateTime, bool bDebug = false)
        {
            HashSet<DateTime> retainedDays = new HashSet<DateTime>();

            // Rebuilt from whole fields to drop fractions of a second, so the anchor and every
            // time derived from it carry the same whole-second time of day and match as set
            // members.
            DateTime anchorDateTime = new DateTime(targetDateTime.Year, targetDateTime.Month, targetDateTime.Day, targetDateTime.Hour, targetDateTime.Minute, targetDateTime.Second);
            // The anchor itself is always retained, even with every rule off.
            retainedDays.Add(anchorDateTime);

            // add daily backups if policy dictates
            if (RetainDaily)
            {
                // add last N days retained (excludes the anchor day itself)
                for (int day = NumDaysRetained; day > 0; day--)
                {
                    // Example: anchor Wed 10 Jan 2024 14:00 with NumDaysRetained 3 adds 7, 8 and 9
                    // Jan at 14:00; zero or a negative count adds nothing.
                    DateTime dateTimeRetained = anchorDateTime.AddDays(-day);
                    retainedDays.Add(dateTimeRetained);
                }
            }

            // add weekly backups if policy dictates, and if any week days are selected
            if (RetainWeekly && retainedWeekDays.Count > 0)
            {
                // get to "first" day of week for target datetime
                DayOfWeek targetDayOfWeek = anchorDateTime.DayOfWeek;
                // DayOfWeek numbers Sunday as 0, so weeks run Sunday to Saturday: for Wed 10 Jan
                // 2024 this subtracts 3 and lands on Sun 7 Jan, keeping the anchor's time.
                DateTime firstDateOfWeek = anchorDateTime.AddDays(-(int)targetDayOfWeek);

                for (int week = 1; week <= NumWeeksRetained; week++)
                {
                    // Example with Friday selected and NumWeeksRetained 2: the weeks starting 31
                    // Dec and 24 Dec give Fri 5 Jan and Fri 29 Dec.
                    DateTime firstDateOfPreviousWeek = firstDateOfWeek.AddDays(-week * 7);

                    foreach (DayOfWeek dow in retainedWeekDays)
                    {
                        DateTime dateTimeRetained = firstDateOfPreviousWeek.AddDays((int)dow);
                        retainedDays.Add(dateTimeRetained);
                    }
                }

                // also add backup for any selected day of week in "this" week
                // that precedes the target date
                foreach(DayOfWeek dow in retainedWeekDays)
                {
                    DateTime dateTimeRetained = firstDateOfWeek.AddDays((int)dow);
                    // Strictly earlier only: Fri 12 Jan lies after a Wednesday anchor and is
                    // skipped, and the anchor's own weekday adds nothing new because the anchor is
                    // already in the set.
                    if (dateTimeRetained < anchorDateTime)
                    {
                        retainedDays.Add(dateTimeRetained);
                    }

                }

            }

            // add monthly backups if policy dictates, and if any month days are selected
            if (RetainMonthly && retainedMonthDays.Count > 0)
            {
                // add the retained days from the previous N months
                for (int month = NumMonthsRetained; month > 0; month--)
                {
                    // AddMonths keeps the anchor's day, clamped to the end of a shorter month;
                    // only its year and month are used below.
                    DateTime firstDateOfPreviousMonth = anchorDateTime.AddMonths(-month);
                    int daysInPreviousMonth = DateTime.DaysInMonth(firstDateOfPreviousMonth.Year, firstDateOfPreviousMonth.Month);

                    foreach (int dayRetained in retainedMonthDays)
                    {
                        // Days the month lacks are skipped rather than clamped, e.g. day 30 in
                        // February; a value below 1 passes this test and makes the DateTime
                        // constructor throw ArgumentOutOfRangeException.
                        if (dayRetained != END_OF_MONTH && dayRetained <= daysInPreviousMonth)
                        {
                            DateTime dateTimeRetained = new DateTime(firstDateOfPreviousMonth.Year, firstDateOfPreviousMonth.Month, dayRetained, anchorDateTime.Hour, anchorDateTime.Minute, anchorDateTime.Second);
                            retainedDays.Add(dateTimeRetained);
                        }

                        if (dayRetained == END_OF_MONTH)
                        {
                            // special case end of month - use last day of month
                            DateTime dateTimeRetained = new DateTime(firstDateOfPreviousMonth.Year, firstDateOfPreviousMonth.Month, daysInPreviousMonth, anchorDateTime.Hour, anchorDateTime.Minute, anchorDateTime.Second);
                            // Example: anchor 10 Jan 2024, NumMonthsRetained 1 and days {15, 32}
                            // yield 15 Dec 2023 and 31 Dec 2023, both at the anchor's time.
                            retainedDays.Add(dateTimeRetained);
                        }



                    }
                }

                // add the retained days from the remainder of "this" month
                foreach (int dayRetained in retainedMonthDays)
                {
                    // In the anchor's month only days on or before the anchor's day are added, and
                    // END_OF_MONTH is never added here; in the example above 15 falls after 10
                    // Jan, so nothing is added.
                    if (dayRetained != END_OF_MONTH && dayRetained <= anchorDateTime.Day)
                    {
                        DateTime dateTimeRetained = new DateTime(anchorDateTime.Year, anchorDateTime.Month, dayRetained, anchorDateTime.Hour, anchorDateTime.Minute, anchorDateTime.Second);
                        retainedDays.Add(dateTimeRetained);
                        continue;
                    }
                }
            }
            if (bDebug)
            {
                List<DateTime> sortedRetainedDays = new List<DateTime>(retainedDays);
                sortedRetainedDays.Sort();
                int nLine = 1;
                foreach (DateTime day in sortedRetainedDays)
                {
                    nLine++;
                }
            }

            return retainedDays;
        }

        // properties



        public bool DoBackup
        {
            get
            {
                return this.bDoBackup;
            }
            set
            {
                this.bDoBackup = value;
            }
        }

        public TimeSpan BackupTime
        {
            get
            {
                return this.backupTime;
            }
            set
            {
                this.backupTime = value;
            }
        }

        public bool RetainDaily
        {
            get
            {
                return this.bRetainDaily;
            }
            set
            {
                this.bRetainDaily = value;
            }
        }

        public int NumDaysRetained
        {
            get
            {
                return this.numDaysRetained;
            }
            set
            {
                this.numDaysRetained = value;
            }
        }

        public bool RetainWeekly
        {
            get
            {
                return this.bRetainWeekly;
            }
            set
            {
                this.bRetainWeekly = value;
            }
        }


        public int NumWeeksRetained
        {
            get
            {
                return this.numWeeksRetained;
            }
            set
            {
                this.numWeeksRetained = value;
            }
        }

        public bool RetainMonthly
        {
            get
            {
                return this.bRetainMonthly;
            }
            set
            {
                this.bRetainMonthly = value;
            }
        }


        public int NumMonthsRetained
        {
            get
            {
                return this.numMonthsRetained;
            }
            set
            {
                this.numMonthsRetained = value;
            }

        }

        public void addDayOfWeekRetained(DayOfWeek targetDayOfWeek)
        {
            this.retainedWeekDays.Add(targetDayOfWeek);
        }

        public void removeDayOfWeekRetained(DayOfWeek targetDayOfWeek)
        {
            this.retainedWeekDays.Remove(targetDayOfWeek);
        }

        public void addDayOfMonthRetained(int targetDayOfMonth)
        {
            this.retainedMonthDays.Add(targetDayOfMonth);
        }

        public void removeDayOfMonthRetained(int targetDayOfMonth)
        {
            this.retainedMonthDays.Remove(targetDayOfMonth);
        }

        public HashSet<DayOfWeek> RetainedWeekDays
        {
            get
            {
                return this.retainedWeekDays;
            }
        }

        public HashSet<int> RetainedMonthDays
        { 
            get
            {
                return this.retainedMonthDays;
            }
        }

        /* Serialization */

        public string toCommaDelimitedString(int backupPolicySchemaVersion)
        {
            string returnString = "";

            // version of schema is somewhat redundant, as the schema governs the presence and ordering of the various tokens.
            // Changing the schema would require a change to this method

            if (backupPolicySchemaVersion != BACKUP_POLICY_SCHEMA_VERSION_1)
            {
                // Any schema version other than 1 produces an empty string.
                return returnString;
            }

            // true/false
            returnString += (bDoBackup ? "1," : "0,");

            // single numbers
            returnString += this.backupTime.Hours + ",";
            returnString += this.backupTime.Minutes + ",";

            // true/false
            returnString += (bRetainDaily ? "1," : "0,");

            // single numbers
            returnString += this.numDaysRetained + ",";

            // true/false
            returnString += (bRetainWeekly ? "1," : "0,");

            // single numbers
            returnString += this.numWeeksRetained + ",";

            // variable length list
            returnString += this.retainedWeekDays.Count + ",";
            // Each list is written as its count followed by that many values, which is how the
            // reader knows where the list ends.
            foreach (DayOfWeek dayOfWeek in this.retainedWeekDays)
            {
                int dowAsInt = (int)dayOfWeek;
                returnString += dowAsInt + ",";
            }

            // true/false
            returnString += (bRetainMonthly ? "1," : "0,");

            // single numbers
            returnString += this.numMonthsRetained + ",";

            // variable length list
            returnString += this.retainedMonthDays.Count;
            // The last list gets no trailing comma, since its count is written bare and each value
            // is prefixed; e.g. backup on at 02:30, daily on 7, weekly off 1 with no weekdays,
            // monthly on 3 with {1, 32} gives 1,2,30,1,7,0,1,0,1,3,2,1,32.
            foreach (int dayOfMonth in this.retainedMonthDays)
            {
                returnString += "," + dayOfMonth;
            }

            return returnString;
        }

        public static BackupPolicy fromCommaDelimitedString(int backupPolicySchemaVersion, string backupPoliciesString)
        {
            int nextTokenIndex;
            // A null string throws here, outside the parser's try block; the index after the last
            // token read is discarded.
            String[] tokens = backupPoliciesString.Split(',');
            return BackupPolicy.fromStringTokens(backupPolicySchemaVersion, tokens, 0, out nextTokenIndex);
        }

        public static BackupPolicy fromStringTokens(int backupPolicySchemaVersion, String[] tokens, int startTokenIndex, out int nextTokenIndex)
        {
            // Reads from startTokenIndex onward so a policy can sit inside a larger token array;
            // nextTokenIndex tells the caller where the following data begins.
            int tokenIndex = startTokenIndex;
            nextTokenIndex = tokenIndex;

            BackupPolicy policy = null;

            try
            {
                // For any other version no token is read: the result is null and nextTokenIndex
                // equals startTokenIndex.
                if (backupPolicySchemaVersion == BACKUP_POLICY_SCHEMA_VERSION_1)
                {
                    policy = new BackupPolicy();

                    // true/false
                    int nBackupEnabled = int.Parse(tokens[tokenIndex++]);
                    // Any nonzero value counts as true, not only 1.
                    policy.DoBackup = (nBackupEnabled == 0 ? false : true);

                    // single number
                    int hoursBackupTime = int.Parse(tokens[tokenIndex++]);
                    int minutesBackupTime = int.Parse(tokens[tokenIndex++]);

                    // TimeSpan normalizes out-of-range parts, so hours 25 becomes one day and one
                    // hour rather than an error.
                    policy.BackupTime = new TimeSpan(hoursBackupTime, minutesBackupTime, 0);

                    // true/false
                    int nRetainDaily = int.Parse(tokens[tokenIndex++]);
                    policy.RetainDaily = (nRetainDaily == 0 ? false : true);

                    // single number
                    int numDaysToRetain = int.Parse(tokens[tokenIndex++]);
                    policy.NumDaysRetained = numDaysToRetain;

                    // true/false
                    int nRetainWeekly = int.Parse(tokens[tokenIndex++]);
                    policy.RetainWeekly = (nRetainWeekly == 0 ? false : true);

                    // single number
                    int numWeeksToRetain = int.Parse(tokens[tokenIndex++]);
                    policy.NumWeeksRetained = numWeeksToRetain;

                    // variable length list
                    int numWeekDaysToRetain = int.Parse(tokens[tokenIndex++]);
                    for (int nRetainedWeekDay = 0; nRetainedWeekDay < numWeekDaysToRetain; nRetainedWeekDay++)
                    {
                        int dayOfWeekRetained = int.Parse(tokens[tokenIndex++]);
                        // The cast does not check range, so values outside 0 to 6 are stored as
                        // they are.
                        DayOfWeek targetDayOfWeek = (DayOfWeek)dayOfWeekRetained;
                        policy.addDayOfWeekRetained(targetDayOfWeek);
                    }

                    // true/false
                    int nRetainMonthly = int.Parse(tokens[tokenIndex++]);
                    policy.RetainMonthly = (nRetainMonthly == 0 ? false : true);


                    // single number
                    int numMonthsRetained = int.Parse(tokens[tokenIndex++]);
                    policy.NumMonthsRetained = numMonthsRetained;


                    // variable length list
                    int numMonthDaysToRetain = int.Parse(tokens[tokenIndex++]);
                    for (int nRetainedMonthDay = 0; nRetainedMonthDay < numMonthDaysToRetain; nRetainedMonthDay++)
                    {
                        
                        int dayOfMonthRetained = int.Parse(tokens[tokenIndex++]);
                        policy.addDayOfMonthRetained(dayOfMonthRetained);
                    }



                }
            }
            catch 
            {
                // A bad number (FormatException or OverflowException) or too few tokens
                // (IndexOutOfRangeException) discards the whole policy.
                policy = null;
            }

            // tokenIndex is advanced before each array access, so after a failure this points just
            // past the token that failed rather than back at the start.
            nextTokenIndex = tokenIndex;

            return policy;

        }

    }

}
