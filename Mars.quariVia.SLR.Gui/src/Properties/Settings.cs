/*
 * Holds this assembly's user-scoped settings on top of ApplicationSettingsBase, and each property
 * reads and writes the base indexer under its own name. One synchronized instance is exposed as
 * Default, and Program.LoadSettings walks its Properties at startup. The IMainFormSettings members
 * forward to MainLocation, MainSize and MainWindowState, so code holding the interface and code
 * using Default share the same stored values.
 */
namespace Mars.quariVia.SLR.Gui.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase, Mars.quariVia.Core.Interfaces.IMainFormSettings
    {
        /// <summary>
        /// Explicit implementation, reachable only through IMainFormSettings; it stores nothing of
        /// its own and goes through MainLocation.
        /// </summary>
        System.Drawing.Point Core.Interfaces.IMainFormSettings.MainFormLocation
        {
            get { return MainLocation; }
            set { MainLocation = value;}
        }

        /// <summary>
        /// Same forwarding as above, onto MainSize.
        /// </summary>
        System.Drawing.Size Core.Interfaces.IMainFormSettings.MainFormSize
        {
            get { return MainSize; }
            set { MainSize = value; }
        }

        System.Windows.Forms.FormWindowState Core.Interfaces.IMainFormSettings.MainFormWindowState
        {
            get { return MainWindowState; }
            set { MainWindowState = value; }
        }

        /// <summary>
        /// Built once when the type initializes; Synchronized wraps the instance so that concurrent
        /// reads and writes through the indexer are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped, so the value is kept per user and written back by Save.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastCamera {
            get {
                // The indexer key must match the property name exactly, because the base class
                // looks it up in Properties; a mismatch throws at run time.
                return ((string)(this["LastCamera"]));
            }
            set {
                this["LastCamera"] = value;
            }
        }

        /// <summary>
        /// Point's type converter turns the default text 0, 0 into the point at x 0, y 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MainLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["MainLocation"]));
            }
            set
            {
                this["MainLocation"] = value;
            }
        }

        /// <summary>
        /// Parsed as width 846, height 588 when no stored value exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("846, 588")]
        public global::System.Drawing.Size MainSize
        {
            get
            {
                // The cast unboxes the stored object, which has to be a Size or the getter throws
                // InvalidCastException.
                return ((global::System.Drawing.Size)(this["MainSize"]));
            }
            set
            {
                this["MainSize"] = value;
            }
        }
        /// <summary>
        /// The default text False converts to the bool false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingsVisible {
            get {
                return ((bool)(this["SettingsVisible"]));
            }
            set {
                this["SettingsVisible"] = value;
            }
        }
        /// <summary>
        /// Shares the 0, 0 default with MainLocation and CameraInfoLocation.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CameraControlsLocation {
            get {
                return ((global::System.Drawing.Point)(this["CameraControlsLocation"]));
            }
            set {
                this["CameraControlsLocation"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CameraInfoLocation {
            get {
                return ((global::System.Drawing.Point)(this["CameraInfoLocation"]));
            }
            set {
                this["CameraInfoLocation"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InfoVisible {
            get {
                return ((bool)(this["InfoVisible"]));
            }
            set {
                this["InfoVisible"] = value;
            }
        }
        /// <summary>
        /// None must name a member of Rotation, or converting the default fails.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public Mars.quariVia.Core.Processors.Rotation LastRotation {
            get {
                return ((Mars.quariVia.Core.Processors.Rotation)(this["LastRotation"]));
            }
            set {
                this["LastRotation"] = value;
            }
        }

        /// <summary>
        /// Normal converts to FormWindowState.Normal, which MainFormWindowState hands back until
        /// another state is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public System.Windows.Forms.FormWindowState MainWindowState {
            get {
                return ((System.Windows.Forms.FormWindowState)(this["MainWindowState"]));
            }
            set {
                this["MainWindowState"] = value;
            }
        }
    }
}
