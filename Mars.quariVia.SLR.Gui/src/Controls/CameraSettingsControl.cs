/*
 * Binds a panel of camera-setting widgets to one Camera and keeps their enabled states consistent
 * with the camera's autofocus mode and the chosen white balance. SetCamera hands the camera to
 * every direct child that implements ISlrControl and subscribes to StateChanged, whose shutdown or
 * removal events disable the focus and white-balance-shift controls. The text shown in tbLensFocus
 * is the shared flag for focus state: LensFocusPropertyChanged writes it and UpdateEnables reads
 * it to choose between autofocus controls and manual lens-drive buttons. Committed selections go
 * to SaveEvent, and colour temperature is written to the camera and to saved settings only when
 * the trackbar's mouse capture changes.
 */
using System;
using System.Windows.Forms;
using Mars.quariVia.SLR;
using Mars.quariVia.SLR.Controls;
using Mars.quariVia.SLR.Converters;
using Mars.quariVia.SLR.Gui.Properties;
using Mars.Common.Logging;


namespace Mars.quariVia.SLR.Gui.Controls
{
    public partial class CameraSettingsControl : UserControl
    {
        /// <summary>
        /// Trackbar values are shown as, for example, 5200 → "5200 K".
        /// </summary>
        const string colorTempTextFmt = "{0} K";

        /// <summary>
        /// Held so the StateChanged handler can be detached later and so the lens-drive buttons
        /// have a target.
        /// </summary>
        private Camera camera;

        public CameraSettingsControl()
        {
            InitializeComponent();

            cbAutofocus.Items.Add(Resources.AfOn);
            cbAutofocus.Items.Add(Resources.AfOff);
            // Index 0 is the on item and index 1 is off; assigning it raises
            // AutoFocusSelectedIndexChanged, so the setting is written back and UpdateEnables runs
            // already here.
            cbAutofocus.SelectedIndex = Mars.quariVia.SLR.Properties.Settings.Default.Autofocus ? 0 : 1;

            // The drive-mode list holds just this one converted entry, which is selected below.
            cbDriveMode.Items.Add(new EdsEnumConverter(typeof(DriveMode)).ConvertTo(DriveMode.Mode_SingleCapture, typeof(string)));
            cbDriveMode.SelectedIndex = 0;

            // Указать текст-заполнитель для списков, в которых отсутствует информация. 
            // Это можно сделать только после вызова InitializeComponent.
            foreach (Control c in Controls)
            {
                // Only direct children are checked; controls nested inside containers are not
                // reached.
                ISlrControl sc = c as ISlrControl;
                if (sc != null)
                {
                    // A placeholder already set on a control is kept.
                    if (string.IsNullOrEmpty(sc.NoInfoText))
                    {
                        sc.NoInfoText = Resources.Camera_PropertyNoInfo;
                    }
                }
            }
        }

        /// <summary>
        /// With a null camera only the field is cleared and the white-balance refresh runs; the
        /// enabled states of the controls are left as they are.
        /// </summary>
        public void SetCamera(Camera newCamera)
        {
            // Detach from the previous camera first so its events no longer reach this control.
            if (camera != null)
            {
                camera.StateChanged -= CameraOnStateChanged;
            }
            camera = newCamera;
            if (newCamera != null)
            {
                btnSetWBShift.Enabled = true;
                tbLensFocus.Enabled = true;
                // Cleared so UpdateEnables treats focus as not automatic until the AfMode property
                // reports a mode.
                tbLensFocus.Text = string.Empty;
                cbAutofocus.Enabled = true;
                // Reassigning the index raises AutoFocusSelectedIndexChanged when it differs,
                // recomputing the enables.
                cbAutofocus.SelectedIndex = Mars.quariVia.SLR.Properties.Settings.Default.Autofocus ? 0 : 1;
                // Index 1 makes cbFocusZoom_SelectedIndexChanged pass false to the main form if
                // the selection changes.
                cbFocusZoom.SelectedIndex = 1;

                foreach (Control c in Controls)
                {
                    ISlrControl sc = c as ISlrControl;
                    if (sc != null)
                    {
                        sc.SetCamera(newCamera);
                    }
                }

                // Every camera passed in gets this handler. It is removed from the camera held at
                // that moment on Shutdown or Died, and from the previous camera when another is set.
                newCamera.StateChanged += CameraOnStateChanged;    
            }

            // Called with a null sender, so the white-balance widgets are refreshed but SaveEvent
            // returns without saving.
            WhiteBalanceSelectionChangeCommitted(null, EventArgs.Empty);
        }

        private void CameraOnStateChanged(StateEvent stateevent, uint parameter)
        {
            if (InvokeRequired)
            {
                // Camera events can arrive on another thread; the call is queued to the UI thread
                // and this invocation ends.
                BeginInvoke(new StateChangedEventHandler(CameraOnStateChanged), stateevent, parameter);
                return;
            }

            switch (stateevent)
            {
                case StateEvent.CameraHasShutDown:
                case StateEvent.DeviceRemovedEx:
                    // The field is not cleared, so a later SetCamera detaches from this camera
                    // again, which has no effect.
                    if (camera != null)
                    {
                        camera.StateChanged -= CameraOnStateChanged;
                    }
                    btnSetWBShift.Enabled = false;                    
                    tbLensFocus.Enabled = false;
                    cbAutofocus.Enabled = false;
                    cbDriveMode.Enabled = false;
                    break;

            }
        }
        
        private void SaveEvent(object sender, EventArgs e)
        {
            // Wired to SelectionChangeCommitted of the Slr combo boxes, so only user choices are
            // pushed to the camera; a null or other sender does nothing.
            ISlrControl combo = sender as ISlrControl;
            if (combo == null)
            {
                return;
            }
            combo.Save();
        }

        private void LensFocusPropertyChanged(object sender, EventArgs e)
        {
            SlrTextBox textBox = sender as SlrTextBox;
            if (textBox == null)
            {
                return;
            }

            CameraProperty property = textBox.Property;
            if (property == null)
            {
                return;
            }

            // The AfMode property backs tbLensFocus, so its value is cast directly to AfMode.
            AfMode mode = (AfMode) property.Value;
            if (mode != AfMode.Manual_Focus)
            {
                // This text is the marker UpdateEnables compares against; in manual focus the box
                // keeps whatever text it has.
                textBox.Text = Resources.AfModeAuto;
                if (cbAfMode.Items.Count == 0)
                {
                    cbAfMode.PropertyOnDescChanged(null, EventArgs.Empty); // triggers population of AF modes 
                    cbAfMode.PropertyOnIsEnabledChanged(null, EventArgs.Empty); // disables focus mode
                }
            }

            UpdateEnables();
        }

        private void AutoFocusSelectedIndexChanged(object sender, EventArgs e)
        {
            Mars.quariVia.SLR.Properties.Settings.Default.Autofocus = cbAutofocus.SelectedIndex == 0;
            UpdateEnables();
        }

        private void UpdateEnables()
        {
            // Example: text equals AfModeAuto and the setting is on → cbAfMode and cbMeteringMode
            // enabled, all six drive buttons disabled; setting off → the reverse; text differs →
            // everything disabled.
            bool cameraInAfMode = tbLensFocus.Text == Resources.AfModeAuto;
            // Because Enabled is set here from the same flag, the else-if below depends only on
            // the saved Autofocus setting.
            cbAutofocus.Enabled = cameraInAfMode;
            Log.DebugFormat("cbAutofocus.Enabled = {0}", cameraInAfMode);
            Control[] afControls = new Control[] {cbAfMode, cbMeteringMode};
            Control[] driveControls = new Control[]
                {
                    btnFocusNear3, btnFocusNear2, btnFocusNear1,
                    btnFocusFar1, btnFocusFar2, btnFocusFar3
                };

            if (!cameraInAfMode)
            {
                foreach (Control c in driveControls)
                {
                    c.Enabled = false;
                }
                foreach (Control c in afControls)
                {
                    c.Enabled = false;
                }

                cbAfMode.Enabled = false;
            }
            else if (cbAutofocus.Enabled && Mars.quariVia.SLR.Properties.Settings.Default.Autofocus)
            {
                foreach (Control c in afControls)
                {
                    c.Enabled = true;
                }
                foreach (Control c in driveControls)
                {
                    c.Enabled = false;
                }
            }
            else
            {
                foreach (Control c in afControls)
                {
                    c.Enabled = false;
                }
                foreach (Control c in driveControls)
                {
                    c.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Also called directly from SetCamera with a null sender, which skips the final save.
        /// </summary>
        private void WhiteBalanceSelectionChangeCommitted(object sender, EventArgs e)
        {
            bool dropper = false;
            if (cbWhiteBalance.SelectedItem != null)
            {
                WhiteBalance wb = (WhiteBalance) cbWhiteBalance.SelectedItem;
                switch (wb)
                {
                    case WhiteBalance.Custom:
                        // The dropper button is enabled only for the Custom white balance.
                        dropper = true;
                        break;
                }
                if (wb == WhiteBalance.Color_Temperature)
                {
                    // Refresh the trackbar from the camera before deciding whether to override it.
                    tbColorTemperature.PropertyOnChanged(sender, e);
                    CameraProperty p = tbColorTemperature.Property;
                    object value = p.Value;
                    if (p.IsValid && value != null)
                    {
                        // A camera value of 0 is treated as having no temperature, so the saved
                        // temperature is used instead, e.g. a saved 6000 shows "6000 K".
                        int temperature = (int) p.Converter.ConvertTo(value, typeof (int));
                        if (temperature == 0)
                        {
                            tbColorTemperature.Value = Mars.quariVia.SLR.Properties.Settings.Default.WhiteBalance;
                        }
                    }
                    else
                    {
                        tbColorTemperature.Value = Mars.quariVia.SLR.Properties.Settings.Default.WhiteBalance;
                    }

                    tbColorTemp.Text = string.Format(colorTempTextFmt, tbColorTemperature.Value);
                    tbColorTemperature.Enabled = true;

                }
                else
                {
                    // For any other mode the trackbar shows its designer default of 5200 and
                    // cannot be moved.
                    tbColorTemperature.Value = tbColorTemperature.DefaultValue;
                    tbColorTemp.Text = string.Format(colorTempTextFmt, tbColorTemperature.Value);
                    tbColorTemperature.Enabled = false;
                }
            }
            else
            {
                // With nothing selected the trackbar rests at its minimum of 2800 and the label is
                // emptied.
                tbColorTemperature.Value = tbColorTemperature.Minimum;
                tbColorTemp.Text = string.Empty;
                tbColorTemperature.Enabled = false;
            }

            btnDropper.Enabled = dropper;
            if (!btnDropper.Enabled)
            {
                // Unchecking raises DropperCheckedChanged, which turns the main form's dropper
                // mode off.
                btnDropper.Checked = false;
            }
            SaveEvent(sender, e);
        }

        private void BtnSetWbShiftClick(object sender, EventArgs e)
        {
            CameraProperty property = tbWBShift.Property;
            // Returns without showing the dialog when the camera's value is not a
            // WhiteBalanceShift.
            WhiteBalanceShift shift = property.Value as WhiteBalanceShift;
            if (shift == null)
            {
                return;
            }

            using (WhiteBalanceShiftForm shiftForm = new WhiteBalanceShiftForm())
            {
                shiftForm.Shift = shift;
                // Only an OK result with a non-null shift is written back to the camera property.
                if (shiftForm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                shift = shiftForm.Shift;
                if (shift != null)
                {
                    property.Value = shift;
                }
            }
        }

        private void ColorTemperatureValueChanged(object sender, EventArgs e)
        {
            // Updates the label live while the thumb moves; the camera is written only in
            // ColorTemperatureMouseCaptureChanged.
            tbColorTemp.Text = string.Format(colorTempTextFmt, tbColorTemperature.Value);
        }

        private void ColorTemperatureMouseCaptureChanged(object sender, EventArgs e)
        {
            try
            {
                // Capture changes when a drag starts and when it ends, so the current value is
                // sent to the camera then rather than on every step.
                tbColorTemperature.Property.Value = tbColorTemperature.Value;
                tbColorTemperature.PropertyOnChanged(sender, e);
                tbColorTemp.Text = string.Format(colorTempTextFmt, tbColorTemperature.Value);
                Mars.quariVia.SLR.Properties.Settings.Default.WhiteBalance = tbColorTemperature.Value;
                // The value is persisted so a later Color_Temperature selection with no camera
                // value can restore it.
                Mars.quariVia.SLR.Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                // A failure while writing to the camera is logged and shown to the user, not
                // rethrown.
                Log.Error(ex.ToString());
                FormMain.ShowMessage(ex.Message, MessageBoxIcon.Stop);
            }
        }

        private void DropperCheckedChanged(object sender, EventArgs e)
        {
            FormMain mainForm = Program.MainForm;
            if (btnDropper.Checked)
            {
                mainForm.DropperOn();
            }
            else
            {
                mainForm.DropperOff();
            }

        }

        private void RenameWBClick(object sender, EventArgs e)
        {
            using (InputBoxForm ibf = new InputBoxForm())
            {
                ibf.Text = string.Format(Resources.Settings_WBUserSettingTitle, "PC1");
                ibf.Value = string.Empty;
                ibf.AllowEmpty = true;
                ibf.ShowDialog(this);
            }
        }

        private void btnFocusNear3_Click(object sender, EventArgs e)
        {
            // Uses the stored camera; these buttons are enabled only through UpdateEnables in
            // manual drive mode, and do nothing once SetCamera(null) has cleared the camera.
            camera?.DoDriveLens(DriveLens.Near3);
        }

        private void btnFocusNear2_Click(object sender, EventArgs e)
        {
            camera?.DoDriveLens(DriveLens.Near2);
        }

        private void btnFocusNear1_Click(object sender, EventArgs e)
        {
            camera?.DoDriveLens(DriveLens.Near1);
        }

        private void btnFocusFar1_Click(object sender, EventArgs e)
        {
            camera?.DoDriveLens(DriveLens.Far1);
        }

        private void btnFocusFar2_Click(object sender, EventArgs e)
        {
            camera?.DoDriveLens(DriveLens.Far2);
        }

        private void btnFocusFar3_Click(object sender, EventArgs e)
        {
            camera?.DoDriveLens(DriveLens.Far3);
        }

        private void cbFocusZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 turns focus zoom on in the main form; any other index, including 1 chosen in
            // SetCamera, turns it off.
            Program.MainForm.SetFocusZoom(cbFocusZoom.SelectedIndex == 0);
        }
    }
}
