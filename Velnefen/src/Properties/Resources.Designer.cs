namespace Velnefen.Properties {
    
    
    /// <summary>
    /// Strongly-typed access to the images of Resources.resx (blank placeholders for the missing
    /// art).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Velnefen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap quickrestart {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("quickrestart")));
            }
        }
        
        internal static global::System.Drawing.Bitmap undo_button {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("undo_button")));
            }
        }
    }
}
