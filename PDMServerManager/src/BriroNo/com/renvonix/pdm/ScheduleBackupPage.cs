/*
 * Dialog that edits the backup folder and a per-safe daily backup schedule with daily, weekly and
 * monthly retention rules. The owner constructor loads the stored policies and the safes manifest,
 * and keeps one policy per manifest safe. The populate methods copy the selected policy into the
 * controls while bInsidePopulate is set, so change handlers fired by those assignments do nothing.
 * Handlers write user edits into targetBackupPolicy, the entry taken from backupPolicyPairs. OK
 * first stores the folder, then the whole list, then calls the scheduler update, and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using BriroNo.com.renvonix.resources;
using BriroNo.icons;

namespace BriroNo.com.renvonix.pdm
{
	public class ScheduleBackupPage : BasePage
	{
		/// <summary>
		/// Policy shown in the controls; the safe combo replaces it with the matching entry of
		/// backupPolicyPairs.
		/// </summary>
		private BackupPolicy targetBackupPolicy;
		/// <summary>
		/// Guid text of the safe that targetBackupPolicy belongs to; it is parsed back with new
		/// Guid when the combo index is looked up.
		/// </summary>
		private string targetSafeID;
		/// <summary>
		/// Set while controls are filled from code, so ValueChanged and SelectedIndexChanged
		/// handlers ignore those changes. The populate methods save and restore it rather than
		/// clearing it, so nested calls leave it set until the outermost one ends.
		/// </summary>
		private bool bInsidePopulate = false;
		private ServerManagementPage owner;
		/// <summary>
		/// One entry per safe in the manifest, in manifest order, pairing the safe Guid with its
		/// policy; OK stores this list as a whole.
		/// </summary>
		private List<KeyValuePair<Guid, BackupPolicy>> backupPolicyPairs;
		/// <summary>
		/// Safes from the server manifest; null when no manifest is returned.
		/// </summary>
		private PdmSafeInfo[] safes;

		private GroupBox backupLocationGroupBox;
		private TextBox backupLocationTextBox;
		private Button backupLocationBrowseBtn;
		private Label safeLabel;
		private ComboBox safeCombo;
		private CheckBox performBackupCheck;
		private Label startLabel;
		private DateTimePicker startTimePicker;
		private GroupBox retentionPolicyGroupBox;
		private GroupBox dailyGroupBox;
		private CheckBox dailyCheck;
		private Label dailyLastLabel;
		private NumericUpDown numDaysUpDown;
		private Label dailyDaysLabel;
		private GroupBox weeklyGroupBox;
		private CheckBox weeklyCheck;
		private Label weeklyLastLabel;
		private NumericUpDown numWeeksUpDown;
		private Label weeklyWeeksLabel;
		private GroupBox weekdaysGroupBox;
		private CheckBox sundayCheck;
		private CheckBox mondayCheck;
		private CheckBox tuesdayCheck;
		private CheckBox wednesdayCheck;
		private CheckBox thursdayCheck;
		private CheckBox fridayCheck;
		private CheckBox saturdayCheck;
		private GroupBox monthlyGroupBox;
		private CheckBox monthlyCheck;
		private Label monthlyLastLabel;
		private NumericUpDown numMonthsUpDown;
		private Label monthlyMonthsLabel;
		private GroupBox monthdaysGroupBox;
		/// <summary>
		/// Thirty-two month-day boxes built in InitializeComponent: index i stands for day i + 1,
		/// and index 31 is the last-day box.
		/// </summary>
		private List<CheckBox> dayCheckBoxes;
		private Button okBtn;
		private Button cancelBtn;
		private Button helpBtn;

		private System.ComponentModel.IContainer components;

		public ScheduleBackupPage():
			base()
		{
			// Uses a blank policy and skips initResources and initUI, so texts keep their designer
			// values and the safe combo has no items.
			targetBackupPolicy = new BackupPolicy();
			InitializeComponent();
			populate();
		}

		public ScheduleBackupPage(ServerManagementPage owner):
			base(owner.AppContext)
		{
			// safes must be read before getDefaultPoliciesForSafes, which reads that field; the
			// stored list is then replaced by the per-safe list.
			backupPolicyPairs = ServerUtility.BackupPolicies;
			safes = getExistingSafes();
			backupPolicyPairs = getDefaultPoliciesForSafes(backupPolicyPairs);
			// With no safe in the manifest, the list is empty and a blank policy that belongs to
			// no safe is shown instead.
			targetBackupPolicy = backupPolicyPairs.Count > 0 ? (BackupPolicy)backupPolicyPairs[0].Value : new BackupPolicy();
			// Guid.Empty matches no combo item, so getComboboxIndexForSafe returns -1 and populate
			// leaves the combo without a selection.
			targetSafeID = backupPolicyPairs.Count > 0 ? backupPolicyPairs[0].Key.ToString() : Guid.Empty.ToString();

			this.owner = owner;
			// Order matters: controls must exist before texts and combo items are set, and the
			// combo must hold its items before populate looks up the selected index.
			InitializeComponent();
			initResources();
			initUI();
			populate();
		}

		public override void UpdateCurrentUICulture() 
		{
			initResources();
		}

		/// <summary>
		/// Adds one combo item per policy, labelled with the safe name from the manifest, or with
		/// the Guid text when no safe matches. The guard keeps SelectedIndexChanged from running
		/// while the items change.
		/// </summary>
		private void initUI()
		{
			bInsidePopulate = true;
			safeCombo.Items.Clear();
			for (int i = 0; i < backupPolicyPairs.Count; i++)
            {
				string safeName = backupPolicyPairs[i].Key.ToString();
				if (null != safes)
                {
					foreach (PdmSafeInfo safe in safes)
                    {
						Guid safeKey = new Guid(safe.Guid);
						if (backupPolicyPairs[i].Key.Equals(safeKey))
                        {
							safeName = safe.Name;
							break;
                        }
                    }
                }
				ServerUtility.ComboboxItem item = new ServerUtility.ComboboxItem(safeName, backupPolicyPairs[i].Key);
				safeCombo.Items.Add(item);
            }
			bInsidePopulate = false;
		}

		private void initResources()
		{
			this.Text = Language.SCHEDULE_BACKUPS;
			backupLocationGroupBox.Text = Language.BACKUPS_LOCATION;
			backupLocationBrowseBtn.Text = Language.ELLIPSE;
			performBackupCheck.Text = Language.BACKUP_DAILY;
			safeLabel.Text = Language.SAFE_NAME;
			startLabel.Text = Language.START;
			retentionPolicyGroupBox.Text = Language.RETNETION_POLICY;
			dailyCheck.Text = Language.RETAIN_DAILY;
			dailyLastLabel.Text = Language.LAST;
			dailyDaysLabel.Text = Language.DAYS;
			weeklyGroupBox.Text = Language.WEEKLY;
			weeklyCheck.Text = Language.RETAIN_WEEKLY;
			weeklyLastLabel.Text = Language.LAST;
			weeklyWeeksLabel.Text = Language.WEEKS;
			weekdaysGroupBox.Text = Language.WEEKDAYS;
			sundayCheck.Text = Language.SUNDAY;
			mondayCheck.Text = Language.MONDAY;
			tuesdayCheck.Text = Language.TUESDAY;
			wednesdayCheck.Text = Language.WEDNESDAY;
			thursdayCheck.Text = Language.THURSDAY;
			fridayCheck.Text = Language.FRIDAY;
			saturdayCheck.Text = Language.SATURDAY;
			monthlyGroupBox.Text = Language.MONTHLY;
			monthlyCheck.Text = Language.RETAIN_MONTHS;
			monthlyLastLabel.Text = Language.LAST;
			monthlyMonthsLabel.Text = Language.MONTHS;
			monthdaysGroupBox.Text = Language.MONTHDAYS;
			// Needs the 32 boxes created by InitializeComponent.
			dayCheckBoxes[31].Text = Language.LAST_MONTH_DAY;
			okBtn.Text = Language.OK_BUTTON_TEXT;
			cancelBtn.Text = Language.CANCEL_BUTTON_TEXT;
		}

		/// <summary>
		/// Linear search by Guid value; returns -1 when no item matches, and new Guid throws if
		/// safeID is not Guid text.
		/// </summary>
		private int getComboboxIndexForSafe(string safeID)
        {
			Guid guid = new Guid(safeID);
			ComboBox.ObjectCollection options = safeCombo.Items;
			for (int i = 0; i < options.Count; i++)
			{
				ServerUtility.ComboboxItem item = (ServerUtility.ComboboxItem)options[i];
				Guid itemGuid = (Guid)item.Value;
				if (itemGuid.Equals(guid))
				{
					return i;
				}
			}
			return -1;
		}

		private void populate()
		{
			bInsidePopulate = true;

			populateBackupLocation();
			populateBackupPolicy();

			bInsidePopulate = false;
		}

		/// <summary>
		/// Fills the folder box from ServerUtility.BackupLocation only when it is empty, so a path
		/// already typed survives a repopulate.
		/// </summary>
		private void populateBackupLocation()
		{
			bool bOldInsidePopulate = bInsidePopulate;
			bInsidePopulate = true;

			string location = backupLocationTextBox.Text;
			if ((null == location) || (0 == location.Length))
            {
				location = ServerUtility.BackupLocation;
				backupLocationTextBox.Text = location;
			}

			bInsidePopulate = bOldInsidePopulate;
		}

		/// <summary>
		/// Refreshes everything tied to the current policy; it runs on start, on a safe change and
		/// when the backup box is clicked.
		/// </summary>
		private void populateBackupPolicy()
		{
			bool bOldInsidePopulate = bInsidePopulate;
			bInsidePopulate = true;

			performBackupCheck.Checked = targetBackupPolicy.DoBackup;
			// Setting SelectedIndex raises SelectedIndexChanged, which the guard turns into a
			// no-op.
			safeCombo.SelectedIndex = getComboboxIndexForSafe(targetSafeID);

			startLabel.Enabled = targetBackupPolicy.DoBackup;
			startTimePicker.Enabled = targetBackupPolicy.DoBackup;
			if (targetBackupPolicy.DoBackup)
            {
				// Only hours and minutes matter; the fixed date gives the picker a valid value,
				// and seconds are dropped, e.g. 23:45:30 is shown as 11:45 PM.
				startTimePicker.Value = new DateTime(2000, 1, 1, targetBackupPolicy.BackupTime.Hours, targetBackupPolicy.BackupTime.Minutes, 0);
            }
            else
            {
				// With backups off the picker is reset to midnight, but BackupTime is left as it
				// was because onStartTimeChanged is ignored during populate.
				startTimePicker.Value = new DateTime(2000, 1, 1, 0, 0, 0);
			}

			populateRetentionPolicy();

			bInsidePopulate = bOldInsidePopulate;
		}

		private void populateRetentionPolicy()
		{
			bool bOldInsidePopulate = bInsidePopulate;
			bInsidePopulate = true;

			retentionPolicyGroupBox.Enabled = targetBackupPolicy.DoBackup;

			populateDailyRetentionPolicy();
			populateWeeklyRetentionPolicy();
			populateMonthlyRetentionPolicy();

			bInsidePopulate = bOldInsidePopulate;
		}

		/// <summary>
		/// Same pattern as the weekly and monthly methods: controls are enabled only when backups
		/// are on and the rule is checked, and a turned-off rule shows 1 in its counter.
		/// </summary>
		private void populateDailyRetentionPolicy()
		{
			bool bOldInsidePopulate = bInsidePopulate;
			bInsidePopulate = true;

			dailyGroupBox.Enabled = targetBackupPolicy.DoBackup;
			if (targetBackupPolicy.DoBackup)
            {
				dailyCheck.Enabled = true;
				dailyCheck.Checked = targetBackupPolicy.RetainDaily;
				numDaysUpDown.Enabled = targetBackupPolicy.RetainDaily;
				if (targetBackupPolicy.RetainDaily)
                {
					dailyLastLabel.Enabled = true;
					dailyDaysLabel.Enabled = true;
					// The counter accepts 1 to 365; NumericUpDown throws on a stored value outside
					// that range.
					numDaysUpDown.Value = targetBackupPolicy.NumDaysRetained;
				}
                else
                {
					dailyLastLabel.Enabled = false;
					dailyDaysLabel.Enabled = false;
					// Only the counter is reset; NumDaysRetained keeps its value because the
					// ValueChanged handler is ignored here.
					numDaysUpDown.Value = 1;
				}
			}
            else
            {
				dailyCheck.Enabled = false;
				numDaysUpDown.Enabled = false;
				dailyCheck.Checked = false;
				numDaysUpDown.Value = 1;
			}
			
			bInsidePopulate = bOldInsidePopulate;
		}

		private void populateWeeklyRetentionPolicy()
        {
			bool bOldInsidePopulate = bInsidePopulate;
			bInsidePopulate = true;

			weekdaysGroupBox.Enabled = targetBackupPolicy.DoBackup;
			if (targetBackupPolicy.DoBackup)
			{
				weeklyCheck.Enabled = true;
				weeklyCheck.Checked = targetBackupPolicy.RetainWeekly;
				numWeeksUpDown.Enabled = targetBackupPolicy.RetainWeekly;
				if (targetBackupPolicy.RetainWeekly)
				{
					weeklyLastLabel.Enabled = true;
					weeklyWeeksLabel.Enabled = true;
					// The counter accepts 1 to 52.
					numWeeksUpDown.Value = targetBackupPolicy.NumWeeksRetained;
					populateWeekDays(true);
				}
				else
				{
					weeklyLastLabel.Enabled = false;
					weeklyWeeksLabel.Enabled = false;
					numWeeksUpDown.Value = 1;
					populateWeekDays(false);
				}
			}
			else
			{
				weeklyCheck.Enabled = false;
				numWeeksUpDown.Enabled = false;
				weeklyCheck.Checked = false;
				numWeeksUpDown.Value = 1;
				populateWeekDays(false);
			}

			bInsidePopulate = bOldInsidePopulate;
		}

		/// <summary>
		/// Disabling clears the check marks on screen only; RetainedWeekDays itself is not emptied.
		/// </summary>
		private void populateWeekDays(bool bEnabled)
        {
			if (!bEnabled)
            {
				weekdaysGroupBox.Enabled = false;
				sundayCheck.Enabled = false;
				mondayCheck.Enabled = false;
				tuesdayCheck.Enabled = false;
				wednesdayCheck.Enabled = false;
				thursdayCheck.Enabled = false;
				fridayCheck.Enabled = false;
				saturdayCheck.Enabled = false;

				sundayCheck.Checked = false;
				mondayCheck.Checked = false;
				tuesdayCheck.Checked = false;
				wednesdayCheck.Checked = false;
				thursdayCheck.Checked = false;
				fridayCheck.Checked = false;
				saturdayCheck.Checked = false;
			}
			else
            {
				weekdaysGroupBox.Enabled = true;
				sundayCheck.Enabled = true;
				mondayCheck.Enabled = true;
				tuesdayCheck.Enabled = true;
				wednesdayCheck.Enabled = true;
				thursdayCheck.Enabled = true;
				fridayCheck.Enabled = true;
				saturdayCheck.Enabled = true;

				sundayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Sunday);
				mondayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Monday);
				tuesdayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Tuesday);
				wednesdayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Wednesday);
				thursdayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Thursday);
				fridayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Friday);
				saturdayCheck.Checked = targetBackupPolicy.RetainedWeekDays.Contains(DayOfWeek.Saturday);
			}
		}

		private void populateMonthlyRetentionPolicy()
		{
			bool bOldInsidePopulate = bInsidePopulate;
			bInsidePopulate = true;

			monthlyGroupBox.Enabled = targetBackupPolicy.DoBackup;
			if (targetBackupPolicy.DoBackup)
			{
				monthlyCheck.Enabled = true;
				monthlyCheck.Checked = targetBackupPolicy.RetainMonthly;
				numMonthsUpDown.Enabled = targetBackupPolicy.RetainMonthly;
				if (targetBackupPolicy.RetainMonthly)
				{
					monthlyLastLabel.Enabled = true;
					monthlyMonthsLabel.Enabled = true;
					// The counter accepts 1 to 60.
					numMonthsUpDown.Value = targetBackupPolicy.NumMonthsRetained;
					populateMonthDays(true);
				}
				else
				{
					monthlyLastLabel.Enabled = false;
					monthlyMonthsLabel.Enabled = false;
					numMonthsUpDown.Value = 1;
					populateMonthDays(false);
				}
			}
			else
			{
				monthlyCheck.Enabled = false;
				numMonthsUpDown.Enabled = false;
				monthlyCheck.Checked = false;
				numMonthsUpDown.Value = 1;
				populateMonthDays(false);
			}

			bInsidePopulate = bOldInsidePopulate;
		}

		private void populateMonthDays(bool bEnabled)
        {
			if (!bEnabled)
            {
				monthdaysGroupBox.Enabled = false;
				foreach (CheckBox day in dayCheckBoxes)
				{
					day.Enabled = false;
					day.Checked = false;
				}
			}
            else
            {
				monthdaysGroupBox.Enabled = true;
				for (int i = 0; i < dayCheckBoxes.Count; i++)
				{
					CheckBox day = dayCheckBoxes[i];
					day.Enabled = true;
					// Index 0 is day 1, so the last-day box at index 31 reads value 32 from
					// RetainedMonthDays.
					day.Checked = targetBackupPolicy.RetainedMonthDays.Contains(i + 1);
				}
			}
		}



		#region Event_Handlers

		// Backup Location
		private void browseBtn_MouseClick(object sender, MouseEventArgs e)
		{
			// Starts in the typed folder when it exists; a path that does not exist leaves
			// SelectedPath unset.
			FolderBrowserDialog browseFolderDlg = new FolderBrowserDialog();
			browseFolderDlg.Description = Language.BACKUP_LOCATION_PAGE_LOCATION_DESCRIPTION;
			browseFolderDlg.ShowNewFolderButton = true;
			string initPath = backupLocationTextBox.Text;
			try
            {
				// DirectoryInfo throws on an empty or malformed path, e.g. an empty text box, and
				// the catch then opens the dialog in the shared documents folder.
				System.IO.DirectoryInfo parentDir = new System.IO.DirectoryInfo(initPath);
				if (parentDir.Exists)
                {
					browseFolderDlg.SelectedPath = parentDir.FullName;
				}
            }
			catch (Exception ex0)
            {
				string initialPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
				browseFolderDlg.SelectedPath = initialPath;
			}
			// The keys are queued before the modal ShowDialog call, which does not return until
			// the dialog closes, so they are processed once the dialog has opened.
			SendKeys.Send("{TAB}{TAB}{RIGHT}");
			if (DialogResult.OK == browseFolderDlg.ShowDialog())
			{
				backupLocationTextBox.Text = browseFolderDlg.SelectedPath;
			}
		}

		// Backup Policy
		private void onSafeComboItemChanges(object sender, EventArgs e) 
		{
			if (bInsidePopulate)
				return;

			// Only user selections reach here, and the combo is a drop-down list, so SelectedItem
			// is a ComboboxItem holding a Guid.
			Guid selectedSafeID = (Guid)((ServerUtility.ComboboxItem)safeCombo.SelectedItem).Value;
			// Find the backup policy of the selected safe
			for (int i = 0; i < backupPolicyPairs.Count; i++)
            {
				KeyValuePair<Guid, BackupPolicy> policyPair = backupPolicyPairs[i];
				Guid safeID = policyPair.Key;
				if (safeID.Equals(selectedSafeID))
                {
					// The policy shown before is left as it is in backupPolicyPairs, so edits to
					// several safes are all stored on OK.
					targetBackupPolicy = policyPair.Value;
					targetSafeID = safeID.ToString();
					break;
                }
            }
			populateBackupPolicy();
		}

		private void onPerformBackupChecked(object sender, EventArgs e)
		{
			// Wired to Click, not CheckedChanged, so setting Checked from populate does not call
			// this; the same holds for the other check-box handlers.
			CheckBox performBackup = (CheckBox)sender;
			targetBackupPolicy.DoBackup = performBackup.Checked;
			// Repopulates the whole policy so the time picker and all retention groups follow the
			// new on/off state.
			populateBackupPolicy();
		}

		private void onStartTimeChanged(object sender, EventArgs e)
		{
			// ignore changes triggered in populateBackupPolicy
			if (bInsidePopulate)
				return;

			// convert to TimeSpan
			DateTimePicker timePicker = (DateTimePicker)sender;
			DateTime timeDate = timePicker.Value;
			// Seconds are dropped, so 02:30:59 becomes 02:30:00.
			TimeSpan timeSpan = new TimeSpan(timeDate.Hour, timeDate.Minute, 0);
			targetBackupPolicy.BackupTime = timeSpan;
		}

		private void onDailyChecked(object sender, EventArgs e)
		{
			CheckBox retainDailyCheck = (CheckBox)sender;
			targetBackupPolicy.RetainDaily = retainDailyCheck.Checked;
			populateDailyRetentionPolicy();
		}

		private void onWeeklyChecked(object sender, EventArgs e)
		{
			CheckBox retainWeeklyCheck = (CheckBox)sender;
			targetBackupPolicy.RetainWeekly = retainWeeklyCheck.Checked;
			populateWeeklyRetentionPolicy();
		}

		private void onMonthlyChecked(object sender, EventArgs e)
		{
			CheckBox retainMonthlyCheck = (CheckBox)sender;
			targetBackupPolicy.RetainMonthly = retainMonthlyCheck.Checked;
			populateMonthlyRetentionPolicy();
		}

		private void onNumDaysChanged(object sender, EventArgs e)
		{
			// ignore changes triggered in populate
			if (bInsidePopulate)
				return;

			NumericUpDown numDaysUpDown = (NumericUpDown)sender;
			targetBackupPolicy.NumDaysRetained = (int)numDaysUpDown.Value;
		}

		private void onNumWeeksChanged(object sender, EventArgs e)
		{
			// ignore changes triggered in populate
			if (bInsidePopulate)
				return;

			NumericUpDown numWeeksUpDown = (NumericUpDown)sender;
			targetBackupPolicy.NumWeeksRetained = (int)numWeeksUpDown.Value;
		}

		private void onNumMonthsChanged(object sender, EventArgs e)
		{
			// ignore changes triggered in populate
			if (bInsidePopulate)
				return;

			NumericUpDown numMonthssUpDown = (NumericUpDown)sender;
			targetBackupPolicy.NumMonthsRetained = (int)numMonthssUpDown.Value;
		}

		private void onWeekDayChecked(object sender, EventArgs e)
		{
			// translate sender to day of week
			CheckBox weekdaysCheck = (CheckBox)sender;
			// Saturday is the default, so a click on saturdayCheck, which matches no branch below,
			// maps to Saturday.
			DayOfWeek trackedDay = DayOfWeek.Saturday;
			if (weekdaysCheck == sundayCheck)
				trackedDay = DayOfWeek.Sunday;
			else if (weekdaysCheck == mondayCheck)
				trackedDay = DayOfWeek.Monday;
			else if (weekdaysCheck == tuesdayCheck)
				trackedDay = DayOfWeek.Tuesday;
			else if (weekdaysCheck == wednesdayCheck)
				trackedDay = DayOfWeek.Wednesday;
			else if (weekdaysCheck == thursdayCheck)
				trackedDay = DayOfWeek.Thursday;
			else if (weekdaysCheck == fridayCheck)
				trackedDay = DayOfWeek.Friday;
			if (weekdaysCheck.Checked)
				targetBackupPolicy.addDayOfWeekRetained(trackedDay);
			else
				targetBackupPolicy.removeDayOfWeekRetained(trackedDay);
		}

		private void onMonthDayChecked(object sender, EventArgs e)
		{
			// assign value = 32 for the last day checkbox
			CheckBox monthDayCheck = (CheckBox)sender;
			// The box Name holds its number, 1 to 32, as set in InitializeComponent.
			int day = int.Parse(monthDayCheck.Name);
			if (monthDayCheck.Checked)
				targetBackupPolicy.addDayOfMonthRetained(day);
			else
				targetBackupPolicy.removeDayOfMonthRetained(day);
		}

		// Buttons

		private void cancelBtn_MouseClick(object sender, MouseEventArgs e)
		{
			Close();
		}

		private void okBtn_MouseClick(object sender, MouseEventArgs e)
		{
			// A bad folder keeps the form open and stores nothing; the policies are written, and
			// the scheduler update is called, only after the folder is stored.
			if (!persistsBackupLocation())
				return;
			persistBackupPolicies();
			Scheduler.Singleton.update();
			Close();
		}

		private void helpBtn_MouseClick(object sender, MouseEventArgs e)
		{
			// Casts Owner, the form's owning window, to ServerManagementPage.
			HelpUrlOpener.OpenHelpChm((ServerManagementPage)Owner, Language.HELP_ID_SCHEDULE_BACKUP);
		}

		#endregion



		#region Persistence

		/// <summary>
		/// Resolves the text to a full path, so a relative entry such as backups becomes a folder
		/// under the process's current directory. The folder is created when missing, and any
		/// exception, such as an access or path error, is shown and returns false.
		/// </summary>
		private bool persistsBackupLocation()
        {
			string target = backupLocationTextBox.Text;
			if (string.IsNullOrEmpty(target))
            {
				MessageBox.Show(Language.BACKUP_LOCATION_PAGE_VALID_LOCATION, Language.BACKUP_LOCATION_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
            try
            {
				DirectoryInfo temporaryDir = (new DirectoryInfo(target));
				string location = temporaryDir.FullName;
				if (!temporaryDir.Exists)
					Directory.CreateDirectory(location);
				ServerUtility.BackupLocation = location;
			}
			catch (Exception ex)
            {
				MessageBox.Show(ex.Message, Language.BACKUP_LOCATION_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		private bool persistBackupPolicies()
		{
			// Writes the policy of every manifest safe; policies for safes no longer in the
			// manifest were dropped by the constructor.
			ServerUtility.BackupPolicies = backupPolicyPairs;
			return true;
		}

		#endregion



		#region Utility_Functions

		private PdmSafeInfo[] getExistingSafes()
		{
			PdmServerManifest existingSafesManifest = ServerUtility.GetSafesManifest();
			// Null when the manifest call returns null.
			return existingSafesManifest?.Safes;
		}

		/// <summary>
		/// Builds one pair per manifest safe, in manifest order, using the stored policy for that
		/// Guid or a new BackupPolicy. Example: stored policies for safes A and C with manifest
		/// safes A and B give [A with its stored policy, B with a new policy]. With null safes the
		/// result is empty. new Guid throws FormatException if a manifest Guid is not Guid text.
		/// </summary>
		private List<KeyValuePair<Guid, BackupPolicy>> getDefaultPoliciesForSafes(List<KeyValuePair<Guid, BackupPolicy>> existingPolicies)
        {
			List<KeyValuePair<Guid, BackupPolicy>> inclusivePolicies = new List<KeyValuePair<Guid, BackupPolicy>>();
			if (null != safes)
            {
				foreach (PdmSafeInfo safe in safes)
                {
					// Find the matching backup policy
					Guid safeKey = new Guid(safe.Guid);
					BackupPolicy safePolicy = new BackupPolicy();
					foreach (KeyValuePair<Guid, BackupPolicy> policyPair in existingPolicies)
                    {
						if (policyPair.Key.Equals(safeKey))
                        {
							safePolicy = policyPair.Value;
							break;
                        }
                    }
					inclusivePolicies.Add(new KeyValuePair<Guid, BackupPolicy>(safeKey, safePolicy));
                }
            }
			return inclusivePolicies;
        }

		#endregion



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only on an explicit Dispose call, not from
			// a finalizer.
			if( disposing )
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows_Form_Designer_generated_code

		/// <summary>
		/// Stacks the retention groups from fixed heights: weekly top 16 + 80 + 8 = 104, monthly
		/// top 104 + 170 + 8 = 282, retention box height 282 + 250 + 8 = 540, button top 158 + 540
		/// + 8 = 706, client height 706 + 25 + 16 = 747. The month-day loop puts seven boxes per
		/// column: (i - 1) / 7 picks the horizontal slot and (i - 1) % 7 the vertical one, so day 8
		/// starts a second column at x 93, and the last-day box (i = 32) sits at x 348, y 76. Texts
		/// set here are replaced by initResources.
		/// </summary>
		private void InitializeComponent() {
			this.backupLocationGroupBox = new System.Windows.Forms.GroupBox();
			this.backupLocationTextBox = new System.Windows.Forms.TextBox();
			this.backupLocationBrowseBtn = new System.Windows.Forms.Button();
			this.safeLabel = new System.Windows.Forms.Label();
			this.safeCombo = new System.Windows.Forms.ComboBox();
			this.performBackupCheck = new System.Windows.Forms.CheckBox();
			this.startLabel = new System.Windows.Forms.Label();
			this.startTimePicker = new System.Windows.Forms.DateTimePicker();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.helpBtn = new System.Windows.Forms.Button();
			this.retentionPolicyGroupBox = new System.Windows.Forms.GroupBox();
			this.dailyGroupBox = new System.Windows.Forms.GroupBox();
			this.dailyCheck = new System.Windows.Forms.CheckBox();
			this.dailyLastLabel = new System.Windows.Forms.Label();
			this.numDaysUpDown = new System.Windows.Forms.NumericUpDown();
			this.dailyDaysLabel = new System.Windows.Forms.Label();
			this.weeklyGroupBox = new System.Windows.Forms.GroupBox();
			this.weeklyCheck = new System.Windows.Forms.CheckBox();
			this.weeklyLastLabel = new System.Windows.Forms.Label();
			this.numWeeksUpDown = new System.Windows.Forms.NumericUpDown();
			this.weeklyWeeksLabel = new System.Windows.Forms.Label();
			this.weekdaysGroupBox = new System.Windows.Forms.GroupBox();
			this.sundayCheck = new System.Windows.Forms.CheckBox();
			this.mondayCheck = new System.Windows.Forms.CheckBox();
			this.tuesdayCheck = new System.Windows.Forms.CheckBox();
			this.wednesdayCheck = new System.Windows.Forms.CheckBox();
			this.thursdayCheck = new System.Windows.Forms.CheckBox();
			this.fridayCheck = new System.Windows.Forms.CheckBox();
			this.saturdayCheck = new System.Windows.Forms.CheckBox();
			this.monthlyGroupBox = new System.Windows.Forms.GroupBox();
			this.monthlyCheck = new System.Windows.Forms.CheckBox();
			this.monthlyLastLabel = new System.Windows.Forms.Label();
			this.numMonthsUpDown = new System.Windows.Forms.NumericUpDown();
			this.monthlyMonthsLabel = new System.Windows.Forms.Label();
			this.monthdaysGroupBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			this.backupLocationGroupBox.SuspendLayout();
			this.retentionPolicyGroupBox.SuspendLayout();
			this.dailyGroupBox.SuspendLayout();
			this.weeklyGroupBox.SuspendLayout();
			this.monthlyGroupBox.SuspendLayout();
			this.dayCheckBoxes = new System.Collections.Generic.List<CheckBox>();
			// 
			// backupLocationGroupBox
			// 
			this.backupLocationGroupBox.Controls.Add(this.backupLocationTextBox);
			this.backupLocationGroupBox.Controls.Add(this.backupLocationBrowseBtn);
			this.backupLocationGroupBox.Location = new System.Drawing.Point(8, 8);
			this.backupLocationGroupBox.Name = "backupLocationGroupBox";
			this.backupLocationGroupBox.Size = new System.Drawing.Size(468, 64);
			this.backupLocationGroupBox.TabIndex = 0;
			this.backupLocationGroupBox.TabStop = false;
			this.backupLocationGroupBox.Text = "Backups Location";
			// 
			// backupLocationTextBox
			// 
			this.backupLocationTextBox.Location = new System.Drawing.Point(8, 20);
			this.backupLocationTextBox.Name = "locationTextBox";
			this.backupLocationTextBox.Size = new System.Drawing.Size(375, 23);
			this.backupLocationTextBox.TabIndex = 3;
			// 
			// backupLocationBrowseBtn
			// 
			this.backupLocationBrowseBtn.AutoSize = true;
			this.backupLocationBrowseBtn.Location = new System.Drawing.Point(390, 20);
			this.backupLocationBrowseBtn.Name = "browseBtn";
			this.backupLocationBrowseBtn.Size = new System.Drawing.Size(70, 24);
			this.backupLocationBrowseBtn.TabIndex = 2;
			this.backupLocationBrowseBtn.Text = "...";
			this.backupLocationBrowseBtn.UseVisualStyleBackColor = true;
			this.backupLocationBrowseBtn.MouseClick += browseBtn_MouseClick;
			// 
			// safeLabel
			// 
			this.safeLabel.AutoSize = true;
			this.safeLabel.Location = new System.Drawing.Point(16, 85);
			this.safeLabel.Name = "locationLabel";
			this.safeLabel.Size = new System.Drawing.Size(150, 30);
			this.safeLabel.Text = "Safe Name:";
			this.safeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// safeCombo
			//
			this.safeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.safeCombo.Location = new System.Drawing.Point(166, 80);
			this.safeCombo.Name = "safeCombo";
			this.safeCombo.Size = new System.Drawing.Size(300, 21);
			this.safeCombo.SelectedIndexChanged += onSafeComboItemChanges;
			// 
			// performBackupCheck
			// 
			this.performBackupCheck.Location = new System.Drawing.Point(16, 120);
			this.performBackupCheck.Name = "performBackupCheck";
			this.performBackupCheck.Size = new System.Drawing.Size(150, 23);
			this.performBackupCheck.Text = "Backup Daily";
			this.performBackupCheck.Click += new EventHandler(onPerformBackupChecked);
			// 
			// startLabel
			// 
			this.startLabel.AutoSize = false;
			this.startLabel.Location = new System.Drawing.Point(166, 115);
			this.startLabel.Name = "locationLabel";
			this.startLabel.Size = new System.Drawing.Size(100, 30);
			this.startLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.startLabel.Text = "Start:";
			// 
			// startTimePicker
			// 
			this.startTimePicker.Location = new System.Drawing.Point(291, 120);
			this.startTimePicker.Size = new System.Drawing.Size(150, 30);
			this.startTimePicker.Name = "startTimePicker";
			this.startTimePicker.ShowUpDown = true;
			this.startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startTimePicker.CustomFormat = "hh:mm tt";
			this.startTimePicker.ValueChanged += onStartTimeChanged;
			// 
			// retentionPolicyGroupBox
			// 
			int dailyGroupBoxTop = 16;
			int dailyGroupBoxHeight = 80;
			int weeklyGroupTop = dailyGroupBoxTop + dailyGroupBoxHeight + 8;
			int weeklyGroupBoxHeight = 170;
			int monthlyGroupTop = weeklyGroupTop + weeklyGroupBoxHeight + 8;
			int monthlyGroupBoxHeight = 250;
			int retentionPolicyGroupTop = 158;
			int retentionPolicyGroupBoxHeight = monthlyGroupTop + monthlyGroupBoxHeight + 8;
			int okBtnTop = retentionPolicyGroupTop + retentionPolicyGroupBoxHeight + 8;
			int pageHeight = okBtnTop + 25 + 16;
			this.retentionPolicyGroupBox.Controls.Add(this.dailyGroupBox);
			this.retentionPolicyGroupBox.Controls.Add(this.weeklyGroupBox);
			this.retentionPolicyGroupBox.Controls.Add(this.monthlyGroupBox);
			this.retentionPolicyGroupBox.Location = new System.Drawing.Point(8, retentionPolicyGroupTop);
			this.retentionPolicyGroupBox.Name = "retentionPolicyGroupBox";
			this.retentionPolicyGroupBox.Size = new System.Drawing.Size(468, retentionPolicyGroupBoxHeight);
			this.retentionPolicyGroupBox.TabIndex = 0;
			this.retentionPolicyGroupBox.TabStop = false;
			this.retentionPolicyGroupBox.Text = "Retention Policy";
			// 
			// dailyGroupBox
			// 
			this.dailyGroupBox.Controls.Add(this.dailyCheck);
			this.dailyGroupBox.Controls.Add(this.dailyLastLabel);
			this.dailyGroupBox.Controls.Add(this.numDaysUpDown);
			this.dailyGroupBox.Controls.Add(this.dailyDaysLabel);
			this.dailyGroupBox.Location = new System.Drawing.Point(8, dailyGroupBoxTop);
			this.dailyGroupBox.Name = "dailyGroupBox";
			this.dailyGroupBox.Size = new System.Drawing.Size(452, dailyGroupBoxHeight);
			this.dailyGroupBox.TabIndex = 0;
			this.dailyGroupBox.TabStop = false;
			this.dailyGroupBox.Text = "Daily";
			// 
			// dailyCheck
			// 
			this.dailyCheck.Location = new System.Drawing.Point(8, 16);
			this.dailyCheck.Name = "dailyCheck";
			this.dailyCheck.Size = new System.Drawing.Size(400, 23);
			this.dailyCheck.Text = "Retain Daily Backups";
			this.dailyCheck.Click += new EventHandler(onDailyChecked);
			// 
			// dailyLastLabel
			// 
			this.dailyLastLabel.AutoSize = true;
			this.dailyLastLabel.Location = new System.Drawing.Point(16, 50);
			this.dailyLastLabel.Name = "locationLabel";
			this.dailyLastLabel.Size = new System.Drawing.Size(80, 30);
			this.dailyLastLabel.Text = "Last:";
			// 
			// numDaysUpDown
			// 
			this.numDaysUpDown.Location = new System.Drawing.Point(100, 45);
			this.numDaysUpDown.Size = new System.Drawing.Size(50, 25);
			this.numDaysUpDown.Value = 1;
			this.numDaysUpDown.Minimum = 1;
			this.numDaysUpDown.Maximum = 365;
			this.numDaysUpDown.DecimalPlaces = 0;
			this.numDaysUpDown.ValueChanged += onNumDaysChanged;
			// 
			// dailyDaysLabel
			// 
			this.dailyDaysLabel.AutoSize = true;
			this.dailyDaysLabel.Location = new System.Drawing.Point(155, 50);
			this.dailyDaysLabel.Name = "locationLabel";
			this.dailyDaysLabel.Size = new System.Drawing.Size(150, 30);
			this.dailyDaysLabel.Text = "Days";
			// 
			// weeklyGroupBox
			// 
			this.weeklyGroupBox.Controls.Add(this.weeklyCheck);
			this.weeklyGroupBox.Controls.Add(this.weeklyLastLabel);
			this.weeklyGroupBox.Controls.Add(this.numWeeksUpDown);
			this.weeklyGroupBox.Controls.Add(this.weeklyWeeksLabel);
			this.weeklyGroupBox.Controls.Add(this.weekdaysGroupBox);
			this.weeklyGroupBox.Location = new System.Drawing.Point(8, weeklyGroupTop);
			this.weeklyGroupBox.Name = "weeklyGroupBox";
			this.weeklyGroupBox.Size = new System.Drawing.Size(452, weeklyGroupBoxHeight);
			this.weeklyGroupBox.TabIndex = 0;
			this.weeklyGroupBox.TabStop = false;
			this.weeklyGroupBox.Text = "Weekly";
			// 
			// weeklyCheck
			// 
			this.weeklyCheck.Location = new System.Drawing.Point(8, 16);
			this.weeklyCheck.Name = "weeklyCheck";
			this.weeklyCheck.Size = new System.Drawing.Size(400, 23);
			this.weeklyCheck.Text = "Retain Weekly Backups";
			this.weeklyCheck.Click += new EventHandler(onWeeklyChecked);
			// 
			// weeklyLastLabel
			// 
			this.weeklyLastLabel.AutoSize = true;
			this.weeklyLastLabel.Location = new System.Drawing.Point(16, 50);
			this.weeklyLastLabel.Name = "weeklyLastLabel";
			this.weeklyLastLabel.Size = new System.Drawing.Size(80, 30);
			this.weeklyLastLabel.Text = "Last:";
			// 
			// numWeeksUpDown
			// 
			this.numWeeksUpDown.Location = new System.Drawing.Point(100, 45);
			this.numWeeksUpDown.Size = new System.Drawing.Size(50, 25);
			this.numWeeksUpDown.Value = 1;
			this.numWeeksUpDown.Minimum = 1;
			this.numWeeksUpDown.Maximum = 52;
			this.numWeeksUpDown.DecimalPlaces = 0;
			this.numWeeksUpDown.ValueChanged += onNumWeeksChanged;
			// 
			// weeklyWeeksLabel
			// 
			this.weeklyWeeksLabel.AutoSize = true;
			this.weeklyWeeksLabel.Location = new System.Drawing.Point(155, 50);
			this.weeklyWeeksLabel.Name = "weeklyDaysLabel";
			this.weeklyWeeksLabel.Size = new System.Drawing.Size(150, 30);
			this.weeklyWeeksLabel.Text = "Weeks";
			// 
			// weekdaysGroupBox
			// 
			this.weekdaysGroupBox.SuspendLayout();
			this.weekdaysGroupBox.Controls.Add(this.sundayCheck);
			this.weekdaysGroupBox.Controls.Add(this.mondayCheck);
			this.weekdaysGroupBox.Controls.Add(this.tuesdayCheck);
			this.weekdaysGroupBox.Controls.Add(this.wednesdayCheck);
			this.weekdaysGroupBox.Controls.Add(this.thursdayCheck);
			this.weekdaysGroupBox.Controls.Add(this.fridayCheck);
			this.weekdaysGroupBox.Controls.Add(this.saturdayCheck);
			this.weekdaysGroupBox.Location = new System.Drawing.Point(8, 75);
			this.weekdaysGroupBox.Name = "weekdaysGroupBox";
			this.weekdaysGroupBox.Size = new System.Drawing.Size(436, 85);
			this.weekdaysGroupBox.TabIndex = 0;
			this.weekdaysGroupBox.TabStop = false;
			this.weekdaysGroupBox.Text = "Days";
			// 
			// sundayCheck
			// 
			this.sundayCheck.Location = new System.Drawing.Point(8, 16);
			this.sundayCheck.Name = "sundayCheck";
			this.sundayCheck.Size = new System.Drawing.Size(120, 23);
			this.sundayCheck.TabIndex = 1;
			this.sundayCheck.Text = "Sunday";
			this.sundayCheck.Click += onWeekDayChecked;
			// 
			// mondayCheck
			// 
			this.mondayCheck.Location = new System.Drawing.Point(8, 36);
			this.mondayCheck.Name = "mondayCheck";
			this.mondayCheck.Size = new System.Drawing.Size(120, 23);
			this.mondayCheck.TabIndex = 1;
			this.mondayCheck.Text = "Monday";
			this.mondayCheck.Click += onWeekDayChecked;
			// 
			// tuesdayCheck
			// 
			this.tuesdayCheck.Location = new System.Drawing.Point(8, 56);
			this.tuesdayCheck.Name = "tuesdayCheck";
			this.tuesdayCheck.Size = new System.Drawing.Size(120, 23);
			this.tuesdayCheck.TabIndex = 1;
			this.tuesdayCheck.Text = "Tuesday";
			this.tuesdayCheck.Click += onWeekDayChecked;
			// 
			// wednesdayCheck
			// 
			this.wednesdayCheck.Location = new System.Drawing.Point(160, 16);
			this.wednesdayCheck.Name = "wednesdayCheck";
			this.wednesdayCheck.Size = new System.Drawing.Size(120, 23);
			this.wednesdayCheck.TabIndex = 1;
			this.wednesdayCheck.Text = "Wednesday";
			this.wednesdayCheck.Click += onWeekDayChecked;
			// 
			// thursdayCheck
			// 
			this.thursdayCheck.Location = new System.Drawing.Point(160, 36);
			this.thursdayCheck.Name = "thursdayCheck";
			this.thursdayCheck.Size = new System.Drawing.Size(120, 23);
			this.thursdayCheck.TabIndex = 1;
			this.thursdayCheck.Text = "Thursday";
			this.thursdayCheck.Click += onWeekDayChecked;
			// 
			// fridayCheck
			// 
			this.fridayCheck.Location = new System.Drawing.Point(312, 16);
			this.fridayCheck.Name = "fridayCheck";
			this.fridayCheck.Size = new System.Drawing.Size(120, 23);
			this.fridayCheck.TabIndex = 1;
			this.fridayCheck.Text = "Friday";
			this.fridayCheck.Click += onWeekDayChecked;
			// 
			// saturdayCheck
			// 
			this.saturdayCheck.Location = new System.Drawing.Point(312, 36);
			this.saturdayCheck.Name = "saturdayCheck";
			this.saturdayCheck.Size = new System.Drawing.Size(120, 23);
			this.saturdayCheck.TabIndex = 1;
			this.saturdayCheck.Text = "Saturday";
			this.saturdayCheck.Click += onWeekDayChecked;
			// 
			// monthlyGroupBox
			// 
			this.monthlyGroupBox.Controls.Add(this.monthlyCheck);
			this.monthlyGroupBox.Controls.Add(this.monthlyLastLabel);
			this.monthlyGroupBox.Controls.Add(this.numMonthsUpDown);
			this.monthlyGroupBox.Controls.Add(this.monthlyMonthsLabel);
			this.monthlyGroupBox.Controls.Add(this.monthdaysGroupBox);
			this.monthlyGroupBox.Location = new System.Drawing.Point(8, monthlyGroupTop);
			this.monthlyGroupBox.Name = "monthlyGroupBox";
			this.monthlyGroupBox.Size = new System.Drawing.Size(452, monthlyGroupBoxHeight);
			this.monthlyGroupBox.TabIndex = 0;
			this.monthlyGroupBox.TabStop = false;
			this.monthlyGroupBox.Text = "Monthly";
			// 
			// monthlyCheck
			// 
			this.monthlyCheck.Location = new System.Drawing.Point(8, 16);
			this.monthlyCheck.Name = "monthlyCheck";
			this.monthlyCheck.Size = new System.Drawing.Size(400, 23);
			this.monthlyCheck.Text = "Retain Monthly Backups";
			this.monthlyCheck.Click += new EventHandler(onMonthlyChecked);
			// 
			// monthlyLastLabel
			// 
			this.monthlyLastLabel.AutoSize = true;
			this.monthlyLastLabel.Location = new System.Drawing.Point(16, 50);
			this.monthlyLastLabel.Name = "monthlyLastLabel";
			this.monthlyLastLabel.Size = new System.Drawing.Size(80, 30);
			this.monthlyLastLabel.Text = "Last:";
			// 
			// numMonthsUpDown
			// 
			this.numMonthsUpDown.Location = new System.Drawing.Point(100, 45);
			this.numMonthsUpDown.Size = new System.Drawing.Size(50, 25);
			this.numMonthsUpDown.Value = 1;
			this.numMonthsUpDown.Minimum = 1;
			this.numMonthsUpDown.Maximum = 60;
			this.numMonthsUpDown.DecimalPlaces = 0;
			this.numMonthsUpDown.ValueChanged += onNumMonthsChanged;
			// 
			// monthlyMonthsLabel
			// 
			this.monthlyMonthsLabel.AutoSize = true;
			this.monthlyMonthsLabel.Location = new System.Drawing.Point(155, 50);
			this.monthlyMonthsLabel.Name = "monthlyMonthsLabel";
			this.monthlyMonthsLabel.Size = new System.Drawing.Size(150, 30);
			this.monthlyMonthsLabel.Text = "Months";
			// 
			// monthdaysGroupBox
			// 
			this.monthdaysGroupBox.SuspendLayout();
			this.monthdaysGroupBox.Location = new System.Drawing.Point(8, 75);
			this.monthdaysGroupBox.Name = "monthdaysGroupBox";
			this.monthdaysGroupBox.Size = new System.Drawing.Size(436, 165);
			this.monthdaysGroupBox.TabIndex = 0;
			this.monthdaysGroupBox.TabStop = false;
			this.monthdaysGroupBox.Text = "Days";
			// ... Lay-out columns (left to right) starts at 8 and increments by 85.
			// ... Lay-out rows (top to bottom) starts at 16 and increments by 20.
			for (int i = 1; i < 33; i++)
			{
				var dayCheck = new CheckBox();
				dayCheck.TabIndex = i;
				dayCheck.Click += onMonthDayChecked;
				dayCheck.Name = i.ToString();
				if (i <= 31)
					dayCheck.Text = i.ToString();
				else
					dayCheck.Text = "Last";
				int groupRow = (i - 1) / 7; // row index
				int groupColumn = (i - 1) % 7; // column index
				int left = 8 + groupRow * 85;
				int columnTop = 16  + groupColumn * 20;
				dayCheck.Location = new System.Drawing.Point(left, columnTop);
				dayCheck.Size = new System.Drawing.Size(85, 23);
				dayCheckBoxes.Add(dayCheck);
				this.monthdaysGroupBox.Controls.Add(dayCheck);
			}
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(289, okBtnTop);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 25);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "OK";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.MouseClick += okBtn_MouseClick;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(370, okBtnTop);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 25);
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.cancelBtn.MouseClick += new MouseEventHandler(cancelBtn_MouseClick);
			// 
			// helpBtn
			// 
			this.helpBtn.Location = new System.Drawing.Point(450, okBtnTop);
			this.helpBtn.Name = "helpBtn";
			this.helpBtn.Size = new System.Drawing.Size(25, 25);
			int imageSize = BasePage.getScaledIconSize(new List<int> { 16, 24, 32, 48 });
			var helpIconBmp = new Icon(BriroNo.icons.Resource.help, imageSize, imageSize).ToBitmap();
			this.helpBtn.Image = helpIconBmp;
			this.helpBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.helpBtn.UseVisualStyleBackColor = true;
			this.helpBtn.MouseClick += new MouseEventHandler(helpBtn_MouseClick);
			// 
			// ScheduleBackupLPage
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(484, pageHeight);
			this.Controls.Add(this.backupLocationGroupBox);
			this.Controls.Add(this.safeLabel);
			this.Controls.Add(this.safeCombo);
			this.Controls.Add(this.performBackupCheck);
			this.Controls.Add(this.startLabel);
			this.Controls.Add(this.startTimePicker);
			this.Controls.Add(this.retentionPolicyGroupBox);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.helpBtn);
			this.Name = "ScheduleBackupLPage";
			this.Text = "Schedule Backup";
			this.weekdaysGroupBox.ResumeLayout(false);
			this.monthdaysGroupBox.ResumeLayout(false);
			this.monthlyGroupBox.ResumeLayout(false);
			this.weeklyGroupBox.ResumeLayout(false);
			this.dailyGroupBox.ResumeLayout(false);
			this.retentionPolicyGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
