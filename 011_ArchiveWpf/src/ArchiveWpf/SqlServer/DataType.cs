/*
 * The members are bits 0 to 4, so a bitwise OR such as FileName | Size gives 5.
 */
namespace ArchiveWpf.SqlServer {
    public enum DataType {
        FileName = 1 << 0,
        LastWriteTime = 1 << 1,
        Size = 1 << 2,
        StitchCount = 1 << 3,
        ColorCount = 1 << 4
    }
}
