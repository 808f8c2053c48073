namespace ArchiveWpf
{
    /// <summary>
    /// How the program was started (its first argument): the archive itself, the open dialog that writes the chosen
    /// files to standard output, or the search dialog. The number is also the ArchivePage.OPEN_DIALOG_MODE the open
    /// dialog gets (ARCHIVE, OPEN, ADD).
    /// </summary>
    public enum BrowserOpenMode : short
    {
        OPEN_RESOURCE_NORMAL,
        OPEN_RESOURCE_CONCEALED,
        OPEN_SEARCH_RESOURCE
    }
}
