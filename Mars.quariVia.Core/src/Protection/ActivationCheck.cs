/*
 * Gates application startup on the activation state kept by a Windows service. Handle first makes
 * sure the service runs, relaunching the executable elevated if starting it fails. It then builds
 * an ActivationManager, reads the stored status and, depending on it, exits, enters demo mode, or
 * validates the serial number and codes before clearing ProtectionStatus.DemoMode and recording
 * SerialNumber. Invalid data goes through ResetIsActivatedAndRestart, which shows the reason from
 * GetInvalidMessage, clears the stored activation and restarts the application. Every fatal path
 * shows a stop message box and ends the process with exit code 0.
 */
namespace Mars.quariVia.Core.Protection
{
    #region Using Directives

    using System;
    using System.Windows.Forms;
    using Mars.quariVia.Core;
    using Mars.Common;
    using Mars.Common.Logging;
    using ActivationLib;
    using Mars.Common.Tools;
    using System.ServiceProcess;
    using System.Diagnostics;
    using Activation.Shared;

    #endregion Using Directives

    public static class ActivationCheck
    {
        #region Variables

        /// <summary>
        /// Set only on the two successful paths in Handle (Activated with valid codes, and
        /// NotConfirmed with valid codes), so it stays null in demo mode or when Handle has not
        /// run.
        /// </summary>
        public static string SerialNumber
        {
            get;
            private set;
        }

        #endregion Variables

        #region Functions

        /// <summary>
        /// Validates the serial number format first and returns InvalidSerialNumber without calling
        /// CheckCodes if it fails. Otherwise it returns whatever CheckCodes reports for the
        /// authentication code, serial and pcCode, where pcCode is the hardware id that CheckStatus
        /// produced.
        /// </summary>
        private static CheckActivationDataResult CheckActivationData(ActivationData data, string pcCode)
        {
            if (!Codes.CheckSN(data.sSerialNumber))
            {
                return CheckActivationDataResult.InvalidSerialNumber;
            }

            CheckActivationDataResult res = Codes.CheckCodes(data.sAuthenticationCode, data.sSerialNumber, pcCode);
            return res;
        }

        /// <summary>
        /// Runs in a fixed order: service start, manager creation, status query, then per-status
        /// handling. Each step either succeeds or ends the process, so later steps can assume the
        /// earlier ones produced usable values.
        /// </summary>
        public static void Handle()
        {
            try
            {
                // ExitCode.None continues, and CouldNotStartService gets one elevated retry. Any
                // other result, such as a timeout or UnknownError, is fatal at once.
                switch (ActivationCheck.StartActivationService())
                {
                    case ExitCode.None:
                        break;
                    case ExitCode.CouldNotStartService:
                        // The elevated child is this same executable started with the "RunService"
                        // argument. Startup continues only if the child's exit code maps to
                        // ExitCode.None.
                        if (ActivationCheck.RunAsAdmin("RunService") != ExitCode.None)
                        {
                            MessageBox.Show(string.Format(TxtRes.ActivationFatal, TxtRes.CouldNotStartService),
                                            AppInfo.ProductName,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Stop);
                            Environment.Exit(0);
                        }

                        break;
                    default:
                        MessageBox.Show(string.Format(TxtRes.ActivationFatal, TxtRes.CouldNotStartService),
                                    AppInfo.ProductName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Stop);
                        Environment.Exit(0);
                        break;

                }
            }
            catch (Exception ex)
            {
                // Also reached when the elevation prompt is declined, because Process.Start then
                // throws instead of returning an exit code.
                MessageBox.Show(string.Format(TxtRes.ActivationFatal, ex.Message),
                    AppInfo.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                Log.Error(string.Format("{0}: {1}, {2}", TxtRes.ActivationFatal, ex.Message, ex.StackTrace));
                Environment.Exit(0);
            }

            ActivationManager am = null;
            try
            {
                // Any exception here is fatal, so am is non-null whenever execution passes this
                // try block.
                am = new ActivationManager((int)ProtectionStatus.AppCode, AppInfo.ProductName, Languages.SelectedLanguage.Id);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(TxtRes.ActivationFatal, ex.Message),
                    AppInfo.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                Log.Error(string.Format("{0}: {1}, {2}", TxtRes.ActivationFatal, ex.Message, ex.StackTrace));
                Environment.Exit(0);
            }

            ActivationData activationData = null;
            string userHwId = null;
            // The preset value only matters for the compiler, because a CheckStatus exception ends
            // the process before the switch is reached.
            ActivationManager.Status status = ActivationManager.Status.ServiceNotFound;
            try
            {
                // Besides the status, this fills in the stored activation data and the user's
                // hardware id. That id is later passed as pcCode when the codes are checked.
                status = am.CheckStatus("Demo", out activationData, out userHwId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(TxtRes.ActivationFatal, ex.Message),
                    AppInfo.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                Log.Error(string.Format("{0}: {1}, {2}", TxtRes.ActivationFatal, ex.Message, ex.StackTrace));
                Environment.Exit(0);
            }

            CheckActivationDataResult activationDataResult;
            switch (status)
            {
                case ActivationManager.Status.ServiceNotFound: // Service not found
                    {
                        MessageBox.Show(TxtRes.ServiceNotFound,
                            AppInfo.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                        Environment.Exit(0);
                    }
                    break;
                // An expired demo exits silently, without the message box that the other fatal
                // paths show.
                case ActivationManager.Status.ExpiredDemo: // Demo Mode Expired
                    {
                        Environment.Exit(0);
                    }
                    break;
                case ActivationManager.Status.Activated:
                    {
                        // Tries the year shifts 3, 2 and 1 in that order (0 is never tried) and
                        // stops at the first one whose extracted product code equals AppCode. For
                        // example, if shift 3 fails and shift 2 matches, exactly two extractions
                        // run. An invalid serial format skips the loop entirely.
                        bool validAppCodeFound = false;
                        if (Codes.CheckSN(activationData.sSerialNumber))
                        {
                            for (int yearsShift = 3; yearsShift != 0; --yearsShift)
                            {
                                uint productCode = Codes.ExtractProductCodesFormSN(activationData.sSerialNumber, yearsShift);
                                if (productCode == ProtectionStatus.AppCode)
                                {
                                    validAppCodeFound = true;
                                    break;
                                }
                            }
                        }

                        if (!validAppCodeFound)
                        {
                            // ResetIsActivatedAndRestart never returns, because it ends in
                            // Environment.Exit, so the code below runs only for a serial that
                            // matched.
                            ResetIsActivatedAndRestart(am, CheckActivationDataResult.InvalidSerialNumber);
                        }

                        bool res = false;
                        try
                        {
                            // Calls Activate again with the stored serial and replaces
                            // activationData through the out parameter, so the check below uses
                            // the data returned by this call rather than the stored copy.
                            ActivationManager.Status activateStatus = am.Activate(activationData.sSerialNumber,
                                                                @"http://www.activation-host.example/activation/quarivia/",
                                                                @"http://www.activation-mirror.example/activation/quarivia/",
                                                                @"http://www.activation-host.example/activation/quarivia/",
                                                                "testuser", "testuser", false,
                                                                out activationData);
                            // res is true only when Activate reports NotConfirmed. Every other
                            // returned status leads to the exit in the else branch.
                            res = activateStatus == ActivationManager.Status.NotConfirmed;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format(TxtRes.ActivationFatal, ex.Message),
                                   AppInfo.ProductName,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Stop);
                            Log.Error(string.Format("{0}: {1}, {2}", TxtRes.ActivationFatal, ex.Message, ex.StackTrace));
                            Environment.Exit(0);
                        }

                        if (res) // If confirmed try to check codes ones again
                        {
                            activationDataResult = CheckActivationData(activationData, userHwId);
                            if (activationDataResult == CheckActivationDataResult.Ok)
                            {
                                // DemoMode is cleared before the result dialog, but if ShowResult
                                // throws, the process exits and SerialNumber is never set.
                                ProtectionStatus.DemoMode = false;
                                try
                                {
                                    // The status argument 1 selects the success dialog, and the
                                    // text argument is left empty.
                                    am.ShowResult(1, string.Empty, activationData); // Show message "Activation is completed..."
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(string.Format(TxtRes.ActivationFatal, ex.Message),
                                                    AppInfo.ProductName,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Stop);
                                    Log.Error(string.Format("{0}: {1}, {2}", TxtRes.ActivationFatal, ex.Message, ex.StackTrace));
                                    Environment.Exit(0);
                                }

                                SerialNumber = activationData.sSerialNumber;
                            }
                            else
                            {
                                try
                                {
                                    // The status argument 0 selects the failure dialog, and the
                                    // process exits after the user dismisses it.
                                    am.ShowResult(0, TxtRes.IncorrectActivationData, activationData); // Show message "Activation codes incorrect..."
                                    Environment.Exit(0);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(string.Format(TxtRes.ActivationFatal, ex.Message),
                                                    AppInfo.ProductName,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Stop);
                                    // Passing None still shows the warning box, because None is
                                    // not Ok, but GetInvalidMessage yields an empty string for it,
                                    // so no specific reason is inserted.
                                    ResetIsActivatedAndRestart(am, CheckActivationDataResult.None);
                                }
                            }
                        }
                        else
                        {
                            Environment.Exit(0);
                        }
                    }
                    break;
                case ActivationManager.Status.NotConfirmed:
                    {
                        // The stored data is validated locally against the hardware id from
                        // CheckStatus, without calling Activate again. On failure the specific
                        // reason is shown, then activation is reset and the app restarts.
                        activationDataResult = CheckActivationData(activationData, userHwId);
                        if (activationDataResult != CheckActivationDataResult.Ok)
                        {
                            ResetIsActivatedAndRestart(am, activationDataResult);
                        }

                        ProtectionStatus.DemoMode = false;
                        SerialNumber = activationData.sSerialNumber;
                    }
                    break;
                case ActivationManager.Status.Demo: // Demo Mode
                    ProtectionStatus.DemoMode = true;
                    break;
                // Any other status leaves DemoMode and SerialNumber untouched and lets startup
                // continue.
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows a warning with the reason unless the result is Ok, then clears the stored
        /// activation so the next launch starts from a fresh state. Application.Restart launches a
        /// new instance, and Environment.Exit then ends the current one, so this method never
        /// returns normally.
        /// </summary>
        private static void ResetIsActivatedAndRestart(
            ActivationManager activationManager,
            CheckActivationDataResult activationDataResult)
        {
            if (activationManager == null)
            {
                throw new ArgumentNullException("activationManager");
            }

            if (activationDataResult != CheckActivationDataResult.Ok)
            {
                MessageBox.Show(string.Format(TxtRes.ActivationError, GetInvalidMessage(activationDataResult)),
                                AppInfo.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            activationManager.ResetActivation();
            Application.Restart();
            Environment.Exit(0);
        }

        /// <summary>
        /// Only the four invalid-code results have texts. Ok, None and any other value yield an
        /// empty string.
        /// </summary>
        private static string GetInvalidMessage(CheckActivationDataResult activationDataResult)
        {
            string msg = string.Empty;
            switch (activationDataResult)
            {
                case CheckActivationDataResult.InvalidActivationCode:
                    msg = TxtRes.InvalidActivationCode;
                    break;
                case CheckActivationDataResult.InvalidAuthenticationCode:
                    msg = TxtRes.InvalidAuthenticationCode;
                    break;
                case CheckActivationDataResult.InvalidSerialNumber:
                    msg = TxtRes.InvalidSerialNumber;
                    break;
                case CheckActivationDataResult.InvalidHardwareId:
                    msg = TxtRes.InvalidHardwareId;
                    break;
            }

            return msg;
        }

        /// <summary>
        /// Polls the service until it reaches a state that can be settled. Running returns None at
        /// once. Paused is continued and Stopped is started, and each then gets up to 3 seconds to
        /// reach Running before TimeoutStartingService is returned. Pending states sleep 500 ms and
        /// loop again, with no limit on the number of rounds. An InvalidOperationException from
        /// Continue or Start gives CouldNotStartService, and any other exception, such as one from
        /// reading Status, becomes UnknownError.
        /// </summary>
        public static ExitCode StartActivationService()
        {
            try
            {
                using (var sc = new ServiceController("IDPhotoCaptureActivationService"))
                {
                    while (true)
                    {
                        // Status is cached by ServiceController, so without Refresh each round
                        // would see the same stale state and a pending service would loop forever.
                        sc.Refresh();
                        TimeSpan timeout = TimeSpan.FromSeconds(3);

                        switch (sc.Status)
                        {
                            case ServiceControllerStatus.Running:
                                return ExitCode.None;

                            case ServiceControllerStatus.Paused:

                                try
                                {
                                    sc.Continue();
                                }
                                catch (InvalidOperationException)
                                {
                                    return ExitCode.CouldNotStartService;
                                }

                                try
                                {
                                    sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                                }
                                catch (System.ServiceProcess.TimeoutException)
                                {
                                    return ExitCode.TimeoutStartingService;
                                }

                                return ExitCode.None;

                            case ServiceControllerStatus.Stopped:

                                try
                                {
                                    sc.Start();
                                }
                                catch (InvalidOperationException)
                                {
                                    return ExitCode.CouldNotStartService;
                                }

                                try
                                {
                                    sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                                }
                                catch (System.ServiceProcess.TimeoutException)
                                {
                                    return ExitCode.TimeoutStartingService;
                                }

                                return ExitCode.None;

                            case ServiceControllerStatus.PausePending:
                            case ServiceControllerStatus.StartPending:
                            case ServiceControllerStatus.StopPending:
                            case ServiceControllerStatus.ContinuePending:
                                System.Threading.Thread.Sleep(500);
                                break;
                        }
                    }
                }
            }
            catch
            {
                return ExitCode.UnknownError;
            }
        }

        /// <summary>
        /// Launches this executable again with param and the "runas" verb, which requests
        /// elevation. It blocks until the child exits and translates the child's exit code into an
        /// ExitCode.
        /// </summary>
        private static ExitCode RunAsAdmin(string param)
        {
            var startInfo = new ProcessStartInfo(Application.ExecutablePath, param); 
            startInfo.Verb = "runas";
            Process process = Process.Start(startInfo);
            if (process == null)
            {
                return ExitCode.UnknownError;
            }

            // The exit code is read only after WaitForExit, because ExitCode is unavailable while
            // the child still runs. The process handle is disposed once the code has been copied.
            process.WaitForExit();
            int exitCodeValue = process.ExitCode;
            process.Dispose();

            // Only exit codes that match a declared ExitCode member are passed through. Any other
            // value, for example from a crash, is reported as UnknownError.
            if (Enum.IsDefined(typeof(ExitCode), exitCodeValue))
            {
                return (ExitCode)exitCodeValue;
            }

            return ExitCode.UnknownError;
        }
        #endregion Functions
    }
}
