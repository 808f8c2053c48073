#pragma warning disable 1591    // Ignore "Missing XML Comment" warning

namespace UtilityCode
{
    /// <summary>
    /// Chooses whether the archive is read from folders or from the database.
    /// </summary>
    public enum SOURCE_TYPE
    {
        FOLDERS,
        DATABASE,
        // The names 011's files also give the folder source.
        FOLDER = FOLDERS,
        FILE = FOLDERS,
        FILE_EXPLORER = FOLDERS,
        TREEVIEW = FOLDERS
    }
}
#pragma warning restore 1591
