#pragma warning disable 1591

namespace Ralbebex.Mobile.Xrs.Android {
    
    
    public partial class Resource {
        
        public partial class Styleable {
            
            private Styleable() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7F100000
            public static int xamarin_essentials_fileprovider_file_paths = 2131755008;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
