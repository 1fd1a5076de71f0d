/*
 * Exercises each job of the server manager end to end against the WelviZa service and the files
 * kept under the fixture's root folder. Every test goes through the shared fixture: its Ensure
 * methods put the service or a named safe into a known state, and Drive and Run open a page or
 * command, hand the opened form to an optional callback that fills and submits it, and name the
 * condition the test expects next. Results are read back from the service status, the manager's
 * message list, ServerUtility's manifest and policy store, and files on disk. State lives in the
 * shared service and its files, so each test sets up its own preconditions instead of relying on
 * test order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using BriroNo.com.renvonix.pdm;
using Microsoft.Data.Sqlite;
using Xunit;
using static Manager.Tests.ManagerFixture;

namespace Manager.Tests
{
    /// <summary>One test per job of the manager, run against the real server (WelviZa).</summary>
    [Collection("Manager")]
    public class ManagerJobTests
    {
        /// <summary>
        /// Fixture supplied by xUnit through the constructor for the Manager collection; every test
        /// reaches the service, the page and the message list through it.
        /// </summary>
        private readonly ManagerFixture m;

        public ManagerJobTests(ManagerFixture fixture)
        {
            m = fixture;
        }

        [Fact]
        public void StartStopRestartChangeTheServerAndThePageShowsIt()
        {
            Assert.True(m.AppContext.trayIcon.Visible);
            Assert.True(m.Ui(() => m.Page.Visible));
            // Starts from a stopped service so that the start button has a change to make.
            m.EnsureStopped();
            m.Drive(() => Click(m.Page, "startServerBtn"), () => m.StatusText == "Running");
            Assert.Equal(ServiceControllerStatus.Running, m.Status);
            // Restart counts as done only when the status reads Running and the start button is
            // disabled; the status alone was already Running before the click, so it would hold at
            // once.
            m.Drive(() => Click(m.Page, "restartServerBtn"), () => m.StatusText == "Running" && !Field<Button>(m.Page, "startServerBtn").Enabled);
            m.Drive(() => Click(m.Page, "stopServerBtn"), () => m.StatusText == "Offline");
            Assert.Equal(ServiceControllerStatus.Stopped, m.Status);
            // a stopped server is set to start on demand (sc config WelviZa start= demand)
            Assert.Equal("demand", File.ReadAllText(Path.Combine(m.Root, "services", "WelviZa", "start")).Trim());
        }

        [Fact]
        public void CreateSafePostsToTheServerAndRefusesADuplicate()
        {
            // The create job posts to the server, so the service has to be running first.
            m.EnsureRunning();
            m.CreateSafe("Drawings");
            Assert.Contains("Drawings", m.SafeListNames());
            // The duplicate is refused without an exception: the refusal shows only as the newest
            // entry in the message list.
            m.CreateSafe("Drawings");
            Assert.Equal("A safe with this name already exists.", m.Messages.Last());
        }

        [Fact]
        public void BackupNowWritesTheBackupAndRestoreBringsItBack()
        {
            // The returned info's Guid is what later locates the safe's folder and its manifest
            // entry.
            PdmSafeInfo safe = m.EnsureSafe("Parts");
            m.EnsureStopped();
            string location = Path.Combine(m.Root, "backup-now");
            // Opens the backup command for this safe; the callback sets the target folder and
            // invokes the OK handler directly, and the step ends once no BackupNowPage is open.
            m.Run(page => CommandFactory.Singleton.newBackupNowCommand(page), () => !IsOpen<BackupNowPage>(), form =>
            {
                Field<TextBox>(form, "backupLocationTextBox").Text = location;
                Call(form, "okButton_Click", form, EventArgs.Empty);
            }, safe);
            // The file name starts with Backup_ and the safe name and ends in a part the wildcard
            // matches; Single fails on zero files as well as on several.
            string backup = Directory.GetFiles(location, "Backup_Parts_*.AD_PDM_BKP").Single();
            // The backup is a zip archive that must hold a manifest entry at its root.
            using (ZipArchive zip = ZipFile.OpenRead(backup))
                Assert.Contains(zip.Entries, x => x.FullName == "backup_manifest.json");

            // the safe is lost, then restored from its backup
            Directory.Delete(ServerUtility.GetSafeDirectory(safe.Guid).FullName, true);
            // The safe's entry is also dropped from the safes manifest, so after the folder delete
            // the server keeps no trace of it and the restore has to bring back both.
            PdmServerManifest manifest = ServerUtility.GetSafesManifest();
            manifest.Safes = manifest.Safes.Where(x => x.Guid != safe.Guid).ToArray();
            ServerUtility.WriteManifest(ServerUtility.GetSafeManifestPath(), manifest);
            // The restore form takes the backup file itself rather than a folder, and it is
            // submitted through its OK button instead of a direct handler call.
            m.Run(page => CommandFactory.Singleton.newRestoreSafeCommand(page), () => !IsOpen<RestorePage>(), form =>
            {
                Field<TextBox>(form, "backupLocationTextBox").Text = backup;
                Click(form, "okBtn");
            });
            Assert.Equal("The safe was restored.", m.Messages.Last());
            Assert.Contains("Parts", m.SafeListNames());
            // GetSafeDirectory gives null for a missing safe (the delete test asserts that), so a
            // non-null result means the folder came back.
            Assert.NotNull(ServerUtility.GetSafeDirectory(safe.Guid));
        }

        [Fact]
        public void ScheduledBackupRunsAtItsTimeAndKeepsTheSetNumber()
        {
            PdmSafeInfo safe = m.EnsureSafe("Schedule");
            m.EnsureRunning();
            string location = Path.Combine(m.Root, "scheduled");
            // Four stale backups dated one to four days back give the retention rule files to
            // prune.
            Directory.CreateDirectory(location);
            // older backups of the last four days
            for (int day = 1; day <= 4; day++)
            {
                string old = Path.Combine(location, "Backup_Schedule_old" + day + ".AD_PDM_BKP");
                File.WriteAllText(old, "");
                File.SetLastWriteTime(old, DateTime.Now.AddDays(-day));
            }
            // the policy keeps whole minutes: not too close to the next one
            if (DateTime.Now.Second > 45)
                System.Threading.Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            // Schedules for the next minute: for example a start at 12:15:50 waits until 12:16:01,
            // and the backup time becomes 12:17, just under a minute ahead.
            DateTime at = DateTime.Now.AddMinutes(1);
            // The page is opened directly rather than through a command, and the step ends when it
            // closes after OK.
            m.Drive(() => new ScheduleBackupPage(m.Page).Show(), () => !IsOpen<ScheduleBackupPage>(), form =>
            {
                ComboBox safes = Field<ComboBox>(form, "safeCombo");
                // The safe is chosen by its combo text; FindIndex gives -1 if no item reads
                // Schedule.
                safes.SelectedIndex = safes.Items.Cast<ServerUtility.ComboboxItem>().ToList().FindIndex(x => x.Text == "Schedule");
                Field<TextBox>(form, "backupLocationTextBox").Text = location;
                CheckBox doBackup = Field<CheckBox>(form, "performBackupCheck");
                doBackup.Checked = true;
                // After setting the box, the form's check handler is invoked by name through Call.
                Call(form, "onPerformBackupChecked", doBackup, EventArgs.Empty);
                // Only hour and minute matter; the date part is arbitrary and seconds are zero to
                // match the whole-minute time the policy stores.
                Field<DateTimePicker>(form, "startTimePicker").Value = new DateTime(2000, 1, 1, at.Hour, at.Minute, 0);
                CheckBox daily = Field<CheckBox>(form, "dailyCheck");
                daily.Checked = true;
                Call(form, "onDailyChecked", daily, EventArgs.Empty);
                // Two older days are kept next to the new backup.
                Field<NumericUpDown>(form, "numDaysUpDown").Value = 2;
                Click(form, "okBtn");
            });
            // The stored policy is found by the safe's Guid; Single fails if none or several
            // match.
            BackupPolicy policy = ServerUtility.BackupPolicies.Single(x => x.Key == new Guid(safe.Guid)).Value;
            Assert.True(policy.DoBackup && policy.RetainDaily);
            Assert.Equal(new TimeSpan(at.Hour, at.Minute, 0), policy.BackupTime);

            // the scheduler stops the server, backs up, keeps today's and two older days, restarts
            m.Drive(() => { }, () => Directory.GetFiles(location).Length == 3 && m.Status == ServiceControllerStatus.Running, seconds: 150);
            // The old file names have no hyphen, so this pattern matches only the new backup,
            // which must exist exactly once.
            Assert.Single(Directory.GetFiles(location, "Backup_Schedule_*-*.AD_PDM_BKP"));
        }

        [Fact]
        public void ScheduleBackupsOpensWithNoSafeAndStaysOpenWithoutALocation()
        {
            // Hides the safes manifest so the page opens with no safe to offer; its text is kept
            // to write back in finally.
            string manifest = ServerUtility.GetSafeManifestPath();
            string saved = File.Exists(manifest) ? File.ReadAllText(manifest) : null;
            if (saved != null)
                File.Delete(manifest);
            try
            {
                int before = m.Messages.Count;
                m.Drive(() =>
                {
                    // Opening with no manifest may throw; its message is recorded, so the step's
                    // condition, a new message, holds either way.
                    try { new ScheduleBackupPage(m.Page).Show(); }
                    catch (Exception e) { m.Messages.Add(e.Message); }
                }, () => m.Messages.Count > before, form =>
                {
                    // An empty location must be refused with a message while the form stays open.
                    Field<TextBox>(form, "backupLocationTextBox").Text = "";
                    Click(form, "okBtn");
                });
                Assert.Equal("Please select a valid location.", m.Messages.Last());
                Assert.True(m.Ui(() => IsOpen<ScheduleBackupPage>()));
            }
            finally
            {
                // Closes every page left open so later tests find none; ToArray takes a copy
                // first, because closing a form changes OpenForms during the loop.
                m.Ui(() => { foreach (ScheduleBackupPage page in Application.OpenForms.OfType<ScheduleBackupPage>().ToArray()) page.Close(); });
                if (saved != null)
                    File.WriteAllText(manifest, saved);
            }
        }

        [Fact]
        public void DeactivateReactivateAndDeleteEditTheManifest()
        {
            PdmSafeInfo safe = m.EnsureSafe("Archive");
            m.EnsureRunning();
            // The pid is recorded so the deactivation below can be seen to restart a running
            // service: that step waits for Running under a different pid.
            int pid = ServerPid();
            m.Run(page => CommandFactory.Singleton.newDeactivateSafeCommand(page), () => m.Status == ServiceControllerStatus.Running && ServerPid() != pid, safe: safe);
            Assert.Equal(SafeState.InActive, FindSafe("Archive").State);
            // The safe's state has changed, so a fresh FindSafe result is passed as the target.
            m.Run(page => CommandFactory.Singleton.newReactivateSafeCommand(page), () => FindSafe("Archive").State == SafeState.Active, safe: FindSafe("Archive"));

            // With the service stopped, deactivation is checked through the manifest state alone.
            m.EnsureStopped();
            m.Run(page => CommandFactory.Singleton.newDeactivateSafeCommand(page), () => FindSafe("Archive").State == SafeState.InActive, safe: FindSafe("Archive"));
            m.Run(page => CommandFactory.Singleton.newDeleteSafeCommand(page), () => FindSafe("Archive") == null, safe: FindSafe("Archive"));
            Assert.Null(ServerUtility.GetSafeDirectory(safe.Guid));
            Assert.DoesNotContain("Archive", m.SafeListNames());
        }

        /// <summary>
        /// Reads the service's process id from the pid file under the fixture's services folder;
        /// int.Parse throws if the file holds anything but a number.
        /// </summary>
        private int ServerPid()
        {
            return int.Parse(File.ReadAllText(Path.Combine(m.Root, "services", "WelviZa", "pid")));
        }

        [Fact]
        public void ExportMetadataWritesTheSafesMetadataFile()
        {
            PdmSafeInfo safe = m.EnsureSafe("Metadata");
            m.EnsureStopped();
            string file = Path.Combine(m.Root, "export", "parts.AD_PDM_METADATA");
            // Sets the target file path and invokes OK directly; the step ends when the
            // ExportMetadata form closes.
            m.Run(page => CommandFactory.Singleton.newExportMetadataCommand(page), () => !IsOpen<ExportMetadata>(), form =>
            {
                Field<TextBox>(form, "locationTextBox").Text = file;
                Call(form, "OkBtn_Click", form, EventArgs.Empty);
            }, safe);
            // The export is an SQLite database; a non-empty PropertyValueType table shows the
            // metadata was written into it.
            using (SqliteConnection db = new SqliteConnection("Data Source=" + file))
            {
                db.Open();
                SqliteCommand count = db.CreateCommand();
                count.CommandText = "SELECT count(*) FROM PropertyValueType";
                // SQLite returns count(*) as a long, hence the cast.
                Assert.True((long)count.ExecuteScalar() > 0);
            }
        }

        [Fact]
        public void AboutShowsVersionsAndLanguageAndBackupLocationAreStored()
        {
            // The page is built and disposed inside the callback, so only the label text leaves
            // it.
            string about = m.Ui(() =>
            {
                using (AboutProgramPage page = new AboutProgramPage(m.Page))
                    return Field<Label>(page, "serverManagerVersionLabel").Text;
            });
            // the version of the program that runs (here the test host)
            Assert.StartsWith("PDM Server Manager version: V", about);
            Assert.Contains("[build ", about);
            Assert.Contains("[build ", m.Ui(() => Field<Label>(new AboutProgramPage(m.Page), "serverVersionLabel").Text));

            // Accepts the language page as it opens; the stored app language must then read eng.
            m.Drive(() => new ChangeLanguagePage(m.Page).Show(), () => !IsOpen<ChangeLanguagePage>(), form =>
                Call(form, "okButton_Click", form, EventArgs.Empty));
            Assert.Equal("eng", ServerUtility.AppLanguage);

            // (the settings file exists now: the backup location setter does not create its folder)
            string location = Path.Combine(m.Root, "backups");
            m.Drive(() => new BackupLocationPage(m.Page).Show(), () => !IsOpen<BackupLocationPage>(), form =>
            {
                Field<TextBox>(form, "backupLocationTextBox").Text = location;
                Call(form, "okButton_Click", form, EventArgs.Empty);
            });
            // After OK, both the stored setting and the folder on disk are checked.
            Assert.Equal(location, ServerUtility.BackupLocation);
            Assert.True(Directory.Exists(location));
        }
    }
}
