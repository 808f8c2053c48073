// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the resource manager that the library's System.Resources.ResourceManager shadow
// (013_ElegantUi/src/System/Resources/ResourceManager.cs) hands resource loading to. It stands in
// System.Resources, where that shadow looks for it. Inside this assembly the name ResourceManager
// means the shadow, so the framework's manager is reached through ComponentResourceManager.
using System.Globalization;
using System.Reflection;

namespace System.Resources
{
    /// <summary>Looks the library's resources up in its assembly, as the framework's resource manager does.</summary>
    public class ThemeResourceManager : System.ComponentModel.ComponentResourceManager
    {
        private readonly object framework;
        private readonly MethodInfo getObject, getString;

        public ThemeResourceManager(string baseName, Assembly assembly)
            : this(new object[] { baseName, assembly })
        {
        }

        public ThemeResourceManager(string baseName, Assembly assembly, Type usingResourceSet)
            : this(new object[] { baseName, assembly, usingResourceSet })
        {
        }

        public ThemeResourceManager(Type resourceSource)
            : base(resourceSource)
        {
        }

        private ThemeResourceManager(object[] arguments)
        {
            Type frameworkType = typeof(System.ComponentModel.ComponentResourceManager).BaseType;
            framework = Activator.CreateInstance(frameworkType, arguments);
            getObject = frameworkType.GetMethod("GetObject", new[] { typeof(string), typeof(CultureInfo) });
            getString = frameworkType.GetMethod("GetString", new[] { typeof(string), typeof(CultureInfo) });
        }

        public override object GetObject(string name) { return GetObject(name, null); }

        public override object GetObject(string name, CultureInfo culture)
        {
            return framework == null ? base.GetObject(name, culture) : getObject.Invoke(framework, new object[] { name, culture });
        }

        public override string GetString(string name) { return GetString(name, null); }

        public override string GetString(string name, CultureInfo culture)
        {
            return framework == null ? base.GetString(name, culture) : (string)getString.Invoke(framework, new object[] { name, culture });
        }
    }
}
