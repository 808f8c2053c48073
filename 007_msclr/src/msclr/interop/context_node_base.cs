/*
 * Base class for objects that a marshal context tracks, with a shared static flag that is
 * initially true.
 */
namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }
}
