/*
 * Builds a tabbed options dialog. InitializeComponent creates every tab, the constructor removes
 * the tabs whose OptionPage flag is missing from pages, and LoadSettings then fills every control
 * from the stored settings, including controls on removed tabs. OK runs CheckInput, then
 * SaveSettings, which writes only the groups of the pages still shown, and then closes with
 * DialogResult.OK. Cancel closes without writing anything. Reset resets the stored settings of
 * every part through ResetOptions. UpdateEnabled keeps dependent controls enabled only while their
 * check boxes allow it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Mars.Common;
using Mars.quariVia.Voice;

using Settings = Mars.quariVia.Core.Properties.Settings;
using VoiceSettings = Mars.quariVia.Voice.Settings;
using Resources = Mars.quariVia.Core.Properties.Resources;

namespace Mars.quariVia.Core.Options
{
	/// <summary>
	/// The program's options, a tab for each page asked for that has settings. OK checks and saves
	/// them (in force at once), Cancel leaves the settings as they were; the voice commands of
	/// VoiceOptionsControl take effect and are saved as they change, the way that control binds
	/// them.
	/// </summary>
	public class OptionsForm : Form
	{
		/// <summary>
		/// Lowest size limit, in KB, that CheckInput accepts while limiting is on; the numeric box
		/// itself goes down to 0.
		/// </summary>
		private const int MinImageSizeLimitKb = 10;
		/// <summary>
		/// Flags of the pages asked for; Has reads them to decide which tabs stay, which inputs are
		/// checked and which setting groups are written.
		/// </summary>
		private readonly OptionPage pages;

		private TabControl tabs;
		private TabPage tabFiles;
		private TextBox txtImageFolder;
		private Button btnBrowse;
		private TextBox txtImagePrefix;
		private CheckBox chkUseImageCounter;
		private NumericUpDown numImageCounter;
		private CheckBox chkSeparateYear;
		private CheckBox chkSeparateMonth;
		private CheckBox chkSeparateDay;
		private CheckBox chkFlattenDate;
		private CheckBox chkOverwriteExistingImage;
		private CheckBox chkAskBeforeSave;
		private Label lblNextImage;
		private TabPage tabImage;
		private NumericUpDown numImageCompression;
		private CheckBox chkLimitImageSize;
		private NumericUpDown numImageSizeLimit;
		private NumericUpDown numMaxImageCompression;
		private CheckBox chkEnableImageProcessing;
		private ComboBox cmbProcessingWindowMode;
		private CheckBox chkEnableFaceDetection;
		private CheckBox chkEnableFaceTracking;
		private NumericUpDown numFaceTrackingSpeed;
		private TabPage tabGeneral;
		private ComboBox cmbLanguage;
		private CheckBox chkHideToTray;
		private CheckBox chkCloseOnCapture;
		private TabPage tabVoice;
		private VoiceOptionsControl voiceOptions;
		private CheckBox chkVoiceInformantEnabled;
		private TabPage tabSecurity;
		private Button btnReset;
		private Button btnOk;
		private Button btnCancel;

		/// <summary>
		/// InitializeComponent must run first, because the removals and LoadSettings use the fields
		/// it creates.
		/// </summary>
		public OptionsForm(OptionPage pages)
		{
			this.pages = pages;
			InitializeComponent();
			if (!Has(OptionPage.Generic30))
				tabs.TabPages.Remove(tabFiles);
			if (!Has(OptionPage.Generic30_Wi))
				tabs.TabPages.Remove(tabImage);
			if (!Has(OptionPage.Generic))
				tabs.TabPages.Remove(tabGeneral);
			if (!Has(OptionPage.Voice))
				tabs.TabPages.Remove(tabVoice);
			if (!Has(OptionPage.Security))
				tabs.TabPages.Remove(tabSecurity);
			LoadSettings();
		}

		/// <summary>
		/// True when any bit of page is set; for example, pages Generic30|Voice (9) with page Voice
		/// (8) gives 9 &amp; 8 = 8, so true.
		/// </summary>
		private bool Has(OptionPage page)
		{
			return (pages & page) != 0;
		}

		/// <summary>
		/// Call this only once, since cmbLanguage.Items.AddRange appends the language list each
		/// time.
		/// </summary>
		private void LoadSettings()
		{
			Settings settings = Settings.Default;
			txtImageFolder.Text = settings.ImageFolder;
			txtImagePrefix.Text = settings.ImagePrefix;
			chkUseImageCounter.Checked = settings.UseImageCounter;
			// NumericUpDown.Value throws outside Minimum..Maximum, so a negative stored counter is
			// shown as 0.
			numImageCounter.Value = Math.Max(0, settings.ImageCounter);
			chkSeparateYear.Checked = settings.SeparateYear;
			chkSeparateMonth.Checked = settings.SeparateMonth;
			chkSeparateDay.Checked = settings.SeparateDay;
			chkFlattenDate.Checked = settings.FlattenDate;
			chkOverwriteExistingImage.Checked = settings.OverwriteExistingImage;
			chkAskBeforeSave.Checked = settings.AskBeforeSave;
			// Shows the name that the stored settings would give the next JPEG, with backslashes
			// turned into the platform separator; it is not refreshed while the fields are edited.
			lblNextImage.Text = "Next image: " + Path.Combine(settings.ImageFolder, FileNameGenerator.GetCurrentName(ImageFormat.Jpeg).Replace('\\', Path.DirectorySeparatorChar));

			numImageCompression.Value = Clamp(numImageCompression, settings.ImageCompression);
			chkLimitImageSize.Checked = settings.LimitImageSize;
			// The limit is stored in bytes and shown in KB; 51300 shows as 50 because integer
			// division drops the remainder, so a save writes 51200.
			numImageSizeLimit.Value = Clamp(numImageSizeLimit, settings.ImageSizeLimit / 1024);
			numMaxImageCompression.Value = Clamp(numMaxImageCompression, settings.MaxImageCompression);
			chkEnableImageProcessing.Checked = settings.EnableImageProcessing;
			// Three items give the range 0..2, so a stored 5 selects index 2 and -1 selects index
			// 0.
			cmbProcessingWindowMode.SelectedIndex = (int)Clamp(settings.ProcessingWindowMode, 0, cmbProcessingWindowMode.Items.Count - 1);
			chkEnableFaceDetection.Checked = settings.EnableFaceDetection;
			chkEnableFaceTracking.Checked = settings.EnableFaceTracking;
			numFaceTrackingSpeed.Value = Clamp(numFaceTrackingSpeed, settings.FaceTrackingSpeed);

			cmbLanguage.Items.AddRange(Languages.List.Cast<object>().ToArray());
			// Picks the saved language by Id, ignoring case, and falls back to
			// Languages.SelectedLanguage when no Id matches.
			cmbLanguage.SelectedItem = Languages.List.FirstOrDefault(l => string.Equals(l.Id, settings.Language, StringComparison.OrdinalIgnoreCase)) ?? Languages.SelectedLanguage;
			chkHideToTray.Checked = settings.HideToTray;
			chkCloseOnCapture.Checked = settings.CloseOnCapture;
			chkVoiceInformantEnabled.Checked = VoiceSettings.Default.VoiceInformantEnabled;
			// CheckedChanged fired above only for boxes that turned true, so the enable rules are
			// applied once here for every box.
			UpdateEnabled(this, EventArgs.Empty);
		}

		/// <summary>
		/// The text of what is wrong on the pages shown (and the page is brought forward), or null.
		/// </summary>
		internal string CheckInput()
		{
			// Only pages that are shown are checked, and the first failure wins, in this order:
			// folder, prefix, size limit. An empty folder passes. An empty prefix also passes,
			// because All is true on an empty string, while "img_1" fails on the underscore.
			if (Has(OptionPage.Generic30))
			{
				string folder = txtImageFolder.Text.Trim();
				if (folder.Length > 0 && !Directory.Exists(folder))
					return Refuse(tabFiles, txtImageFolder, Resources.Options_WrongFolder);
				if (!txtImagePrefix.Text.All(char.IsLetterOrDigit))
					return Refuse(tabFiles, txtImagePrefix, Resources.Options_WrongPrefix);
			}
			// For example, 5 KB with the limit box checked is refused, while 0 KB with it
			// unchecked is accepted.
			if (Has(OptionPage.Generic30_Wi) && chkLimitImageSize.Checked && numImageSizeLimit.Value < MinImageSizeLimitKb)
				return Refuse(tabImage, numImageSizeLimit, Resources.ImageSizeLimitTooLow);
			return null;
		}

		/// <summary>
		/// Brings the page forward and marks the control for BtnOkClick to focus, then returns the
		/// message unchanged so that callers can return its result directly.
		/// </summary>
		private string Refuse(TabPage page, Control control, string message)
		{
			tabs.SelectedTab = page;
			ActiveControl = control;
			return message;
		}

		/// <summary>
		/// Settings of hidden pages keep their stored values even though their controls were
		/// loaded. The voice settings live in their own store and are saved separately, and
		/// Informant.Enabled takes the new value at once.
		/// </summary>
		private void SaveSettings()
		{
			Settings settings = Settings.Default;
			if (Has(OptionPage.Generic30))
			{
				settings.ImageFolder = txtImageFolder.Text.Trim();
				settings.ImagePrefix = txtImagePrefix.Text;
				settings.UseImageCounter = chkUseImageCounter.Checked;
				// The box's maximum of int.MaxValue keeps this cast within the int range.
				settings.ImageCounter = (int)numImageCounter.Value;
				settings.SeparateYear = chkSeparateYear.Checked;
				settings.SeparateMonth = chkSeparateMonth.Checked;
				settings.SeparateDay = chkSeparateDay.Checked;
				settings.FlattenDate = chkFlattenDate.Checked;
				settings.OverwriteExistingImage = chkOverwriteExistingImage.Checked;
				settings.AskBeforeSave = chkAskBeforeSave.Checked;
			}
			if (Has(OptionPage.Generic30_Wi))
			{
				settings.ImageCompression = (int)numImageCompression.Value;
				settings.LimitImageSize = chkLimitImageSize.Checked;
				// KB back to bytes; the box's maximum of int.MaxValue / 1024 = 2097151 gives
				// 2147482624, which stays within int.
				settings.ImageSizeLimit = (int)numImageSizeLimit.Value * 1024;
				settings.MaxImageCompression = (int)numMaxImageCompression.Value;
				settings.EnableImageProcessing = chkEnableImageProcessing.Checked;
				settings.ProcessingWindowMode = cmbProcessingWindowMode.SelectedIndex;
				settings.EnableFaceDetection = chkEnableFaceDetection.Checked;
				settings.EnableFaceTracking = chkEnableFaceTracking.Checked;
				settings.FaceTrackingSpeed = (int)numFaceTrackingSpeed.Value;
			}
			if (Has(OptionPage.Generic))
			{
				// Relies on the item LoadSettings selected; the Id is both stored and handed to
				// Languages.SelectedId.
				var language = (Language)cmbLanguage.SelectedItem;
				settings.Language = language.Id;
				Languages.SelectedId = language.Id;
				settings.HideToTray = chkHideToTray.Checked;
				settings.CloseOnCapture = chkCloseOnCapture.Checked;
			}
			if (Has(OptionPage.Voice))
			{
				VoiceSettings.Default.VoiceInformantEnabled = chkVoiceInformantEnabled.Checked;
				Informant.Enabled = chkVoiceInformantEnabled.Checked;
				VoiceSettings.Default.Save();
			}
			settings.Save();
		}

		/// <summary>
		/// On an error the form stays open, because DialogResult is left unset; setting it to OK is
		/// what closes the modal dialog.
		/// </summary>
		private void BtnOkClick(object sender, EventArgs e)
		{
			string error = CheckInput();
			if (error != null)
			{
				MessageBox.Show(this, error, Resources.Common_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ActiveControl.Focus();
				return;
			}
			SaveSettings();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Puts every setting of the program back to its default, once confirmed, and closes.
		/// </summary>
		private void BtnResetClick(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, Resources.Options_ResetDefault, Resources.Common_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				return;
			ResetOptions.ResetAll();
			// ResetAll only resets and saves the settings, so the informant is set here to the
			// reset value. The dialog closes without SaveSettings so that its edited controls do
			// not overwrite the defaults.
			Informant.Enabled = VoiceSettings.Default.VoiceInformantEnabled;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Starts the browser at the full path of the current folder when that folder exists; a
		/// relative folder resolves against the current directory. Cancelling keeps the text as it
		/// was.
		/// </summary>
		private void BtnBrowseClick(object sender, EventArgs e)
		{
			using (var dialog = new FolderBrowserDialog())
			{
				if (Directory.Exists(txtImageFolder.Text))
					dialog.SelectedPath = Path.GetFullPath(txtImageFolder.Text);
				if (dialog.ShowDialog(this) == DialogResult.OK)
					txtImageFolder.Text = dialog.SelectedPath;
			}
		}

		/// <summary>
		/// Only announces the choice; nothing is stored until OK.
		/// </summary>
		private void CmbLanguageSelectionChangeCommitted(object sender, EventArgs e)
		{
			MessageBox.Show(this, Resources.Options_LanguageSelected + ": " + cmbLanguage.SelectedItem, Resources.Common_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Every box made by AddCheckBox calls this. Tracking speed needs both detection and
		/// tracking, so turning detection off disables the tracking box and the speed even while
		/// tracking stays checked.
		/// </summary>
		private void UpdateEnabled(object sender, EventArgs e)
		{
			numImageCounter.Enabled = chkUseImageCounter.Checked;
			numImageSizeLimit.Enabled = numMaxImageCompression.Enabled = chkLimitImageSize.Checked;
			cmbProcessingWindowMode.Enabled = chkEnableImageProcessing.Checked;
			chkEnableFaceTracking.Enabled = chkEnableFaceDetection.Checked;
			numFaceTrackingSpeed.Enabled = chkEnableFaceDetection.Checked && chkEnableFaceTracking.Checked;
		}

		/// <summary>
		/// Fits a stored int into the box's range so that setting Value does not throw; a
		/// FaceTrackingSpeed of 0 becomes 1 and 50 becomes 30.
		/// </summary>
		private static decimal Clamp(NumericUpDown box, int value)
		{
			return Clamp(value, box.Minimum, box.Maximum);
		}

		private static decimal Clamp(decimal value, decimal min, decimal max)
		{
			return Math.Min(Math.Max(value, min), max);
		}

		#region Designer code

		/// <summary>
		/// The label is placed 3 pixels below y so that its text lines up with a control placed at
		/// the same y.
		/// </summary>
		private static Label AddLabel(Control parent, string text, int x, int y)
		{
			var label = new Label { AutoSize = true, Location = new Point(x, y + 3), Text = text };
			parent.Controls.Add(label);
			return label;
		}

		/// <summary>
		/// Each box is wired to UpdateEnabled, so any check change re-applies the enable rules.
		/// </summary>
		private CheckBox AddCheckBox(Control parent, string name, string text, int x, int y, int width = 440)
		{
			var box = new CheckBox { Name = name, Location = new Point(x, y), Size = new Size(width, 22), Text = text };
			box.CheckedChanged += UpdateEnabled;
			parent.Controls.Add(box);
			return box;
		}

		private static NumericUpDown AddNumber(Control parent, string name, int x, int y, int min, int max)
		{
			var box = new NumericUpDown { Name = name, Location = new Point(x, y), Size = new Size(90, 20), Minimum = min, Maximum = max };
			parent.Controls.Add(box);
			return box;
		}

		/// <summary>
		/// Pages are added in call order, which sets the order of the tabs.
		/// </summary>
		private static TabPage AddPage(TabControl tabs, string name, string text)
		{
			var page = new TabPage { Name = name, Text = text, Padding = new Padding(3), UseVisualStyleBackColor = true };
			tabs.TabPages.Add(page);
			return page;
		}

		/// <summary>
		/// AcceptButton runs BtnOkClick on Enter; CancelButton, with DialogResult.Cancel, closes on
		/// Esc without saving.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabs = new System.Windows.Forms.TabControl();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tabs
			// 
			this.tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabs.Location = new System.Drawing.Point(8, 8);
			this.tabs.Name = "tabs";
			this.tabs.Size = new System.Drawing.Size(504, 366);
			this.tabs.TabIndex = 0;
			// 
			// tabFiles
			// 
			this.tabFiles = AddPage(this.tabs, "tabFiles", "Files");
			AddLabel(this.tabFiles, "Image folder (empty: the program's folder):", 10, 10);
			this.txtImageFolder = new TextBox { Name = "txtImageFolder", Location = new Point(10, 34), Size = new Size(434, 20) };
			this.btnBrowse = new Button { Name = "btnBrowse", Location = new Point(450, 32), Size = new Size(32, 24), Text = "..." };
			this.btnBrowse.Click += new System.EventHandler(this.BtnBrowseClick);
			this.tabFiles.Controls.Add(this.txtImageFolder);
			this.tabFiles.Controls.Add(this.btnBrowse);
			AddLabel(this.tabFiles, "File name prefix (letters and digits):", 10, 68);
			this.txtImagePrefix = new TextBox { Name = "txtImagePrefix", Location = new Point(250, 68), Size = new Size(120, 20) };
			this.tabFiles.Controls.Add(this.txtImagePrefix);
			this.chkUseImageCounter = AddCheckBox(this.tabFiles, "chkUseImageCounter", "Number the images; next number:", 10, 98, 236);
			this.numImageCounter = AddNumber(this.tabFiles, "numImageCounter", 250, 99, 0, int.MaxValue);
			AddLabel(this.tabFiles, "Folders by date:", 10, 130);
			this.chkSeparateYear = AddCheckBox(this.tabFiles, "chkSeparateYear", "Year", 28, 152, 80);
			this.chkSeparateMonth = AddCheckBox(this.tabFiles, "chkSeparateMonth", "Month", 112, 152, 80);
			this.chkSeparateDay = AddCheckBox(this.tabFiles, "chkSeparateDay", "Day", 196, 152, 80);
			this.chkFlattenDate = AddCheckBox(this.tabFiles, "chkFlattenDate", "All in one folder (yy-mm-dd) instead of nested folders", 28, 176);
			this.chkOverwriteExistingImage = AddCheckBox(this.tabFiles, "chkOverwriteExistingImage", "Overwrite an image of the same name", 10, 212);
			this.chkAskBeforeSave = AddCheckBox(this.tabFiles, "chkAskBeforeSave", "Ask where to save each image", 10, 238);
			this.lblNextImage = AddLabel(this.tabFiles, string.Empty, 10, 276);
			// 
			// tabImage
			// 
			this.tabImage = AddPage(this.tabs, "tabImage", "Image");
			AddLabel(this.tabImage, "JPEG compression (%):", 10, 12);
			this.numImageCompression = AddNumber(this.tabImage, "numImageCompression", 300, 12, 0, 100);
			this.chkLimitImageSize = AddCheckBox(this.tabImage, "chkLimitImageSize", "Limit the file size to (KB):", 10, 42, 286);
			this.numImageSizeLimit = AddNumber(this.tabImage, "numImageSizeLimit", 300, 43, 0, int.MaxValue / 1024);
			AddLabel(this.tabImage, "Highest compression to reach the limit (%):", 28, 72);
			this.numMaxImageCompression = AddNumber(this.tabImage, "numMaxImageCompression", 300, 72, 0, 100);
			this.chkEnableImageProcessing = AddCheckBox(this.tabImage, "chkEnableImageProcessing", "Crop captured images around the face", 10, 110);
			AddLabel(this.tabImage, "Processing window:", 28, 138);
			this.cmbProcessingWindowMode = new ComboBox { Name = "cmbProcessingWindowMode", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(170, 138), Size = new Size(260, 21) };
			this.cmbProcessingWindowMode.Items.AddRange(new object[] { "Always show", "Show when the face is in doubt", "Never show" });
			this.tabImage.Controls.Add(this.cmbProcessingWindowMode);
			this.chkEnableFaceDetection = AddCheckBox(this.tabImage, "chkEnableFaceDetection", "Find the face in the live view", 10, 176);
			this.chkEnableFaceTracking = AddCheckBox(this.tabImage, "chkEnableFaceTracking", "Follow the face", 28, 202);
			AddLabel(this.tabImage, "Face searches a second:", 46, 230);
			this.numFaceTrackingSpeed = AddNumber(this.tabImage, "numFaceTrackingSpeed", 300, 230, 1, 30);
			// 
			// tabGeneral
			// 
			this.tabGeneral = AddPage(this.tabs, "tabGeneral", "General");
			AddLabel(this.tabGeneral, "Language:", 10, 12);
			this.cmbLanguage = new ComboBox { Name = "cmbLanguage", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Size = new Size(220, 21) };
			this.cmbLanguage.SelectionChangeCommitted += new System.EventHandler(this.CmbLanguageSelectionChangeCommitted);
			this.tabGeneral.Controls.Add(this.cmbLanguage);
			this.chkHideToTray = AddCheckBox(this.tabGeneral, "chkHideToTray", "Hide to the notification area when the window is closed", 10, 48);
			this.chkCloseOnCapture = AddCheckBox(this.tabGeneral, "chkCloseOnCapture", "Close the window after a capture to TWAIN", 10, 74);
			// 
			// tabVoice
			// 
			this.tabVoice = AddPage(this.tabs, "tabVoice", "Voice");
			this.voiceOptions = new VoiceOptionsControl { Name = "voiceOptions", Location = new Point(3, 3) };
			this.tabVoice.Controls.Add(this.voiceOptions);
			this.chkVoiceInformantEnabled = AddCheckBox(this.tabVoice, "chkVoiceInformantEnabled", "Count down aloud before each capture", 14, 300);
			// 
			// tabSecurity
			// 
			this.tabSecurity = AddPage(this.tabs, "tabSecurity", "Security");
			this.btnReset = new Button { Name = "btnReset", Location = new Point(10, 12), Size = new Size(220, 25), Text = Resources.Option_Reset };
			this.btnReset.Click += new System.EventHandler(this.BtnResetClick);
			this.tabSecurity.Controls.Add(this.btnReset);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Location = new System.Drawing.Point(356, 384);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(437, 384);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(520, 420);
			this.Controls.Add(this.tabs);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
