namespace Editor.Application.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Globalization.CultureInfo resourceCulture;
        private static System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Editor.Application.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static string String_Downloading
        {
            get
            {
                return ResourceManager.GetString("String_Downloading", resourceCulture);
            }
        }

        internal static string String_LoadDataFial
        {
            get
            {
                return ResourceManager.GetString("String_LoadDataFial", resourceCulture);
            }
        }

        internal static string String_LoadResourceFial
        {
            get
            {
                return ResourceManager.GetString("String_LoadResourceFial", resourceCulture);
            }
        }

        internal static string String_RefreshData
        {
            get
            {
                return ResourceManager.GetString("String_RefreshData", resourceCulture);
            }
        }

        internal static string String_RefreshResourcesFial
        {
            get
            {
                return ResourceManager.GetString("String_RefreshResourcesFial", resourceCulture);
            }
        }

        internal static string String_ValueChangeFial
        {
            get
            {
                return ResourceManager.GetString("String_ValueChangeFial", resourceCulture);
            }
        }
    }
}
