/*
 * Main window of a camera capture program. It connects to a camera through CameraController, runs
 * live-view frames through a Worker pipeline of processors into liveViewSurface, and passes each
 * finished shot, with the chosen ApplicationMode, to worker.ProcessCaptured. Camera callbacks that
 * may arrive off the UI thread are sent back with BeginInvoke before they touch controls. A lock
 * mode is stored as a marker prefix inside the encrypted admin password; it hides admin menu items
 * and is pushed to the camera info and camera settings windows. MainFormController handles shared
 * work such as the status bar, the secondary view and window properties, and settings are saved
 * when the form closes.
 */
#define DEBUG
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using ImageProcessorModule;

using BackgroundCorrection;
using Mars.Common;
using Mars.Common.Controls;
using Mars.Common.Exeptions;
using Mars.Common.Interfaces;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.quariVia.Core;
using Mars.quariVia.Core.Controls;
using Mars.quariVia.Core.Interfaces;
using Mars.quariVia.Core.Options;
using Mars.quariVia.Core.Processors;
using Mars.quariVia.Core.Protection;
using Mars.quariVia.SLR.Processors;
using Mars.quariVia.Voice;

using Resources = Mars.quariVia.SLR.Gui.Properties.Resources;
using Zoom = Mars.quariVia.SLR.Zoom;

namespace Mars.quariVia.SLR.Gui
{
    public partial class FormMain : Form, IMainForm, ICommonStatusBarForm
    {
        /// <summary>
        /// Prefix added to the decrypted admin password while lock mode is on. Every password
        /// comparison strips it first, so the prefix never has to be typed.
        /// </summary>
        private const string LockedModeMarker = "[quariVia_LOCKED_MODE]";

        #region Owmed fields
        /// <summary>
        /// Static images are loaded once from resources found through WindowsVistaRenderer's type
        /// and are shared by every instance of the form.
        /// </summary>
        private static readonly Image loadingImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.loading.png");
        private static readonly Image statusBarImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.status_image.png");
        private static readonly Image separatorImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.vertical_gradient.png");
        /// <summary>
        /// Created in the constructor with this form, after the lock state, renderer images and
        /// initial modes have been set.
        /// </summary>
        private readonly MainFormController mainFormController;
        #endregion

        #region Auxilliary fields
        private readonly WindowsVistaRenderer renderer = new WindowsVistaRenderer();
        /// <summary>
        /// Size of the window chrome around the live view, fixed in OnLoad. PreviewSizeChanged adds
        /// it to a requested preview size to get the window size.
        /// </summary>
        private Size sizeWithoutPlayer;
        /// <summary>
        /// Live-view frame size taken from the last ImageInfo in WorkerNewResult. ChangeSizeClick
        /// scales it, and it stays empty until the first frame arrives.
        /// </summary>
        private Size previewFrameSize;
        /// <summary>
        /// Null whenever the camera info window is closed. CameraInfoFormOnDisposed resets it, so
        /// ShowCameraInfo can create a fresh window next time.
        /// </summary>
        private CameraInfoForm cameraInfoForm;
        /// <summary>
        /// Null whenever the camera settings window is closed. CameraSettingsFormOnDisposed resets
        /// it the same way.
        /// </summary>
        private ICameraSettingsForm cameraSettingsForm;
        #endregion

        #region Settings
        private readonly Mars.quariVia.Core.Properties.Settings coreSettings = Mars.quariVia.Core.Properties.Settings.Default;
        private readonly Mars.quariVia.SLR.Properties.Settings slrSettings = Mars.quariVia.SLR.Properties.Settings.Default;
        #endregion

        #region Engine field
        /// <summary>
        /// Processors are created here but wired into the worker only by ConfigureWorker, in a
        /// fixed order.
        /// </summary>
        private readonly CameraController cameraController = new CameraController();
        private Camera camera;
        private readonly Worker<CameraInfo, ImageInfo> worker = new Worker<CameraInfo, ImageInfo>();
        private readonly StillPreviewProcessor<ImageInfo> stillPreviewProcessor = new StillPreviewProcessor<ImageInfo>();
        private readonly DropperWorker dropperWorker = new DropperWorker();
        private readonly FaceDetector<ImageInfo> faceDetector = new FaceDetector<ImageInfo>();
        private readonly RotateProcessor<ImageInfo> rotateProcessor = new RotateProcessor<ImageInfo>();
        private readonly DemoTextProcessor<ImageInfo> demoTextProcessor = new DemoTextProcessor<ImageInfo>();
        private readonly ZoomProcessor zoomProcessor = new ZoomProcessor();
        /// <summary>
        /// Starts disabled. The constructor ties IsEnabled to the check state of the exposure
        /// control menu item.
        /// </summary>
        private readonly ExposureControlProcessor<ImageInfo> exposureControlProcessor = new ExposureControlProcessor<ImageInfo> { Mode = ProcessorMode.Preview, IsEnabled = false };
        private readonly BackgroundCorrectionProcessor<ImageInfo> backgroundCorrectionProcessor = new BackgroundCorrectionProcessor<ImageInfo>();

        public event EventHandler FormActivated;
        #endregion

        #region Application state
        /// <summary>
        /// Current target for captures. ChangeAppMode can change it, and ExitClick sets Closing so
        /// that FormClosing does not hide to the tray.
        /// </summary>
        private ApplicationMode appMode;
        /// <summary>
        /// Mode the program started in. It becomes TwainCapture only through SetTWAINStartedMode,
        /// and ChangeAppMode closes the form when that mode is left for File.
        /// </summary>
        private ApplicationMode startedMode;
        /// <summary>
        /// Mode passed to the last CaptureImage call, read back when the capture completes.
        /// </summary>
        private ApplicationMode captureMode;
        private bool lockedMode;

        private bool IsTwainMode
        {
            get { return appMode == ApplicationMode.TwainCapture; }
        }

        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check. Subscribers get
        /// the cloned bitmaps made in WorkerNewResult and CameraOnCaptureCompleted.
        /// </summary>
        public event Action<Bitmap> LiveViewUpdated = _ => { };

        /// <summary>
        /// A camera counts as connected whenever the field is set. SetCamera sets it and
        /// DisposeCamera clears it.
        /// </summary>
        public bool IsCameraConnected
        {
            get { return camera != null; }
        }

        /// <summary>
        /// These three properties report the current Enabled state of the buttons, which
        /// UpdateInterface and AfModeChanged maintain.
        /// </summary>
        public bool IsCaptureToTwainEnabled
        {
            get { return btnCaptureTWAIN.Enabled; }
        }

        public bool IsCaptureToFileEnabled
        {
            get { return btnCaptureFile.Enabled; }
        }

        public bool IsUpdateAeAfEnabled
        {
            get { return btnUpdateAeAf.Enabled; }
        }

        public Size LastPreviewFrameSize
        {
            get { return previewFrameSize; }
        }

        public Size LiveViewSize
        {
            get { return liveViewSurface.Size; }
        }

        /// <summary>
        /// Explicit implementation that hands MainFormController this project's settings object
        /// rather than the core settings.
        /// </summary>
        IMainFormSettings IMainForm.Settings
        {
            get { return Properties.Settings.Default; }
        }

        public ToolStripItem GridMenuItem
        {
            get { return gridToolStripMenuItem; }
        }

        public ToolStripItem CrossHairMenuItem
        {
            get { return crossHairToolStripMenuItem; }
        }

        /// <summary>
        /// Setting this updates the admin menu, the stored password marker, both child windows and
        /// the core LockedMode setting, in that order.
        /// </summary>
        private bool LockedMode
        {
            get { return lockedMode; }
            set
            {
                lockedMode = value;
                // The lock and change-password items are hidden while locked. AdminClick is then
                // the way to unlock.
                mnuLockSettings.Visible = !value;
                mnuAdminPassword.Visible = !value;

                // The marker is kept inside the encrypted password. For example, locking with a
                // stored "pw1" stores "[quariVia_LOCKED_MODE]pw1", and unlocking removes the
                // prefix again.
                string pwd = CryptServices.Decrypt(LockData.Password);
                if (lockedMode)
                {
                    // The contains check keeps the marker from being added twice when the setter
                    // runs with true more than once.
                    if (!pwd.Contains(LockedModeMarker))
                        pwd = LockedModeMarker + pwd;
                }
                else if (pwd.Contains(LockedModeMarker))
                    pwd = pwd.Substring(LockedModeMarker.Length);

                LockData.Password = CryptServices.Encrypt(pwd);

                if (cameraInfoForm != null)
                    cameraInfoForm.SetLocked(LockedMode);

                if (cameraSettingsForm != null)
                    cameraSettingsForm.SetLocked(LockedMode);

                // The setting is saved only when it actually changes, so repeated assignments of
                // the same value do not write the file.
                if (coreSettings.LockedMode == value)
                    return;

                coreSettings.LockedMode = value;
                coreSettings.Save();
            }
        }

        /// <summary>
        /// Returns true when not locked, or when the user types the right password. A cancelled
        /// dialog or a wrong password leaves the result false.
        /// </summary>
        public bool CheckPassword()
        {
            bool locked = LockedMode;
            if (locked)
            {
                using (var dlg = new FormPassword())
                {
                    // The dialog gets the decrypted stored password, marker included if present.
                    dlg.SetPasswordMode(false, CryptServices.Decrypt(LockData.Password));
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Strip the marker before comparing, because the user types only the bare
                        // password. For example, a stored "[quariVia_LOCKED_MODE]abc" is compared
                        // as "abc".
                        string pwd = CryptServices.Decrypt(LockData.Password);
                        if (pwd.Contains(LockedModeMarker))
                            pwd = pwd.Substring(LockedModeMarker.Length);
                        if (pwd != dlg.Password)
                            ShowMessage(Resources.Main_WrongPassword, MessageBoxIcon.Hand);
                        else
                            locked = false;
                    }
                }
            }

            // Reached with locked still true when the dialog was cancelled or the password was
            // wrong.
            return !locked;
        }

        public void SetStatusText(string text)
        {
            txtStatusbar.Text = text;
        }

        /// <summary>
        /// Starts an asynchronous capture, whose result arrives in CameraOnCaptureCompleted.
        /// Returns false when the capture started, and true when no camera is connected or
        /// BeginCapture threw.
        /// </summary>
        public bool CaptureImage(ApplicationMode mode)
        {
            if (!IsCameraConnected)
                return true;

            // The activation check runs only when a protection key object is present.
            if (ProtectionStatus.GuardantKey != null)
                ActivationCheck.Handle();

            // Saved before BeginCapture so that the completion handler sees the mode of this
            // request.
            captureMode = mode;
            ProgressControl.ShowProgressMessage(Resources.Main_Capturing);
            try
            {
                camera.BeginCapture();
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                // The progress message opened above must be closed here, because no completion
                // callback will follow a failed BeginCapture.
                ProgressControl.CloseProgressMessage();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on the UI thread: calls from other threads are queued with BeginInvoke and return
        /// at once. The finally block calls EndCapture on every path, including the error and close
        /// returns.
        /// </summary>
        private void CameraOnCaptureCompleted(string fileName, Exception error, bool capturedFromCamera)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CaptureCompletedEventHandler(CameraOnCaptureCompleted), fileName, error, capturedFromCamera);
                return;
            }

            try
            {
                ProgressControl.CloseProgressMessage();
                // The controller is told that the command finished before any error is checked, so
                // it is informed even when the capture failed.
                mainFormController.CommandCompleted();

                if (error != null)
                {
                    using (var form = new RichTextMessageForm())
                        form.Execute(Resources.Common_Error, Resources.Camera_CaptureError, this);
                    // Returning here still runs the finally block, so EndCapture is called for
                    // failed captures too.
                    return;
                }

                // The detector's enabled flag is read before processing and written back
                // afterwards, so a change made during ProcessCaptured does not last. It is not
                // written back on the Close path.
                bool processFaces = faceDetector.IsEnabled;
                try
                {
                    // The file is opened with FileShare.ReadWrite and copied into memory. The
                    // FileStream is then closed, while the memory stream stays open until the
                    // image made from it is disposed.
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var ms = new MemoryStream())
                    {
                        IOUtils.CopyTo(fs, ms);
                        // Listeners get a clone, because the image decoded from the stream is
                        // disposed when the using block ends.
                        using (var img = Image.FromStream(ms))
                            LiveViewUpdated((Bitmap)img.Clone());
                    }


                    //TWAIN mode, but imaged is taken with quariVia external capture
                    ApplicationMode appModeForSave = captureMode;
                    // In TWAIN mode a shot taken from the camera is stored as TWAIN even if the
                    // capture was started with File mode; other shots keep captureMode.
                    if (appMode == ApplicationMode.TwainCapture)
                    {
                        if (capturedFromCamera)
                            appModeForSave = ApplicationMode.TwainCapture;
                    }

                    // The returned flag tells whether the shot went to a TWAIN client.
                    bool sentToTwain = worker.ProcessCaptured(fileName, appModeForSave, this);

                    // The form closes only when both the close-on-capture option is set and the
                    // worker reports that the shot went to a TWAIN client.
                    if (coreSettings.CloseOnCapture)
                        if (sentToTwain)
                        {
                            Close();
                            return;
                        }
                }
                catch (Exception err)
                {
                    ShowMessage(err.Message, MessageBoxIcon.Hand);
                    Log.Warn(err.ToString());
                }

                faceDetector.IsEnabled = processFaces;
            }
            finally
            {
                if (camera != null)
                    camera.EndCapture();
            }
        }

        /// <summary>
        /// The icon chooses the title and buttons. Hand gives an error title with OK, Question
        /// gives a warning title with Yes and No, and any other icon gives an info title with OK.
        /// </summary>
        internal static DialogResult ShowMessage(string message, MessageBoxIcon type)
        {
            var buttons = MessageBoxButtons.OK;
            string title;
            switch (type)
            {
                case MessageBoxIcon.Hand:
                    title = Resources.Common_Error;
                    break;

                case MessageBoxIcon.Question:
                    title = Resources.Common_Warning;
                    buttons = MessageBoxButtons.YesNo;
                    break;

                default:
                    title = Resources.Common_Info;
                    break;
            }

            return MessageBox.Show(message, title, buttons, type);
        }

        /// <summary>
        /// TWAIN capture controls stay enabled only in TWAIN mode with a running camera. A program
        /// started for TWAIN closes when the mode becomes File.
        /// </summary>
        public void ChangeAppMode(ApplicationMode newMode)
        {
            appMode = newMode;

            // TWAIN capture is enabled only in TWAIN mode
            btnCaptureTWAIN.Enabled = appMode == ApplicationMode.TwainCapture && camera != null && camera.IsRunning;
            mnuCameraCaptureToTWAIN.Enabled = appMode == ApplicationMode.TwainCapture && camera != null && camera.IsRunning;

            if (startedMode == ApplicationMode.TwainCapture && appMode == ApplicationMode.File)
                Close();
        }

        /// <summary>
        /// Enables or disables the camera-dependent controls on the UI thread. Rotation also needs
        /// a running camera with live view, and a missing camera overrides the rest by clearing the
        /// battery label, showing the no-camera status and disabling the AE/AF button.
        /// </summary>
        public void UpdateInterface(bool enable)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(UpdateInterface), enable);
                return;
            }

            SuspendLayout();

            // Rotation makes sense only on a running live view, so the rotate buttons and all
            // three rotation menu items follow this flag.
            bool liveViewRunning = camera != null && camera.IsRunning && camera.IsAeModeWithLiveView;

            btnCameraSettings.Enabled = enable;
            btnCaptureTWAIN.Enabled = enable && appMode == ApplicationMode.TwainCapture;
            btnCaptureFile.Enabled = enable;
            btnUpdateAeAf.Enabled = enable;
            btnRotateLeft.Enabled = enable && liveViewRunning;
            btnRotateRight.Enabled = btnRotateLeft.Enabled;

            mnuCameraSettings.Enabled = enable;
            mnuCameraInfo.Enabled = enable;
            mnuCaptureTWAIN.Enabled = enable;

            mnuCameraBodyControl.Enabled = enable;

            mnuRotateLeft.Enabled = btnRotateLeft.Enabled;
            mnuRotateRight.Enabled = btnRotateLeft.Enabled;
            mnuRotationReset.Enabled = btnRotateLeft.Enabled;

            mnuCameraCaptureToTWAIN.Enabled = enable && appMode == ApplicationMode.TwainCapture;

            // The flash item needs camera body control to be both checked and enabled.
            mnuPopUpBuiltInFlash.Enabled = mnuCameraBodyControl.Checked && mnuCameraBodyControl.Enabled;

            if (!enable)
                lblBattery.Text = string.Empty;
            else
                CameraOnBatteryLevelChanged(null, EventArgs.Empty);

            if (!IsCameraConnected)
            {
                lblBattery.Text = string.Empty;
                SetStatusText(Mars.quariVia.Core.Properties.Resources.StatusBar_NoCameraToolTip);
                btnUpdateAeAf.Enabled = false;
            }
            else
            {
                if (enable)
                    AfModeChanged(null, EventArgs.Empty);
            }

            mainFormController.UpdateCommonStatusBar();
            ResumeLayout();
        }

        /// <summary>
        /// Must run after the constructor, which sets both modes to File. It marks the program as
        /// started for TWAIN, so ChangeAppMode to File closes it.
        /// </summary>
        public void SetTWAINStartedMode()
        {
            startedMode = ApplicationMode.TwainCapture;
            appMode = ApplicationMode.TwainCapture;
        }

        #endregion

        public FormMain()
        {
            InitializeComponent();
            ResizeEnd += OnResizeEnd;
            Icon = Properties.Resources.quariviaid;
            trayIcon.Icon = Icon;

            slrSettings.PropertyChanged += SettingsOnPropertyChanged;

            btnCaptureTWAIN.HeaderText = Properties.Resources.Main_btnCaptureTWAIN;
            btnCaptureFile.HeaderText = Properties.Resources.Main_btnCaptureFile;
            btnRotateRight.HeaderText = Properties.Resources.Main_btnRotateRight;
            btnRotateLeft.HeaderText = Properties.Resources.Main_btnRotateLeft;
            btnCameraSettings.HeaderText = Properties.Resources.Main_btnCameraSettings;
            btnProcessingSettings.HeaderText = Properties.Resources.Main_btnFaceSettings;
            btnUpdateAeAf.HeaderText = Properties.Resources.Main_btnUpdateAeAf;

            string pwd = CryptServices.Decrypt(LockData.Password);
            // The initial lock state is read from the marker in the stored password. OnLoad later
            // replaces it with the saved core LockedMode setting.
            LockedMode = pwd.Contains(LockedModeMarker);

            mainMenu.Renderer = renderer;
            gradientPanel.BackgroundImage = separatorImage;
            statusStrip.BackgroundImage = statusBarImage;

            // Both modes start as File. ExitClick and ChangeAppMode rely on startedMode, which
            // SetTWAINStartedMode may overwrite.
            appMode = ApplicationMode.File;
            startedMode = appMode;

            // The controller is built after the initial lock state and modes are set, so it sees a
            // fully initialised form.
            mainFormController = new MainFormController(this);
            Resize += OnResize;
            // The exposure processor follows the menu item's check state, which CheckOnClick
            // toggles.
            exposureControlToolStripMenuItem.CheckedChanged += (s, e) => exposureControlProcessor.IsEnabled = exposureControlToolStripMenuItem.Checked;

            // The secondary view item stays disabled until SetCamera connects a camera;
            // CameraOnDisposed disables it again.
            miSecondaryView.Enabled = false;
        }

        /// <summary>
        /// Builds the dropper cursor from resource bytes and hooks the click that sets white
        /// balance. MainForm_Shown calls this once before the worker is configured.
        /// </summary>
        private void InitDropperWorker()
        {
            byte[] cur = Properties.Resources.dropper_cursor;
            using (MemoryStream ms = new MemoryStream(cur))
            {
                Cursor cursor = new Cursor(ms);
                dropperWorker.Init(cursor);
            }

            dropperWorker.MouseUp += DropperWorkerOnMouseUp;
        }

        #region CameraInfo

        /// <summary>
        /// Toggles the info window. Before closing, it stores the position and marks the window as
        /// hidden so it does not come back with the next camera.
        /// </summary>
        private void CameraInfoClick(object sender, EventArgs e)
        {
            if (cameraInfoForm == null)
            {
                Properties.Settings.Default.InfoVisible = true;
                ShowCameraInfo();
            }
            else
            {
                Properties.Settings.Default.CameraInfoLocation = cameraInfoForm.Location;
                Properties.Settings.Default.InfoVisible = false;
                CloseCameraInfo();
            }
        }

        #endregion
        #region CameraSettings

        /// <summary>
        /// Toggles the settings window the same way CameraInfoClick toggles the info window.
        /// </summary>
        private void CameraSettingsClick(object sender, EventArgs e)
        {
            if (cameraSettingsForm == null)
            {
                Properties.Settings.Default.SettingsVisible = true;
                ShowCameraSettings();
            }
            else
            {
                Properties.Settings.Default.CameraControlsLocation = cameraSettingsForm.Location;
                Properties.Settings.Default.SettingsVisible = false;
                CloseCameraSettings();
            }
        }


        /// <summary>
        /// Closing is enough here. The Disposed handler clears the field and stores the position.
        /// </summary>
        private void CloseCameraSettings()
        {
            if (cameraSettingsForm == null)
                return;

            cameraSettingsForm.Close();
        }

        /// <summary>
        /// Does nothing if the window is already open or SettingsVisible is false. Callers that
        /// want it to open must set SettingsVisible first.
        /// </summary>
        private void ShowCameraSettings()
        {
            if (cameraSettingsForm != null)
                return;

            if (!Properties.Settings.Default.SettingsVisible)
                return;

            cameraSettingsForm = new CameraSettingsFormId();
            cameraSettingsForm.Disposed += CameraSettingsFormOnDisposed;
            cameraSettingsForm.FormClosed += CameraSettingsFormOnFormClosed;
            cameraSettingsForm.Location = Properties.Settings.Default.CameraControlsLocation;
            cameraSettingsForm.SetLocked(LockedMode);
            cameraSettingsForm.SetCamera(camera);
            cameraSettingsForm.Show(this);

            // The menu check and the button check both show that the window is open, and
            // CameraSettingsFormOnDisposed clears them.
            mnuCameraSettings.Checked = true;
            btnCameraSettings.Checked = true;
        }

        /// <summary>
        /// A user close hides the window for later sessions; any other close reason keeps it marked
        /// visible so that it reopens.
        /// </summary>
        private static void CameraSettingsFormOnFormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.SettingsVisible = !(e.CloseReason == CloseReason.UserClosing);
        }

        /// <summary>
        /// Unhooks both handlers, saves the window position and clears the field, so
        /// ShowCameraSettings can build a new window.
        /// </summary>
        private void CameraSettingsFormOnDisposed(object sender, EventArgs eventArgs)
        {
            if (cameraSettingsForm != null)
            {
                cameraSettingsForm.Disposed -= CameraSettingsFormOnDisposed;
                cameraSettingsForm.FormClosed -= CameraSettingsFormOnFormClosed;
                Properties.Settings.Default.CameraControlsLocation = cameraSettingsForm.Location;
            }

            mnuCameraSettings.Checked = false;
            btnCameraSettings.Checked = false;
            cameraSettingsForm = null;
        }

        #endregion
        #region CameraInfo

        private void CloseCameraInfo()
        {
            if (cameraInfoForm == null)
                return;

            cameraInfoForm.Close();
        }

        /// <summary>
        /// Same rules as ShowCameraSettings: no second window, and nothing happens while
        /// InfoVisible is false.
        /// </summary>
        private void ShowCameraInfo()
        {
            if (cameraInfoForm != null)
                return;

            if (!Properties.Settings.Default.InfoVisible)
                return;

            cameraInfoForm = new CameraInfoForm();

            cameraInfoForm.Disposed += CameraInfoFormOnDisposed;
            cameraInfoForm.FormClosing += CameraInfoFormOnFormClosing;
            cameraInfoForm.Location = Properties.Settings.Default.CameraInfoLocation;
            cameraInfoForm.SetLocked(LockedMode);
            cameraInfoForm.SetCamera(camera);
            cameraInfoForm.Show(this);

            mnuCameraInfo.Checked = true;
        }

        /// <summary>
        /// Hooked on FormClosing, where the settings window uses FormClosed. A user close hides the
        /// window for later sessions.
        /// </summary>
        private static void CameraInfoFormOnFormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.InfoVisible = !(e.CloseReason == CloseReason.UserClosing);
        }

        private void CameraInfoFormOnDisposed(object sender, EventArgs eventArgs)
        {
            if (cameraInfoForm != null)
            {
                cameraInfoForm.Disposed -= CameraInfoFormOnDisposed;
                cameraInfoForm.FormClosing -= CameraInfoFormOnFormClosing;
                Properties.Settings.Default.CameraInfoLocation = cameraInfoForm.Location;
            }

            mnuCameraInfo.Checked = false;
            cameraInfoForm = null;
        }

        #endregion

        #region localmenu

        #region File

        /// <summary>
        /// Setting Closing first stops MainForm_FormClosing from hiding the form to the tray.
        /// </summary>
        private void ExitClick(object sender, EventArgs e)
        {
            appMode = ApplicationMode.Closing;
            Close();
        }

        #endregion

        #region View

        /// <summary>
        /// The rotation, the zoom processor's copy of it and the saved setting change together
        /// under the worker's lock. The previous face detection result is cleared first.
        /// </summary>
        private void RotateRightClick(object sender, EventArgs e)
        {
            lock (worker.SyncRoot)
            {
                faceDetector.ResetResult();
                rotateProcessor.RotateRight();
                zoomProcessor.Rotation = rotateProcessor.RotateFlip;

                // ConfigureWorker restores this value at the next start.
                Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
            }
        }

        private void RotateLeftClick(object sender, EventArgs e)
        {
            lock (worker.SyncRoot)
            {
                faceDetector.ResetResult();
                rotateProcessor.RotateLeft();
                zoomProcessor.Rotation = rotateProcessor.RotateFlip;

                Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
            }
        }

        private void RotationResetClick(object sender, EventArgs e)
        {
            lock (worker.SyncRoot)
            {
                faceDetector.ResetResult();
                rotateProcessor.ResetRotation();
                zoomProcessor.Rotation = rotateProcessor.RotateFlip;

                Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
            }
        }

        /// <summary>
        /// Opens the options dialog with the flagged pages combined. On OK the face detector
        /// settings are applied again, because they may have changed.
        /// </summary>
        private void OptionsClick(object sender, EventArgs e)
        {
            var page = OptionPage.Generic30 |
                       OptionPage.Generic30_Wi |
                       OptionPage.Generic |
                       OptionPage.Voice |
                       OptionPage.Connectivity |
                       OptionPage.Security;

            using (var form = new OptionsForm(page))
                if (form.ShowDialog(this) == DialogResult.OK)
                    SetDetectorOptions();
        }

        #endregion
        #region Camera

        /// <summary>
        /// The dialog preselects the connected camera's product name when it can be read, or else
        /// the last saved camera name.
        /// </summary>
        private void SelectCameraClick(object sender, EventArgs e)
        {
            CameraInfo cameraInfo;
            using (var form = new CameraSelectForm())
            {
                string lastCamera = Properties.Settings.Default.LastCamera;
                if (camera != null && !camera.IsDisposed)
                {
                    string productName;
                    try
                    {
                        // Any failure to read the product name counts as no name, and the saved
                        // name is used instead.
                        productName = camera[CameraPropertyName.ProductName].Value as string;
                    }
                    catch
                    {
                        productName = null;
                    }

                    if (!string.IsNullOrEmpty(productName))
                        lastCamera = productName;
                }

                form.SetController(cameraController, lastCamera);
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                // If the selected item is not a CameraInfo this gives null, and the current camera
                // is kept.
                cameraInfo = form.SelectedCameraInfo as CameraInfo;
            }

            if (cameraInfo != null)
                SetCamera(cameraInfo);
        }

        #endregion

        /// <summary>
        /// The current camera is dropped first. Passing true then prefers the last used camera when
        /// several are attached.
        /// </summary>
        private void ReconnectClick(object sender, EventArgs e)
        {
            DisposeCamera();
            ReconnectToOldCamera(true);
        }

        #endregion

        #region Help

        private void AboutClick(object sender, EventArgs e)
        {
            using (var about = new AboutForm())
                about.ShowDialog();
        }

        #endregion

        #region Admin

        /// <summary>
        /// Does nothing while unlocked. When locked, the dropdown is held back until the right
        /// password is given.
        /// </summary>
        private void AdminClick(object sender, EventArgs e)
        {
            if (!LockedMode)
                return;

            mnuAdmin.HideDropDown();

            using (var dlg = new FormPassword())
            {
                dlg.SetPasswordMode(false, CryptServices.Decrypt(LockData.Password));
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                string pwd = CryptServices.Decrypt(LockData.Password);
                if (pwd.Contains(LockedModeMarker))
                    pwd = pwd.Substring(LockedModeMarker.Length);
                // A wrong password runs the setter again with true; a right one unlocks and
                // removes the marker.
                LockedMode = pwd != dlg.Password;

                if (LockedMode)
                    ShowMessage(Resources.Main_WrongPassword, MessageBoxIcon.Hand);
                else
                    mnuAdmin.ShowDropDown();
            }
        }

        /// <summary>
        /// The new password replaces the stored one without the marker. Unlocking through the
        /// setter then re-encrypts it unchanged.
        /// </summary>
        private void AdminPasswordClick(object sender, EventArgs e)
        {
            using (var dlg = new FormPassword())
            {
                dlg.SetPasswordMode(true, CryptServices.Decrypt(LockData.Password));
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                LockData.Password = CryptServices.Encrypt(dlg.Password);
                LockedMode = false;
            }
        }

        /// <summary>
        /// If a non-empty password already exists, locking happens at once. Otherwise the user must
        /// first create a non-empty one.
        /// </summary>
        private void LockSettingsClick(object sender, EventArgs e)
        {
            string pwd = CryptServices.Decrypt(LockData.Password);

            if (pwd.Contains(LockedModeMarker))
                pwd = pwd.Substring(LockedModeMarker.Length);

            if (!string.IsNullOrEmpty(pwd))
            {
                LockedMode = true;
                return;
            }

            using (var dlg = new FormPassword())
            {
                dlg.SetPasswordMode(true, CryptServices.Decrypt(LockData.Password));
                dlg.AllowEmptyPassword = false;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    LockData.Password = CryptServices.Encrypt(dlg.Password);
                    LockedMode = false;
                }
            }

            // The password is read again after the dialog. Cancelling leaves it empty, so the
            // program stays unlocked.
            pwd = CryptServices.Decrypt(LockData.Password);
            if (pwd.Contains(LockedModeMarker))
                pwd = pwd.Substring(LockedModeMarker.Length);
            if (!string.IsNullOrEmpty(pwd))
                LockedMode = true;
        }

        #endregion

        #region systray

        /// <summary>
        /// The item is enabled only while the form is hidden (see MainForm_VisibleChanged), so Show
        /// runs only from the tray.
        /// </summary>
        private void RestoreToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (restoreToolStripMenuItem.Enabled) Show();
        }

        #endregion

        #region Open help

        /// <summary>
        /// The help file name is the product name without spaces, an underscore, the language id
        /// and ".chm", placed next to the executable. For example, product "Foo Bar" with language
        /// "en" gives FooBar_en.chm.
        /// </summary>
        private void HelpContentClick(object sender, EventArgs e)
        {
            string helpFileName = AppInfo.ProductName.Replace(" ", string.Empty);
            helpFileName += '_' + Languages.SelectedLanguage.Id;
            helpFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + helpFileName + ".chm";
            if (File.Exists(helpFileName))
                Help.ShowHelp(this, helpFileName);
            else
                ShowMessage(Resources.Main_NoHelpFile + " " + helpFileName, MessageBoxIcon.Asterisk);
        }

        #endregion

        private void ShowProcessingSettings()
        {
            mainFormController.ConfigureImageProcessor();
        }

        /// <summary>
        /// Closes every open form whose type carries AutoCloseFormAttribute, including types that
        /// inherit it. It is used before warning about a camera mode that is not supported.
        /// </summary>
        private static void CloseAutoClasableForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().IsDefined(typeof(AutoCloseFormAttribute), true))
                    form.Close();
            }
        }

        /// <summary>
        /// Keeps asking while no camera is attached, and No disables the interface and stops. The
        /// first camera is used unless several are attached and bForcedPrevCamera is set; then the
        /// last used one is searched by exact display name.
        /// </summary>
        private void ReconnectToOldCamera(bool bForcedPrevCamera)
        {
            var cameraInfos = cameraController.CameraList.ToArray();
            while (cameraInfos.Length == 0)
            {
                DialogResult res = ShowMessage(Resources.Main_NoCamera, MessageBoxIcon.Question);
                if (res == DialogResult.No)
                {
                    UpdateInterface(false);
                    return;
                }

                cameraInfos = cameraController.CameraList.ToArray();
            }

            var target = (CameraInfo) cameraInfos[0];
            if (cameraInfos.Length > 1 && bForcedPrevCamera)
            {
                CameraInfo previous = null;
                string lastCamera = Properties.Settings.Default.LastCamera;
                foreach (ICameraInfo info in cameraInfos)
                {
                    if (string.CompareOrdinal(info.DisplayName, lastCamera) == 0)
                    {
                        previous = info as CameraInfo;
                        break;
                    }
                }

                // If the last used camera is not among several, the selection dialog decides. That
                // dialog may still call SetCamera.
                if (previous == null)
                {
                    SelectCameraClick(this, EventArgs.Empty);
                    return;
                }

                target = previous;
            }

            SetCamera(target);
        }

        /// <summary>
        /// Replaces any current camera and subscribes handlers before Init, so events raised during
        /// Init reach them. It then checks the needed properties, restores the child windows,
        /// forces capture settings and starts the camera.
        /// </summary>
        private void SetCamera(CameraInfo cameraInfo)
        {
            if (cameraInfo == null)
                throw new ArgumentNullException("cameraInfo");

            ProgressControl.ShowProgressMessage(Resources.Main_InitializingCamera);
            try
            {
                if (camera != null)
                    DisposeCamera();

                camera = CameraController.GetCamera(cameraInfo);
                if (camera == null)
                    throw new ApplicationException("CameraController.GetCamera(..) returned null.");

                camera.Disposed += CameraOnDisposed;
                camera.StateChanged += CameraOnStateChanged;
                camera.PlayingStarted += CameraOnPlayingStarted;
                camera.PlayingFinished += CameraOnPlayingFinished;
                camera.BatteryLevelChanged += CameraOnBatteryLevelChanged;
                camera.ErrorMessage += CameraOnErrorMessage;
                
                // AfMode and AeMode are required, because their Changed events drive the checks in
                // AfModeChanged and AeModeChanged.
                if (camera[CameraPropertyName.AfMode] == null)
                    throw new ApplicationException("Camera is missing AfMode property");
                camera[CameraPropertyName.AfMode].Changed += AfModeChanged;

                if (camera[CameraPropertyName.AeMode] == null)
                    throw new ApplicationException("Camera is missing AeMode property");
                camera[CameraPropertyName.AeMode].Changed += AeModeChanged;
                camera.CaptureCompleted += CameraOnCaptureCompleted;

                camera.Init(cameraInfo);

                // The body control item is hidden and shown again while the flash item stays
                // hidden, so a new camera starts with the flash item hidden.
                this.mnuCameraBodyControl.Visible = false;
                this.mnuPopUpBuiltInFlash.Visible = false;

                this.mnuCameraBodyControl.Visible = true;

                // The field can be null here if a handler subscribed above disposed the camera
                // during Init, for example after an unsupported mode; the rest is then skipped.
                if (!IsCameraConnected)
                    return;

                if (camera[CameraPropertyName.ProductName] == null)
                    throw new ApplicationException("Camera is missing ProductName property");
                if (camera[CameraPropertyName.BodyId] == null)
                    throw new ApplicationException("Camera is missing BodyId property");

                string stateText = string.Format("{0} {1} (ID = {2})", Resources.Main_ConnectedTo, camera[CameraPropertyName.ProductName], camera[CameraPropertyName.BodyId]);
                SetStatusText(stateText);
                Log.Info(stateText);
                CameraOnBatteryLevelChanged(null, EventArgs.Empty);
                if (zoomProcessor == null)
                    throw new ApplicationException("zoomProcessor == null");
                if (worker == null)
                    throw new ApplicationException("worker == null");
                // Zoom and worker get the camera only after it passed the property checks.
                zoomProcessor.Camera = camera;
                worker.SetCamera(camera);

                if(Properties.Settings.Default.SettingsVisible)
                {
                    if (cameraSettingsForm == null)
                        ShowCameraSettings();
                    else
                        cameraSettingsForm.SetCamera(camera);
                }

                if (Properties.Settings.Default.InfoVisible)
                {
                    if (cameraInfoForm == null)
                        ShowCameraInfo();
                    else
                        cameraInfoForm.SetCamera(camera);
                }

                miSecondaryView.Enabled = true;
                if (Mars.quariVia.Core.Properties.Settings.Default.SecondaryViewVisible)
                    mainFormController.ShowSecondaryView();

                // Saved so ReconnectToOldCamera and SelectCameraClick can find this camera again
                // by display name.
                Properties.Settings.Default.LastCamera = cameraInfo.DisplayName;

                CameraProperty driveMode;
                // Each setting below is forced only when the camera exposes the property. The
                // drive mode goes to single capture and ISO to auto.
                if (camera.TryGetProperty(CameraPropertyName.DriveMode, out driveMode))
                    driveMode.Value = DriveMode.Mode_SingleCapture;

                CameraProperty iso;
                if (camera.TryGetProperty(CameraPropertyName.Iso, out iso))
                    iso.Value = IsoSpeed.Auto;

                // Setting this may fire SettingsOnPropertyChanged, which disables manual zoom,
                // saves the settings and checks the focus mode again.
                Mars.quariVia.SLR.Properties.Settings.Default.Autofocus = true;

                CameraProperty afMode;
                if (camera.TryGetProperty(CameraPropertyName.AfMode, out afMode))
                    afMode.Value = AfMode.LiveFace;

                CameraProperty whitebalance;
                // Only the 3200K and 4000K white balance presets are switched to Auto; any other
                // value is kept.
                if (camera.TryGetProperty(CameraPropertyName.WhiteBalance, out whitebalance))
                if (((WhiteBalance)whitebalance.Value == WhiteBalance.WB3200K) || (((WhiteBalance)whitebalance.Value == WhiteBalance.WB4000K)))
                    whitebalance.Value = WhiteBalance.Auto;

                camera.Start();
            }
            catch (Exceptions.MarsSlrException)
            {
                // Camera-specific failures end quietly, by dropping the half-built camera or, if
                // none was made, disabling the interface. Any other exception is logged and thrown
                // again.
                if (camera != null)
                    DisposeCamera();
                else
                    UpdateInterface(false);
            }
            catch (Exception error)
            {
                Log.Error("SetCamera error: " + error.Message + error.StackTrace);
                throw;
            }
            finally
            {
                ProgressControl.CloseProgressMessage();
            }
        }

        private void CameraOnErrorMessage(string msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CameraErrorMessage(CameraOnErrorMessage), msg);
                return;
            }

            ShowMessage(msg, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Also called with null senders to refresh the label. When no camera is present or reading
        /// fails, the label is cleared.
        /// </summary>
        private void CameraOnBatteryLevelChanged(object sender, EventArgs eventArgs)
        {
            string text = string.Empty;
            if (camera != null)
            {
                try
                {
                    text = GetBatteryLevelText();
                }
                catch (Exception e)
                {
                    Log.Error(e.ToString());
                }
            }

            lblBattery.Text = text;
        }

        /// <summary>
        /// uint.MaxValue means DC power. Any other level is shown as a range between neighbouring
        /// steps. For example, 35 stops at step 50 and gives 20 to 50, 10 gives 0 to 20, and 100 or
        /// more gives 80 to 100.
        /// </summary>
        private string GetBatteryLevelText()
        {
            uint level = camera.BatteryLevel;
            if (level == uint.MaxValue)
                return Resources.Main_BatteryDC;

            int[] levels = new[] { 0, 20, 50, 80, 100 };
            int from = 0;
            int to = 0;

            for (int i = 0; i < levels.Length; i++)
            {
                // Index 0 can never match, because a uint is never below 0 and index 0 is not the
                // last step, so levels[i - 1] stays in range.
                if (level < levels[i] || i == levels.Length - 1)
                {
                    from = levels[i - 1];
                    to = levels[i];
                    break;
                }
            }

            return string.Format(Resources.Main_BatteryLevelFmt, from, to);
        }

        private void CameraOnPlayingStarted(ICamera<CameraInfo, ImageInfo> sender)
        {
            UpdateInterface(true);
        }

        /// <summary>
        /// An error is shown with an information icon. The live view is cleared and the controls
        /// are disabled.
        /// </summary>
        private void CameraOnPlayingFinished(ICamera<CameraInfo, ImageInfo> sender, Exception error)
        {
            if (error != null)
                ShowMessage(error.Message, MessageBoxIcon.Asterisk);

            liveViewSurface.Image = null;
            UpdateInterface(false);
        }

        /// <summary>
        /// The secondary view is closed and its menu item disabled, together with clearing the
        /// status text and the live view.
        /// </summary>
        private void CameraOnDisposed(object sender, EventArgs eventArgs)
        {
            SetStatusText(string.Empty);
            liveViewSurface.Image = null;
            UpdateInterface(false);

            miSecondaryView.Enabled = false;
            mainFormController.CloseSecondaryView(false);
        }

        /// <summary>
        /// The child windows are closed and their visibility flags restored afterwards, because
        /// closing them can change those flags. This way they reopen with the next camera. Does
        /// nothing without a camera.
        /// </summary>
        private void DisposeCamera()
        {
            if (!IsCameraConnected)
                return;
            
            var oldInfoVisible = cameraInfoForm != null;
            var oldSettingsVisible = cameraSettingsForm != null;
            
            CloseCameraInfo();
            CloseCameraSettings();
            
            Properties.Settings.Default.InfoVisible = oldInfoVisible;
            Properties.Settings.Default.SettingsVisible = oldSettingsVisible;

            camera[CameraPropertyName.AeMode].Changed -= AeModeChanged;
            camera[CameraPropertyName.AfMode].Changed -= AfModeChanged;
            camera.BatteryLevelChanged -= CameraOnBatteryLevelChanged;
            camera.StateChanged -= CameraOnStateChanged;
            camera.CaptureCompleted -= CameraOnCaptureCompleted;

            camera.PlayingFinished -= CameraOnPlayingFinished;
            camera.PlayingStarted -= CameraOnPlayingStarted;
            camera.ErrorMessage -= CameraOnErrorMessage;

            camera.Dispose();
            // Disposed is unhooked only after Dispose, so a Disposed event raised by Dispose still
            // reaches CameraOnDisposed.
            camera.Disposed -= CameraOnDisposed;
            camera = null;

            zoomProcessor.Camera = null;
        }

        /// <summary>
        /// Only shutdown and device-removal events drop the camera; other state events are ignored
        /// here.
        /// </summary>
        private void CameraOnStateChanged(StateEvent stateEvent, uint parameter)
        {
            switch (stateEvent)
            {
                case StateEvent.CameraHasShutDown:
                case StateEvent.DeviceRemovedEx:
                    DisposeCamera();
                    break;
            }
        }

        #region Face detection

        /// <summary>
        /// Face tracking runs only when face detection, face tracking and image processing are all
        /// enabled in the core settings.
        /// </summary>
        private void SetDetectorOptions()
        {
            faceDetector.FaceTrackingSpeed = coreSettings.FaceTrackingSpeed;
            faceDetector.IsEnabled = coreSettings.EnableFaceDetection && coreSettings.EnableFaceTracking && coreSettings.EnableImageProcessing;

            Log.InfoFormat("Using {0} processing.", ImageProcessorModule.Properties.Settings.Default.ImageProcessingType);
        }
        #endregion

        #region ToolStrip clicks

        /// <summary>
        /// Uses the current mode, so this button captures to TWAIN only in TWAIN mode.
        /// </summary>
        private void CaptureToTwainClick(object sender, EventArgs e)
        {
            mainFormController.CaptureImage(appMode);
        }

        private void CaptureToFileClick(object sender, EventArgs e)
        {
            mainFormController.CaptureImage(ApplicationMode.File);
        }

        #endregion

        /// <summary>
        /// The surface gets its own clone of the frame, and listeners get that same surface bitmap.
        /// Frames without ImageInfo skip the size and status bar update.
        /// </summary>
        private void WorkerNewResult(Bitmap previewframe, ImageInfo imageInfo)
        {
            liveViewSurface.Image = (Bitmap)previewframe.Clone();
            LiveViewUpdated(liveViewSurface.Image);

            if (imageInfo == null)
                return;

            previewFrameSize = imageInfo.LiveViewSize;
            // SafeInvoke is used for the status bar update, so it is safe when this method is
            // called from the worker.
            this.SafeInvoke(mainFormController.UpdateCommonStatusBar);
        }

        /// <summary>
        /// Focus zoom turns face detection off and removes background correction from the preview.
        /// Turning zoom off restores both from settings. All of it changes under the worker's lock
        /// together with the camera zoom.
        /// </summary>
        public void SetFocusZoom(bool isOn)
        {
            Zoom zoom = isOn ? Zoom.FocusedToArea : Zoom.Off;

            lock (worker.SyncRoot)
            {
                if (zoom == Zoom.Off)
                {
                    faceDetector.ResetResult();
                    SetDetectorOptions();

                    if (BackgroundCorrection.Properties.Settings.Default.ProcessPreview)
                        this.backgroundCorrectionProcessor.Mode |= ProcessorMode.Preview;
                }
                else
                {
                    faceDetector.IsEnabled = false;
                    this.backgroundCorrectionProcessor.Mode &= ~ProcessorMode.Preview;
                }

                camera.Zoom = zoom;
            }
        }

        #region DropperWorker

        /// <summary>
        /// While the dropper is active, the zoom processor is disabled and the dropper receives the
        /// live view's mouse input.
        /// </summary>
        public void DropperOn()
        {
            Activate();
            zoomProcessor.IsEnabled = false;
            liveViewSurface.SetInteractiveProcessor(dropperWorker);

            dropperWorker.Start();
        }

        public void DropperOff()
        {
            dropperWorker.Stop();
            // Zoom comes back enabled only when the autofocus setting is off, which matches
            // ConfigureWorker and SettingsOnPropertyChanged.
            zoomProcessor.IsEnabled = !slrSettings.Autofocus;

            liveViewSurface.SetInteractiveProcessor(zoomProcessor);
        }

        /// <summary>
        /// The clicked point goes to the camera's white balance pick; clicks without a camera are
        /// ignored.
        /// </summary>
        private void DropperWorkerOnMouseUp(Point point)
        {
            if (!IsCameraConnected)
                return;

            camera.ClickWB(point);
        }

        #endregion

        /// <summary>
        /// Startup runs here rather than in OnLoad, behind a wait cursor and progress message. A
        /// camera-specific failure shows a fatal message and returns before any camera is
        /// connected.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            UseWaitCursor = true;
            ProgressControl.ShowProgressMessage(Resources.Main_Loading);
            try
            {
                try
                {
                    // Blocks the UI thread for five seconds before initialisation starts.
                    Thread.Sleep(5000);

                    mainFormController.CheckUpdate(true);
                    mainFormController.SubscribeToVoiceEvents();

                    InitDropperWorker();
                    // The worker pipeline must exist before ReconnectToOldCamera passes it a
                    // camera.
                    ConfigureWorker();
                    liveViewSurface.SetInteractiveProcessor(zoomProcessor);

                    CameraController.Initialize();
                    UseWaitCursor = false;
                }
                catch(Exceptions.MarsSlrException)
                {
                    MessageBox.Show(Resources.Main_FatalError);
                    return;
                }
            }
            finally
            {
                ProgressControl.CloseProgressMessage();
            }

            // Passing false uses the first attached camera without checking the last used one.
            ReconnectToOldCamera(false);

            mainFormController.FormShown();
        }

        /// <summary>
        /// Processors run in the order they are added: still preview, rotation, background
        /// correction, faces, optional demo text, zoom, exposure. Rotation is restored before zoom
        /// copies it, so the two agree.
        /// </summary>
        private void ConfigureWorker()
        {
            worker.AddProcessor(stillPreviewProcessor);

            // The saved rotation is restored before the processor is added, and zoom copies it
            // further down.
            rotateProcessor.RotateFlip = Properties.Settings.Default.LastRotation;

            rotateProcessor.Mode = ProcessorMode.Preview | ProcessorMode.Frame;
            worker.AddProcessor(rotateProcessor);

            ApplyBackgroundProcessingSettings();
            worker.AddProcessor(backgroundCorrectionProcessor);

            SetDetectorOptions();
            worker.AddProcessor(faceDetector);

            if (ProtectionStatus.DemoMode)
            {
                demoTextProcessor.Mode = ProcessorMode.Full;
                demoTextProcessor.Text = string.Format(TxtRes.DemoText, AppInfo.ProductName);

                worker.AddProcessor(demoTextProcessor);
            }

            zoomProcessor.Rotation = rotateProcessor.RotateFlip;
            // The zoom processor is added last but one, and is enabled only when the autofocus
            // setting is off.
            zoomProcessor.IsEnabled = !slrSettings.Autofocus;
            worker.AddProcessor(zoomProcessor);

            worker.AddProcessor(exposureControlProcessor);

            // Subscribed after every processor has been added, so results come only from the full
            // pipeline.
            worker.NewResult += WorkerNewResult;
        }

        /// <summary>
        /// The secondary view is always closed. A user close goes to the tray when HideToTray is
        /// set, unless Exit was chosen. Otherwise the data source is notified.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainFormController.CloseSecondaryView(false);

            if (e.CloseReason == CloseReason.UserClosing && coreSettings.HideToTray && appMode != ApplicationMode.Closing)
            {
                e.Cancel = true;
                trayIcon.Visible = true;
                Hide();
            } 
            else 
                UnmanagedUtilities.NotifyDSClose();
        }

        /// <summary>
        /// Tries the save up to three times, pausing 500 ms after each failure, and shows an error
        /// only if all three fail. For example, fail, fail, success ends with i = 2 and no message.
        /// </summary>
        private void SafeConfigSave()
        {
            const int retryCount = 3;
            bool error = false;

            int i;
            for (i = 0; i < retryCount; i++)
            {
                error = false;
                try
                {
                    Properties.Settings.Default.Save();
                }
                catch
                {
                    Thread.Sleep(500);
                    error = true;
                }

                if (!error)
                    break;
            }

            // i reaches retryCount only when the loop never broke after a successful save.
            if (i == retryCount)
                ShowMessage(Resources.Main_ConfigSaveFailed, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Any exception in the camera shutdown is swallowed, so settings are still saved and the
        /// progress control is still torn down.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (worker != null)
                    worker.SetCamera(null);

                DisposeCamera();
                CameraController.Terminate();
            }
            catch {}

			SaveSettings();

            ProgressControl.DeInit();
        }

	    /// <summary>
	    /// Records which child windows are open and where they are. A Point.Empty position is not
	    /// stored. Window properties are then stored and everything is saved.
	    /// </summary>
	    private void SaveSettings()
	    {
			var oldInfoVisible = cameraInfoForm != null;
			var savedInfo = Point.Empty;
			if(oldInfoVisible)
	        {
	            savedInfo = cameraInfoForm.Location;
	        }
	        
	        Properties.Settings.Default.InfoVisible = oldInfoVisible;
			if(oldInfoVisible && savedInfo != Point.Empty)
				Properties.Settings.Default.CameraInfoLocation = savedInfo;
	        
			var oldSettingsVisible = cameraSettingsForm != null;
			var savedSettings = Point.Empty;
			if(oldSettingsVisible)
	        {
	            savedSettings = cameraSettingsForm.Location;
	        }
	        
	        Properties.Settings.Default.SettingsVisible = oldSettingsVisible;
			if(oldSettingsVisible && savedSettings != Point.Empty)
				Properties.Settings.Default.CameraControlsLocation = savedSettings;
	        
			mainFormController.StoreWindowProperties();
			SafeConfigSave();
		}

        /// <summary>
        /// The tray icon and restore item are available only while the form is hidden. Hiding stops
        /// the camera and closes the child windows; showing reopens them and starts the camera
        /// again.
        /// </summary>
        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            restoreToolStripMenuItem.Enabled = !Visible;
            trayIcon.Visible = restoreToolStripMenuItem.Enabled;
            if (!Visible)
                UnmanagedUtilities.NotifyDSClose();
            
            if(Visible)
			{
				if (camera != null && !camera.IsDisposed)
				{
					ShowCameraSettings();
					ShowCameraInfo();
					camera.Start();
				}
			}
			else
			{
				if (camera != null && !camera.IsDisposed)
				{
					var oldInfoVisible = cameraInfoForm != null;
					var oldSettingsVisible = cameraSettingsForm != null;
					
					camera.Stop();
					
					CloseCameraInfo();
					CloseCameraSettings();
					
					// Flags are restored after closing so that the windows open again when the
					// form is shown.
					Properties.Settings.Default.InfoVisible = oldInfoVisible;
					Properties.Settings.Default.SettingsVisible = oldSettingsVisible;
				}
			}
        }

        /// <summary>
        /// Fixes the chrome size and minimum size, then places the window from saved settings. For
        /// example, an 800x600 form around a 640x480 surface gives 160x120 chrome and a 480x360
        /// minimum.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            liveViewSurface.MinimumSize = new Size(320, 240);
            sizeWithoutPlayer = new Size(Width - liveViewSurface.Width, Height - liveViewSurface.Height);
            MinimumSize = sizeWithoutPlayer + liveViewSurface.MinimumSize;

            informantCountdown.Initialize();

            Text = AppInfo.ProductName;

            if (ProtectionStatus.DemoMode)
                Text += " - " + TxtRes.DemoMode;

            trayIcon.Text = Text;
            Point loc = Properties.Settings.Default.MainLocation;
            // With no saved location the window is centred on the primary screen. For example, a
            // 1920-wide screen and an 800-wide form give X = 560.
            if (loc.IsEmpty)
            {
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                loc.X = (screen.Width - Width) / 2;
                loc.Y = (Screen.PrimaryScreen.Bounds.Height - Height) / 2;
            }

            if (loc.X < 0)
                loc.X = 0;

            if (loc.Y < 0)
                loc.Y = 0;

            Location = loc;
            // A saved size is used only if it is at least the minimum size in both dimensions.
            if (!Properties.Settings.Default.MainSize.IsEmpty)
                if (Properties.Settings.Default.MainSize.Width >= MinimumSize.Width &&
                    Properties.Settings.Default.MainSize.Height >= MinimumSize.Height)
                    Size = Properties.Settings.Default.MainSize;

            WindowState = Properties.Settings.Default.MainWindowState;
            // Child windows without a saved position start at the main window's location.
            if (Properties.Settings.Default.CameraControlsLocation.IsEmpty)
                Properties.Settings.Default.CameraControlsLocation = loc;

            if (Properties.Settings.Default.CameraInfoLocation.IsEmpty)
                Properties.Settings.Default.CameraInfoLocation = loc;

            // The saved core setting replaces the lock state set from the password marker in the
            // constructor.
            LockedMode = coreSettings.LockedMode;
            mainFormController.UpdateCommonStatusBar();

            // Keeps the menu check in step with the secondary view, which miSecondaryView_Click
            // relies on.
            mainFormController.SecondaryViewStateChanged += shown => miSecondaryView.Checked = shown;   
            ProgressControl.Init(this);
        }

        #region Processing

        private void FaceSettingsClick(object sender, EventArgs e)
        {
            ShowProcessingSettings();
        }

        private void ProcessingSettingsClick(object sender, EventArgs e)
        {
            ShowProcessingSettings();
        }

        #endregion

        #region ErrorReport

        private void ErrorReportClick(object sender, EventArgs e)
        {
            var configFiles = new System.Collections.Generic.List<string>(AppInfo.ConfigFiles);
            var report = new ErrorReport(AppInfo.ProductName, null, configFiles, null, false);
            using (var form = new ErrorReportDialog(report))
                form.ShowDialog();
        }

        #endregion

        #region Status Bar

        /// <summary>
        /// In manual focus the camera is dropped and the user is asked whether to reconnect.
        /// Otherwise the AE/AF button is enabled only while the capture-to-file button is enabled.
        /// </summary>
        private void AfModeChanged(object sender, EventArgs eventArgs)
        {
            if (InvokeRequired)
            {
                // The handler is queued on the UI thread, because camera property events may
                // arrive on another thread.
                BeginInvoke(new EventHandler(AfModeChanged), sender, eventArgs);
                return;
            }

            if (!IsCameraConnected)
                return;

            try
            {
                if (camera.AfMode == AfMode.Manual_Focus)
                {
                    DisposeCamera();

                    CloseAutoClasableForms();

                    DialogResult res = MessageBox.Show(Resources.Main_IDWrongFocusMode,
                        Resources.Common_Warning, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Exclamation
                    );
                    if (res != DialogResult.OK)
                        return;

                    ReconnectToOldCamera(false);
                }
                else
                {
                    bool isAutoFocus = camera.AfMode != AfMode.Manual_Focus;
                    if (!btnCaptureFile.Enabled)
                        isAutoFocus = false;

                    btnUpdateAeAf.Enabled = isAutoFocus;
                    if (Mars.quariVia.SLR.Properties.Settings.Default.Autofocus)
                        isAutoFocus = false;
                }
            }
            catch(Exception e)
            {
                Log.Error("AfModeChanged exception: " + e.ToString());
            }
        }

        /// <summary>
        /// Only the Program exposure mode is accepted, and only when the camera reports live view
        /// in it. Either failure drops the camera and offers a reconnect. A missing AeMode property
        /// falls through to the live view check.
        /// </summary>
        private void AeModeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(AeModeChanged), sender, e);
                return;
            }

            if (!IsCameraConnected)
                return;

            CameraProperty aeMode;
            if (camera.TryGetProperty(CameraPropertyName.AeMode, out aeMode) && (AeMode) aeMode.Value != AeMode.Program)
            {
                DisposeCamera();

                CloseAutoClasableForms();

                DialogResult res = MessageBox.Show(Resources.Main_IDWrongAeMode,
                    Resources.Common_Warning, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation
                );
                if (res != DialogResult.OK)
                    return;

                ReconnectToOldCamera(false);
            }
            else
            {
                if (camera.IsAeModeWithLiveView)
                    return;

                DisposeCamera();

                CloseAutoClasableForms();

                DialogResult res = MessageBox.Show(Resources.Main_NotSupportedLiveViewMode,
                    Resources.Common_Warning, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation
                );
                if (res != DialogResult.OK)
                    return;

                ReconnectToOldCamera(false);
            }
        }

        #endregion

        //--- Update ---------------------------------------
        private void UpdateAeAfClick(object sender, EventArgs e)
        {
            UpdateAeAf();
        }

        /// <summary>
        /// Skipped in manual focus. If the camera update throws, a failure message is shown and the
        /// camera is stopped and started again.
        /// </summary>
        public void UpdateAeAf()
        {
            try
            {
                if (camera.AfMode != AfMode.Manual_Focus)
                    camera.UpdateAeAf();
            }
            catch
            {
                ShowMessage(Resources.CameraStatusAutofocusFailed, MessageBoxIcon.Exclamation);
                camera.Stop();
                camera.Start();
            }
        }

        public void SetOverlay(DrawOverlay overlay)
        {
            liveViewSurface.SetOverlay(overlay);
        }

        FormWindowState IMainForm.WindowState
        {
            get { return WindowState; }
        }

        Point IMainForm.Location
        {
            get { return Location; }
        }

        Size IMainForm.Size
        {
            get { return Size; }
        }

        /// <summary>
        /// Reacts only to the Autofocus setting. Manual zoom is enabled when autofocus is off, the
        /// setting is saved, and the focus state is checked again.
        /// </summary>
        private void SettingsOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Autofocus")
                return;

            zoomProcessor.IsEnabled = !slrSettings.Autofocus;

            slrSettings.Save();

            AfModeChanged(null, EventArgs.Empty);
        }

        private void CheckForUpdatesClick(object sender, EventArgs e)
        {
            mainFormController.CheckUpdate(false);
        }

        /// <summary>
        /// Turns on the camera's depth of field preview, and does nothing without a camera.
        /// </summary>
        private void DepthOfFieldPreviewClick(object sender, EventArgs e)
        {
            if (!IsCameraConnected)
                return;

            camera.DepthOfFieldPreview = DepthOfFieldPreview.On;
        }

        /// <summary>
        /// The item's Tag holds a percentage of the last preview frame size. For example, Tag "50"
        /// gives a scale of 0.5, and the window is resized to the chrome plus the scaled frame.
        /// </summary>
        private void ChangeSizeClick(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripItem;
            if (menuItem == null)
                return;

            double scale = double.Parse((string)menuItem.Tag);
            var realScale = scale / 100;
            var newSize = previewFrameSize.Scale(realScale);
            PreviewSizeChanged(newSize);
        }

        private void PreviewSizeChanged(Size newSize)
        {
            // A maximised window would ignore the new Size, so it is switched to Normal first.
            if (WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Normal;

            Size = sizeWithoutPlayer + newSize;
        }

        /// <summary>
        /// Resets this project's settings to their defaults and saves them at once.
        /// </summary>
        public static void ResetOptions()
        {
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Arrow keys move the zoom area, with Shift for a big step and without for a small one.
        /// The zoom processor's result decides whether the key counts as handled. Other keys, or a
        /// thrown exception, fall through to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            MoveDirection dir = MoveDirection.None;
            MoveDistance dist = MoveDistance.None;

            switch (keyData)
            {
                case Keys.Left | Keys.Shift:
                    dir = MoveDirection.Left;
                    dist = MoveDistance.Big;
                    break;
                
                case Keys.Left:
                    dir = MoveDirection.Left;
                    dist = MoveDistance.Small;
                    break;

                case Keys.Right | Keys.Shift:
                    dir = MoveDirection.Right;
                    dist = MoveDistance.Big;
                    break;

                case Keys.Up:
                    dir = MoveDirection.Up;
                    dist = MoveDistance.Small;
                    break;

                case Keys.Up | Keys.Shift:
                    dir = MoveDirection.Up;
                    dist = MoveDistance.Big;
                    break;
                   
                case Keys.Right:
                    dir = MoveDirection.Right;
                    dist = MoveDistance.Small;
                    break;

                case Keys.Down | Keys.Shift:
                    dir = MoveDirection.Down;
                    dist = MoveDistance.Big;
                    break;
                    
                case Keys.Down:
                    dir = MoveDirection.Down;
                    dist = MoveDistance.Small;
                    break;
            }

            if (dir != MoveDirection.None && dist != MoveDistance.None)
            {
                try
                {
                    return zoomProcessor.ProcessKey(dir, dist);
                }
                catch (Exception e)
                {
                    Log.Error(e.Message);
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Raises FormActivated after the normal activation handling.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (FormActivated != null)
                FormActivated(this, e);
        }

        #region ICommonStatusBarForm members

        /// <summary>
        /// The status bar is refreshed on every resize, while window properties are stored only
        /// when a resize ends.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            mainFormController.UpdateCommonStatusBar();
        }

        private void OnResizeEnd(object sender, EventArgs e)
        {
            mainFormController.StoreWindowProperties();
        }

        public ToolStripItem ShotSizeStatus
        {
            get { return shotSizeStatusLabel; }
        }

        public ToolStripItem PreviewSizeStatus
        {
            get { return previewSizeStatusLabel; }
        }

        public ToolStripItem PreviewScaleStatus
        {
            get { return previewScaleStatusLabel; }
        }

        #endregion

        /// <summary>
        /// Only the pop-up-flash failure is reported to the user; any other camera error is thrown
        /// again.
        /// </summary>
        private void mnuPopUpBuiltInFlash_Click(object sender, EventArgs e)
        {
            if (!IsCameraConnected)
                return;

            try
            {
                this.camera.PopUpBuiltInFlash();
            }
            catch (Exceptions.MarsSlrException slrEx)
            {
                if (slrEx.SlrError == Exceptions.SlrError.FailurePopUpFlash)
                    ShowMessage(Resources.Main_PopUpBuiltInFlashFailed, MessageBoxIcon.Hand);
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads the background correction settings inside the processor's own synchronisation. The
        /// Preview bit is set or cleared while the other mode bits are kept, so Frame | Preview
        /// without preview processing becomes Frame.
        /// </summary>
        public void ApplyBackgroundProcessingSettings()
        {
            this.backgroundCorrectionProcessor.DoSynchronized(
                () =>
                {
                    var settings = BackgroundCorrection.Properties.Settings.Default;

                    this.backgroundCorrectionProcessor.IsEnabled = settings.Enabled;
                    this.backgroundCorrectionProcessor.CorrectionMode = (BackgroundCorrectionMode)settings.Mode;
                    this.backgroundCorrectionProcessor.CorrectionPreset = CorrectionPreset.FindByName(settings.Preset);

                    if (settings.ProcessPreview)
                        this.backgroundCorrectionProcessor.Mode |= ProcessorMode.Preview;
                    else
                        this.backgroundCorrectionProcessor.Mode &= ~ProcessorMode.Preview;
                }
            );
        }

        /// <summary>
        /// The check state shows whether the view is open, because OnLoad links it to
        /// SecondaryViewStateChanged.
        /// </summary>
        private void miSecondaryView_Click(object sender, EventArgs e)
        {
            if (miSecondaryView.Checked)
                this.mainFormController.CloseSecondaryView(true);
            else
                this.mainFormController.ShowSecondaryView();
        }

        /// <summary>
        /// Settings are applied again only when the dialog returns OK.
        /// </summary>
        private void mnuBackgroundCorrection_Click(object sender, EventArgs e)
        {
            using (var form = new BackgroundCorrectionForm())
                if (form.ShowDialog(this) == DialogResult.OK)
                    ApplyBackgroundProcessingSettings();
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked before Click runs, so Checked is the new state.
        /// The pop-up flash item follows it.
        /// </summary>
        private void mnuCameraBodyControl_Click(object sender, EventArgs e)
        {
            if (this.camera == null)
                return;

            this.camera.CameraBodyControlLCD = this.mnuCameraBodyControl.Checked;
            this.mnuPopUpBuiltInFlash.Enabled = mnuCameraBodyControl.Checked;
        }
    }
}
