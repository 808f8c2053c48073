/*
 * Each member is a distinct power of two, so values combine bitwise into one mask.
 */
namespace ArchiveWpf.MySql {
    public enum DataType {
        FileName = 1 << 0,
        LastWriteTime = 1 << 1,
        Size = 1 << 2,
        StitchCount = 1 << 3,
        ColorCount = 1 << 4
    }
}
