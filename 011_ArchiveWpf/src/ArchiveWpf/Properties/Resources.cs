namespace ArchiveWpf.Properties
{
    using System.IO;
    using System.Resources;

    /// <summary>
    /// The application's resources: Filters is the text of Data/Filters.xml (the list of file types the archive shows),
    /// read from the assembly's WPF resources where ArchivePage also reads it (pack://application:,,,/Data/Filters.xml).
    /// </summary>
    internal static class Resources
    {
        internal static string Filters
        {
            get
            {
                ResourceManager resourceManager = new ResourceManager("ArchiveWpf.g", typeof(Resources).Assembly);

                using (Stream stream = resourceManager.GetStream("data/filters.xml"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
