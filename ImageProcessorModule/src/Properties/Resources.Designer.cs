namespace ImageProcessorModule.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ImageProcessorModule.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap TestImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("TestImage")));
            }
        }
        
        internal static string HumanFaceTitle {
            get {
                return ResourceManager.GetString("HumanFaceTitle");
            }
        }
        
        internal static string HumanFaceObject {
            get {
                return ResourceManager.GetString("HumanFaceObject");
            }
        }
        
        internal static string PetFaceTitle {
            get {
                return ResourceManager.GetString("PetFaceTitle");
            }
        }
        
        internal static string PetFaceObject {
            get {
                return ResourceManager.GetString("PetFaceObject");
            }
        }
    }
}
