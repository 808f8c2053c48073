/*
 * Declares opaque value types of fixed byte size (4, 28 and 12) that stand in for native C++
 * objects. Each type has CopyValue and DestroyValue, which pass raw pointers to a Module1 helper.
 * Copying and teardown run entirely in those helpers, because the managed side knows only the size
 * of each type and none of its fields.
 */
namespace ATL
{
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct NativeSizeFourValue
    {
        /// <summary>
        /// Copies the contents of source into target; both must point to valid storage of this
        /// type.
        /// </summary>
        public static unsafe void CopyValue(NativeSizeFourValue* target, NativeSizeFourValue* source)
        {
            Module1.amh(target, source);
        }

        public static unsafe void DestroyValue(NativeSizeFourValue* value)
        {
            Module1.anu(value);
        }
    }
}

/// <summary>
/// Has the same copy and destroy pattern as NativeSizeFourValue but takes 28 bytes, so callers must
/// allocate that much.
/// </summary>
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
internal struct CLaserBridgeMachineHead_Dta
{
    public static unsafe void CopyValue(CLaserBridgeMachineHead_Dta* target, CLaserBridgeMachineHead_Dta* source)
    {
        Module1.amx(target, source);
    }

    public static unsafe void DestroyValue(CLaserBridgeMachineHead_Dta* value)
    {
        Module1.amz(value);
    }
}

[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
internal struct CSizeFlo
{
    public static unsafe void CopyValue(CSizeFlo* target, CSizeFlo* source)
    {
        Module1.alp(target, source);
    }

    public static unsafe void DestroyValue(CSizeFlo* value)
    {
        Module1.ane(value);
    }
}
