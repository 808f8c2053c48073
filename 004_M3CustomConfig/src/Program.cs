/*
 * Rewrites the file paths stored in a sequin data XML file so they point into the current
 * installation or into a given sequin folder. Main stores the registry application path, the
 * optional folder from the first argument and the silent flag from the second in static fields,
 * then calls UpdateSequinDataFile. That method finds the data file from configuration, loads its
 * records, rewrites each FixingPath and saves the file. Every status message goes through
 * PrintMessage.
 */
using System;

namespace M3CustomConfig
{
    class Program
    {
        /// <summary>
        /// Replaces the "[MainDir]" token, and is compared case-insensitively to tell whether a
        /// path already lies inside the installation.
        /// </summary>
        private static String m_ApplicationPath;
        private static String m_SequinsPath;
        private static bool m_IsSilentCmd;
        static void Main(string[] args)
        {
            // Comando:
            // M3CustomConfig forderPath [/s]
            // param 1: forderPath de sequins
            // param 2: /s -> SilentMode

            M3XmlDataManager.RegistryManager rm = new M3XmlDataManager.RegistryManager();

            m_ApplicationPath = rm.GetAppPath();
            m_SequinsPath = String.Empty;
            if (args.Length >= 1)
            {
                m_SequinsPath = args[0];
            }

            m_IsSilentCmd = false;
            // The flag is read only when there are exactly two arguments, so "C:\Seq /s" is silent
            // but "C:\Seq /s x" is not.
            if (args.Length == 2)
            {
                String param2String = args[1];
                try
                {
                    // CompareTo is case-sensitive here, so "/S" leaves silent mode off.
                    m_IsSilentCmd = (param2String.CompareTo("/s") == 0);
                }
                catch (Exception)
                {
                    m_IsSilentCmd = false;
                }
            }


            UpdateSequinDataFile();
        }

        private static void UpdateSequinDataFile()
        {
            PrintMessage("Update File: SequinData.xml");

            bool cvsOk = true;

            M3XmlDataManager.RegistryManager rm = new M3XmlDataManager.RegistryManager();
            
            M3XmlDataManager.XmlFileProperties xmlDataProp = default(M3XmlDataManager.XmlFileProperties);
            xmlDataProp.DataFilePath = rm.GetConfiguration("DataSequinPath");
            // A leading backslash marks a path relative to the config data folder, so
            // "\SequinData.xml" is appended to that folder.
            if (xmlDataProp.DataFilePath.StartsWith("\\"))
                xmlDataProp.DataFilePath = rm.GetApplicationConfigDataFolder() + xmlDataProp.DataFilePath;
            xmlDataProp.RecordXPath = "SequinData/Record";
            xmlDataProp.KeyName = "KeyField";

            PrintMessage("Paillette DataFilePath = " + xmlDataProp.DataFilePath);
            M3PailletteForms.PaillettePropertiesData pailletteProp = new M3PailletteForms.PaillettePropertiesData(xmlDataProp);

            cvsOk = pailletteProp.Load();
            if (!cvsOk)
            {
                PrintMessage("Paillette Properties Data Load Error");
            }

            // Each stage runs only if the previous one succeeded, and an empty record list counts
            // as failure, so nothing is saved.
            if (cvsOk)
            {
                cvsOk = pailletteProp.PaillettesListData.PaillettesList.Count > 0;
                if (!cvsOk)
                {
                    PrintMessage("Error: Paillette Count = 0");
                }
            }

            if (cvsOk)
            {
                bool isChanged = false;
                foreach (M3PailletteForms.Paillette onePail in pailletteProp.PaillettesListData.PaillettesList)
                {
                    // Caso Base:  [MainDir]\Resources\...
                    if (onePail.FixingPath.StartsWith("[MainDir]"))
                    {
                        // No separator is added, so "[MainDir]\Resources\a.seq" with "C:\App"
                        // gives "C:\App\Resources\a.seq".
                        onePail.FixingPath = m_ApplicationPath + onePail.FixingPath.Substring("[MainDir]".Length);
                        isChanged = true;
                    }
                    //Caso 2: FixingPath = m_SequinsPath  FileName
                    else if ( !onePail.FixingPath.ToLower().StartsWith(m_ApplicationPath.ToLower()) 
                        && (!String.IsNullOrEmpty(m_SequinsPath)))
                    {
                        // Only the file name is kept, and the path changes only if that file
                        // exists in the sequin folder.
                        String pailletteFileName = System.IO.Path.GetFileName(onePail.FixingPath);
                        String newPailletteFilePath = m_SequinsPath + "\\" + pailletteFileName;
                        if (System.IO.File.Exists(newPailletteFilePath))
                        {
                            onePail.FixingPath = newPailletteFilePath;
                            isChanged = true;
                        }
                    }
                }
                if (!isChanged)
                {
                    PrintMessage("[MainDir] not found");
                }

                // The file is saved even when no path changed.
                cvsOk = pailletteProp.Save();
                if (!cvsOk)
                {
                    PrintMessage("Paillette Properties Data Save Error");
                }
            }


            PrintMessage("Convert = " + cvsOk);
        }

        private static void PrintMessage(String msgString)
        {
            // In silent mode every message, errors included, is dropped.
            if (!m_IsSilentCmd)
            {
                System.Windows.Forms.MessageBox.Show(msgString);
            }
        }
    }
}
