namespace Almevan.Connectors.Rhapsody.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource 
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.Connectors.Rhapsody.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        
        internal static string ffrImportSpecification {
            get {
                return ResourceManager.GetString("ffrImportSpecification", resourceCulture);
            }
        }
        
        internal static string fltImportSpecification {
            get {
                return ResourceManager.GetString("fltImportSpecification", resourceCulture);
            }
        }
        
        internal static string lblConnectorDisplayName {
            get {
                return ResourceManager.GetString("lblConnectorDisplayName", resourceCulture);
            }
        }
        
        internal static string lblConnectorName {
            get {
                return ResourceManager.GetString("lblConnectorName", resourceCulture);
            }
        }
        
        internal static string lblConnectorVendor {
            get {
                return ResourceManager.GetString("lblConnectorVendor", resourceCulture);
            }
        }
        
        internal static string lblImportSpecificationDefinitionInvalidFileFormatError {
            get {
                return ResourceManager.GetString("lblImportSpecificationDefinitionInvalidFileFormatError", resourceCulture);
            }
        }
        
        internal static string ttlImportSpecification {
            get {
                return ResourceManager.GetString("ttlImportSpecification", resourceCulture);
            }
        }
    }
}
