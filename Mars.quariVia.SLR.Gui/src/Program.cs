/*
 * Starts the SLR capture application. It first primes settings, handles reset arguments and
 * refuses a second instance. It then sets up reporting, logging, language and activation before
 * running the main form. TWAIN listener events arrive through three static handlers, which move
 * onto the form's thread and then switch the form's mode or raise it. The handlers are attached
 * before the listener starts and detached after Application.Run returns, and they ignore events
 * until MainForm is assigned.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Mars.Common;
using Mars.Common.Exeptions;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.quariVia.Core.Options;
using Mars.quariVia.Core.Protection;

namespace Mars.quariVia.SLR.Gui
{
    internal static class Program
    {
        /// <summary>
        /// Assigned once in Main, after the TWAIN listener is already running; the handlers below
        /// drop any event that arrives while it is still null.
        /// </summary>
        internal static FormMain MainForm { get; private set; }

        private static string AssemblyVersion
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// When called off the form's thread, the handler re-posts itself through BeginInvoke, so
        /// ChangeAppMode only runs on the UI thread; closing the data source returns the form to
        /// Standard mode.
        /// </summary>
        private static void TWAINOnCloseDs(object sender, EventArgs e)
        {
            if (MainForm == null)
                return;

            if (MainForm.InvokeRequired)
                MainForm.BeginInvoke(new EventHandler(TWAINOnCloseDs), new object[] { sender, e });
            else
                MainForm.ChangeAppMode(ApplicationMode.Standard);
        }

        private static void TWAINOnOpenDs(object sender, EventArgs e)
        {
            if (MainForm == null)
                return;

            if (MainForm.InvokeRequired)
                MainForm.BeginInvoke(new EventHandler(TWAINOnOpenDs), new object[] {sender, e});
            else
                MainForm.ChangeAppMode(ApplicationMode.TwainCapture);
        }

        private static void TWAINOnGoToForeground(object sender, EventArgs e)
        {
            if (MainForm == null)
                return;

            if (MainForm.InvokeRequired)
            {
                MainForm.BeginInvoke(new EventHandler(TWAINOnGoToForeground), new object[] {sender, e});
                // The requeued call shows and raises the form, so this call must stop here.
                return;
            }

            if (!MainForm.Visible)
                MainForm.Show();

            UnmanagedUtilities.BringAppToFront(MainForm.Handle);
        }
        
        /// <summary>
        /// For Mono's settings provider, which resets nothing before a setting is read and saves a
        /// default never set as an empty value: every part's settings are read and set to their own
        /// values before the first Reset or Save.
        /// </summary>
        internal static void LoadSettings()
        {
            foreach (var settings in ResetOptions.Parts.Append(Properties.Settings.Default))
                foreach (SettingsProperty property in settings.Properties)
                    settings[property.Name] = settings[property.Name];
        }

        [STAThread]
        private static void Main(string[] args)
        {
            LoadSettings();

            // When Reset returns true for these arguments, the process exits here, before the
            // single-instance check, so a reset also runs while another copy is open.
            if (ResetOptions.Reset(args, FormMain.ResetOptions))
                return;

            // A second copy exits silently when IsAppAlreadyRunning reports the named instance.
            if (UnmanagedUtilities.IsAppAlreadyRunning("quariVia2Running"))
                return;

            // Relative names such as activationlib.dll.config below resolve against this
            // directory, which is the executable's folder.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));

            string appConfigFile = System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (!string.IsNullOrEmpty(appConfigFile))
            {
                // Only the bare file name is kept; an empty or null path is passed on unchanged.
                appConfigFile = Path.GetFileName(appConfigFile);
            }

            // The user-level configuration is opened only to learn its file path for the report
            // list.
            var configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);
            var userConfigFile = configFile.FilePath;

            // The same list feeds AppInfo.Init and the exception handler's report files.
            string[] additionalReportFiles = new string[] {appConfigFile, userConfigFile, "activationlib.dll.config"};
            ProductType productType = ProductType.Application;
            AppInfo.Init("quariVia", AssemblyVersion, DeviceType.SLR, productType, additionalReportFiles);
            AppInfo.LoadPersonalizeStrings();

            UnhandledExceptionsHandler.Start();
            foreach (string reportfile in additionalReportFiles)
                UnhandledExceptionsHandler.AddReportFile(reportfile);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Log.Init();
            Log.Info("Started");

            ProtectionStatus.AppCode = (byte)252;
            ProtectionStatus.AppCode = (byte)254;
            ProtectionStatus.DemoMode = true;

            Languages.LoadList();
            Languages.SelectedId = Core.Properties.Settings.Default.Language;

            ActivationCheck.Handle();

            UnmanagedUtilities.OnGoToForeground += TWAINOnGoToForeground;
            UnmanagedUtilities.OnOpenDS += TWAINOnOpenDs;
            UnmanagedUtilities.OnCloseDS += TWAINOnCloseDs;
            // All three handlers are attached before the listener starts, so no early event is
            // raised with nothing subscribed.
            UnmanagedUtilities.StartTWAINListener();

            MainForm = new FormMain();

            if (args.Contains("/twain"))
                MainForm.SetTWAINStartedMode();

            // Blocks until the main form closes; the teardown below undoes the setup in reverse
            // order.
            Application.Run(MainForm);

            UnmanagedUtilities.StopTWAINListener();

            UnmanagedUtilities.OnGoToForeground -= TWAINOnGoToForeground;
            UnmanagedUtilities.OnOpenDS -= TWAINOnOpenDs;
            UnmanagedUtilities.OnCloseDS -= TWAINOnCloseDs;

            UnhandledExceptionsHandler.Stop();
        }
    }
}
