/*
 * Checks the rules behind the manager's backup, retention, restore, settings and safe-name jobs
 * against the shared ManagerFixture. The fixture supplies the temp root, the page, the Ui and
 * Drive helpers and the list of shown messages. Non-public members are reached through Call,
 * imported statically from ManagerFixture. Tests that change process-wide ServerUtility settings
 * keep the old value and put it back in finally, so other tests in the Manager collection see it
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BriroNo.com.renvonix.pdm;
using Xunit;
using static Manager.Tests.ManagerFixture;

namespace Manager.Tests
{
    /// <summary>Rules the manager's jobs rest on.</summary>
    [Collection("Manager")]
    public class ManagerRuleTests
    {
        private readonly ManagerFixture m;

        public ManagerRuleTests(ManagerFixture fixture)
        {
            m = fixture;
        }

        [Fact]
        public void BackupLeavesOutUploadsAndTmpButKeepsTheirFolders()
        {
            // The entries are checked under 0b7c/, so the archive keeps the safe's own folder name
            // as the first part of each path.
            string safe = Path.Combine(m.Root, "zip", "0b7c");
            Directory.CreateDirectory(Path.Combine(safe, "Root", "Tmp"));
            Directory.CreateDirectory(Path.Combine(safe, ".system", ".data", ".uploads"));
            File.WriteAllText(Path.Combine(safe, "Root", "part.txt"), "part");
            File.WriteAllText(Path.Combine(safe, "Root", "Tmp", "scratch.txt"), "tmp");
            File.WriteAllText(Path.Combine(safe, ".system", ".data", ".uploads", "chunk"), "upload");
            string target = Path.Combine(m.Root, "zip", "safe.AD_PDM_BKP");

            Task<bool> zipped = new ZipFileHelper(safe, target, null, false).CreateZipFile();
            // Bounded wait, so a stalled zip fails instead of hanging; Result is read only after
            // Wait returned true.
            Assert.True(zipped.Wait(TimeSpan.FromMinutes(2)) && zipped.Result);
            using (ZipArchive zip = ZipFile.OpenRead(target))
            {
                List<string> entries = zip.Entries.Select(x => x.FullName).ToList();
                Assert.Contains("0b7c/Root/part.txt", entries);
                // Directory entries end in "/"; Tmp and .uploads are kept as empty folders.
                Assert.Contains("0b7c/Root/Tmp/", entries);
                Assert.Contains("0b7c/.system/.data/.uploads/", entries);
                Assert.DoesNotContain("0b7c/Root/Tmp/scratch.txt", entries);
                Assert.DoesNotContain("0b7c/.system/.data/.uploads/chunk", entries);
            }
        }

        [Fact]
        public void BackupCleanupLeavesTheArchivesOfASafeWhoseNameContinuesThisOne()
        {
            string saved = ServerUtility.BackupLocation;
            string location = Path.Combine(m.Root, "retention");
            Directory.CreateDirectory(location);
            // Both names begin Backup_Sales_, but only this one has the date right after Sales, so
            // retention for the safe Sales deletes it and keeps the Sales_East archive.
            string own = Path.Combine(location, "Backup_Sales_2024-03-05-02-30-PM.AD_PDM_BKP");
            string other = Path.Combine(location, "Backup_Sales_East_2024-03-05-02-30-PM.AD_PDM_BKP");
            File.WriteAllText(own, "");
            File.WriteAllText(other, "");
            try
            {
                ServerUtility.GetSystemConfigFile().Directory.Create();
                ServerUtility.BackupLocation = location;
                // BackupTimer is a non-public nested class; safeInfo is set through reflection so
                // the retention pass works on the name Sales.
                Type timerType = typeof(Scheduler).GetNestedType("BackupTimer", BindingFlags.NonPublic);
                object timer = Activator.CreateInstance(timerType, Scheduler.Singleton, Guid.NewGuid(), new BackupPolicy(), 1000.0);
                timerType.GetField("safeInfo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timer, new PdmSafeInfo { Name = "Sales" });
                Call(timer, "processRetentionPolicy");
                Assert.False(File.Exists(own));
                Assert.True(File.Exists(other));
            }
            finally
            {
                ServerUtility.BackupLocation = saved;
            }
        }

        [Fact]
        public void RestoreRefusesABackupOfANewerServer()
        {
            // The first version is the server's and the second the backup's: 10029 is below 10030
            // and is accepted, while 1,1,0,0 is newer than 1,0,0,10030 and is refused.
            bool older = m.Ui(() => (bool)Call(new RestorePage(m.Page), "isRestoreValid", "1,0,0,10030", "1,0,0,10029"));
            bool newer = m.Ui(() => (bool)Call(new RestorePage(m.Page), "isRestoreValid", "1,0,0,10030", "1,1,0,0"));
            Assert.True(older);
            Assert.False(newer);
        }

        [Fact]
        public void BackupPoliciesAreStoredAsOneStringAndABadStringGivesNone()
        {
            List<KeyValuePair<Guid, BackupPolicy>> saved = ServerUtility.BackupPolicies;
            try
            {
                BackupPolicy policy = new BackupPolicy { DoBackup = true, BackupTime = new TimeSpan(2, 30, 0), RetainWeekly = true, NumWeeksRetained = 3 };
                policy.addDayOfWeekRetained(DayOfWeek.Friday);
                Guid safe = Guid.NewGuid();
                // Stored through the setter and read back through the getter, so the string round
                // trip must keep the time, weeks and days.
                ServerUtility.BackupPolicies = new List<KeyValuePair<Guid, BackupPolicy>> { new KeyValuePair<Guid, BackupPolicy>(safe, policy) };

                BackupPolicy read = ServerUtility.BackupPolicies.Single(x => x.Key == safe).Value;
                Assert.Equal(new TimeSpan(2, 30, 0), read.BackupTime);
                Assert.Equal(3, read.NumWeeksRetained);
                Assert.Contains(DayOfWeek.Friday, read.RetainedWeekDays);

                FileInfo settings = ServerUtility.GetSystemConfigFile();
                ServerUtility.SystemServerConfiguration config = ServerUtility.ReadSystemConfig(settings);
                // The guid part cannot be read, so the getter returns an empty list instead of
                // throwing.
                config.BackupPolicies = "1,1,not-a-guid";
                ServerUtility.WriteNewSystemServerConfig(settings, config);
                Assert.Empty(ServerUtility.BackupPolicies);
            }
            finally
            {
                ServerUtility.BackupPolicies = saved;
            }
        }

        [Fact]
        public void TheDataPathIsReadBackFromTheServerSettingsItWrites()
        {
            string dataPath = m.Ui(() => m.Page.DataPath);
            FileInfo serverSettings = ServerUtility.GetServerEnvironmentConfigFile();
            // Writes the data path into the server settings; the getters below derive the manifest
            // and safe root under its WelviZaData folder.
            ServerUtility.UpdateConfigurationPaths(ServerUtility.ReadServerConfig(serverSettings), serverSettings, dataPath);

            Assert.Equal(dataPath, ServerUtility.GetEnvironmentConfigDataPath());
            Assert.Equal(Path.Combine(dataPath, "WelviZaData", "safe_manifest.json"), ServerUtility.GetSafeManifestPath());
            Assert.Equal(Path.Combine(dataPath, "WelviZaData"), ServerUtility.GetSafeRootDirectory().FullName);
        }

        [Fact]
        public void ASafeNameMayNotStartOrEndWithADot()
        {
            bool valid = true;
            // Run through Drive with a stop condition on valid, because a rejected name shows a
            // message, which the next line reads from m.Messages.
            m.Drive(() => valid = (bool)Call(new CreateSafePage(m.Page), "validateNewSafeName", ".hidden"), () => !valid);
            Assert.Equal("The safe name is not valid.", m.Messages.Last());
            // A name with a space and a digit is still accepted.
            Assert.True(m.Ui(() => (bool)Call(new CreateSafePage(m.Page), "validateNewSafeName", "Release 2")));
        }
    }
}
