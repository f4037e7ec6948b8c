#pragma warning disable 1591

namespace Mars.quariVia.SLR.Gui.Properties {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mars.quariVia.SLR.Gui.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AfModeAuto {
            get {
                return ResourceManager.GetString("AfModeAuto", resourceCulture);
            }
        }
        
        internal static string AfOff {
            get {
                return ResourceManager.GetString("AfOff", resourceCulture);
            }
        }
        
        internal static string AfOn {
            get {
                return ResourceManager.GetString("AfOn", resourceCulture);
            }
        }
        
        internal static string Camera_Blocked {
            get {
                return ResourceManager.GetString("Camera_Blocked", resourceCulture);
            }
        }
        
        internal static string Camera_CaptureError {
            get {
                return ResourceManager.GetString("Camera_CaptureError", resourceCulture);
            }
        }
        
        internal static string Camera_PropertyNoInfo {
            get {
                return ResourceManager.GetString("Camera_PropertyNoInfo", resourceCulture);
            }
        }
        
        internal static string Camera_Settings {
            get {
                return ResourceManager.GetString("Camera_Settings", resourceCulture);
            }
        }
        
        internal static string Camera_WrongPropValue {
            get {
                return ResourceManager.GetString("Camera_WrongPropValue", resourceCulture);
            }
        }
        
        internal static string CameraSelect_SelectCamera {
            get {
                return ResourceManager.GetString("CameraSelect_SelectCamera", resourceCulture);
            }
        }
        
        internal static string CameraStatusAutofocusFailed {
            get {
                return ResourceManager.GetString("CameraStatusAutofocusFailed", resourceCulture);
            }
        }
        
        internal static string Common_Error {
            get {
                return ResourceManager.GetString("Common_Error", resourceCulture);
            }
        }
        
        internal static string Common_Info {
            get {
                return ResourceManager.GetString("Common_Info", resourceCulture);
            }
        }
        
        internal static string Common_Question {
            get {
                return ResourceManager.GetString("Common_Question", resourceCulture);
            }
        }
        
        internal static string Common_Warning {
            get {
                return ResourceManager.GetString("Common_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную растровую графику, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap dropper {
            get {
                object obj = ResourceManager.GetObject("dropper", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованный вторичный байтовый массив, похожий на System.Byte[].
        /// </summary>
        internal static byte[] dropper_cursor {
            get {
                object obj = ResourceManager.GetObject("dropper_cursor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon quariviacapture {
            get {
                object obj = ResourceManager.GetObject("quariviacapture", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon quariviaid {
            get {
                object obj = ResourceManager.GetObject("quariviaid", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string LiveViewSurface_LiveViewUnavailable {
            get {
                return ResourceManager.GetString("LiveViewSurface_LiveViewUnavailable", resourceCulture);
            }
        }
        
        internal static string Main_BatteryDC {
            get {
                return ResourceManager.GetString("Main_BatteryDC", resourceCulture);
            }
        }
        
        internal static string Main_BatteryLevelFmt {
            get {
                return ResourceManager.GetString("Main_BatteryLevelFmt", resourceCulture);
            }
        }
        
        internal static string Main_btnCameraSettings {
            get {
                return ResourceManager.GetString("Main_btnCameraSettings", resourceCulture);
            }
        }
        
        internal static string Main_btnCaptureFile {
            get {
                return ResourceManager.GetString("Main_btnCaptureFile", resourceCulture);
            }
        }
        
        internal static string Main_btnCaptureTWAIN {
            get {
                return ResourceManager.GetString("Main_btnCaptureTWAIN", resourceCulture);
            }
        }
        
        internal static string Main_btnFaceSettings {
            get {
                return ResourceManager.GetString("Main_btnFaceSettings", resourceCulture);
            }
        }
        
        internal static string Main_btnRotateLeft {
            get {
                return ResourceManager.GetString("Main_btnRotateLeft", resourceCulture);
            }
        }
        
        internal static string Main_btnRotateRight {
            get {
                return ResourceManager.GetString("Main_btnRotateRight", resourceCulture);
            }
        }
        
        internal static string Main_btnUpdateAeAf {
            get {
                return ResourceManager.GetString("Main_btnUpdateAeAf", resourceCulture);
            }
        }
        
        internal static string Main_CameraShutDown {
            get {
                return ResourceManager.GetString("Main_CameraShutDown", resourceCulture);
            }
        }
        
        internal static string Main_Capturing {
            get {
                return ResourceManager.GetString("Main_Capturing", resourceCulture);
            }
        }
        
        internal static string Main_ConfigSaveFailed {
            get {
                return ResourceManager.GetString("Main_ConfigSaveFailed", resourceCulture);
            }
        }
        
        internal static string Main_ConnectedTo {
            get {
                return ResourceManager.GetString("Main_ConnectedTo", resourceCulture);
            }
        }
        
        internal static string Main_FatalError {
            get {
                return ResourceManager.GetString("Main_FatalError", resourceCulture);
            }
        }
        
        internal static string Main_IDWrongAeMode {
            get {
                return ResourceManager.GetString("Main_IDWrongAeMode", resourceCulture);
            }
        }
        
        internal static string Main_IDWrongFocusMode {
            get {
                return ResourceManager.GetString("Main_IDWrongFocusMode", resourceCulture);
            }
        }
        
        internal static string Main_InitializingCamera {
            get {
                return ResourceManager.GetString("Main_InitializingCamera", resourceCulture);
            }
        }
        
        internal static string Main_Loading {
            get {
                return ResourceManager.GetString("Main_Loading", resourceCulture);
            }
        }
        
        internal static string Main_NoCamera {
            get {
                return ResourceManager.GetString("Main_NoCamera", resourceCulture);
            }
        }
        
        internal static string Main_NoHelpFile {
            get {
                return ResourceManager.GetString("Main_NoHelpFile", resourceCulture);
            }
        }
        
        internal static string Main_NotSupportedLiveViewMode {
            get {
                return ResourceManager.GetString("Main_NotSupportedLiveViewMode", resourceCulture);
            }
        }
        
        internal static string Main_PopUpBuiltInFlashFailed {
            get {
                return ResourceManager.GetString("Main_PopUpBuiltInFlashFailed", resourceCulture);
            }
        }
        
        internal static string Main_WrongPassword {
            get {
                return ResourceManager.GetString("Main_WrongPassword", resourceCulture);
            }
        }
        
        internal static string Options_LanguageSelected {
            get {
                return ResourceManager.GetString("Options_LanguageSelected", resourceCulture);
            }
        }
        
        internal static string Options_ResetDefault {
            get {
                return ResourceManager.GetString("Options_ResetDefault", resourceCulture);
            }
        }
        
        internal static string Options_WrongPrefix {
            get {
                return ResourceManager.GetString("Options_WrongPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную растровую графику, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ProgressMessageClock {
            get {
                object obj = ResourceManager.GetObject("ProgressMessageClock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Settings_WBUserSettingTitle {
            get {
                return ResourceManager.GetString("Settings_WBUserSettingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную растровую графику, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap zoom_in_24 {
            get {
                object obj = ResourceManager.GetObject("zoom_in_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную растровую графику, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap zoom_out_24 {
            get {
                object obj = ResourceManager.GetObject("zoom_out_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
#pragma warning restore 1591
