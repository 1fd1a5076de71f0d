namespace bratenia.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("bratenia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static byte[] renvonix_default_material
        {
            get
            {
                object obj = ResourceManager.GetObject("renvonix_default_material", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] renvonix_unicode_lin
        {
            get
            {
                object obj = ResourceManager.GetObject("renvonix_unicode_lin", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] renvonix_unicode_mtl
        {
            get
            {
                object obj = ResourceManager.GetObject("renvonix_unicode_mtl", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] renvonix_unicode_pat
        {
            get
            {
                object obj = ResourceManager.GetObject("renvonix_unicode_pat", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] renvonix_unicode_thd
        {
            get
            {
                object obj = ResourceManager.GetObject("renvonix_unicode_thd", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] RenvonixThreads
        {
            get
            {
                object obj = ResourceManager.GetObject("RenvonixThreads", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
