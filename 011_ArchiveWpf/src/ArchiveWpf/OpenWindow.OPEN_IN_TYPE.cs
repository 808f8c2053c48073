namespace ArchiveWpf
{
    public partial class OpenWindow
    {
        /// <summary>What the open dialog is opened for, as the mode number it takes: a patch design is opened (OPEN).</summary>
        public static class OPEN_IN_TYPE
        {
            public const short PATCH = (short)ArchivePage.OPEN_DIALOG_MODE.OPEN;
        }
    }
}
