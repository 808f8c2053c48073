using System;
using System.Collections.Generic;
using System.IO;
using EmbroideryRequest;
using SaveAs;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// The host's part of the Save As dialog: starts in the folder remembered in the registry (else the given one,
        /// else the temporary folder), offers the database option and the older versions, opens the dialog with its
        /// EmbrRequest (thumbnail previews) and, on Save, writes the file, remembers its folder and, when saving in the
        /// archive database, records the file there (SaveFileInDatabase). Args: [folder [file name [filter]]].
        /// </summary>
        public static void SaveAs(string[] args)
        {
            SaveAsInterface SaveAsItf = new SaveAsInterface();
            string Folder = SaveAsItf.GetSaveFolderPathForMillennium();
            if (args.Length > 0 || !Directory.Exists(Folder))
                Folder = args.Length > 0 ? args[0] : Path.GetTempPath();
            string FileName = args.Length > 1 ? args[1] : "design.pmu";
            string Filter = args.Length > 2 ? args[2] : "Designs (*.pmu)|*.pmu[1]|Pictures (*.jpg)|*.jpg[0]|All files (*.*)|*.*[0]";

            EmbrRequest EmbrReq = NewEmbrRequest();

            SaveAsItf.DatabaseOptEnabled = true;
            SaveAsItf.CommonVerList = new List<string> { "Version 6.6", "Version 6.2" };
            if (!SaveAsItf.ShowSaveDialog(Path.Combine(Folder, FileName), Filter, ref EmbrReq))
            {
                Console.WriteLine("Cancelled");
                return;
            }
            File.WriteAllBytes(SaveAsItf.SaveFilePath, new byte[16]);
            Console.WriteLine("Saved:            " + SaveAsItf.SaveFilePath);
            Console.WriteLine("Older version:    " + SaveAsItf.CommonVersSave);
            Console.WriteLine("Folder remembered: " + SaveAsItf.SetSaveFolderPathForMillennium());
            if (SaveAsItf.IsSaveInDatabase)
                Console.WriteLine("In the database:  " + SaveAsItf.SaveFileInDatabase(SaveAsItf.SaveFilePath));
        }
    }
}
