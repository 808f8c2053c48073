/*
 * Picks whether data comes from folders or from a database.
 */
#pragma warning disable 1591    // Ignore "Missing XML Comment" warning

namespace UtilityCode
{
    public enum SOURCE_TYPE
    {
        FOLDERS,
        DATABASE
    }
}
#pragma warning restore 1591
