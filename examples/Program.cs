using System;
using System.Linq;
using System.Reflection;

namespace Examples
{
    /// <summary>
    /// Starts one example: <c>Examples.exe Name [args]</c> runs the public static method Example.Name.
    /// Each part adds its method in its own file of the partial class Example.
    /// </summary>
    public static partial class Example
    {
        [STAThread]
        public static int Main(string[] args)
        {
            MethodInfo method = args.Length == 0 ? null
                : typeof(Example).GetMethod(args[0], BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (method == null || method.Name == nameof(Main))
            {
                Console.WriteLine("usage: Examples.exe NAME [args], NAME one of:");
                foreach (MethodInfo m in typeof(Example).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name != nameof(Main)))
                    Console.WriteLine("  " + m.Name);
                return 1;
            }
            method.Invoke(null, method.GetParameters().Length == 0 ? null : new object[] { args.Skip(1).ToArray() });
            return 0;
        }
    }
}
