/*
 * Stands in for the framework ResourceManager inside this assembly. Because it has the same full
 * name, source here that names System.Resources.ResourceManager gets this class, and each
 * constructor passes straight to ThemeResourceManager.
 */
using System;
using System.Reflection;
using System.Resources;

namespace System.Resources
{
	internal sealed class ResourceManager : ThemeResourceManager
	{
		public ResourceManager(string baseName, Assembly assembly)
			: base(baseName, assembly)
		{
		}

		public ResourceManager(string baseName, Assembly assembly, Type usingResourceSet)
			: base(baseName, assembly, usingResourceSet)
		{
		}

		public ResourceManager(Type resourceSource)
			: base(resourceSource)
		{
		}
	}
}
