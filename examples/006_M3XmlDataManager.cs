using System;
using System.IO;
using M3XmlDataManager;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// What a settings form does with 006: open the data file's recordset, find a record by
        /// key, read its typed fields with their defaults, change one and save.
        /// Usage: M3XmlDataManager [data.xml] (a small file is written to the temp folder if none).
        /// </summary>
        public static void M3XmlDataManager(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "m3data.xml");
            if (args.Length == 0)
                File.WriteAllText(path, "<Data><Machines><Machine><Id>M1</Id><Speed>800</Speed></Machine></Machines>" +
                    "<Defaults><Speed><CtrlType>5</CtrlType><IsMandatory>1</IsMandatory><IsEnabled>1</IsEnabled>" +
                    "<IsVisible>1</IsVisible><Default>600</Default><Min>100</Min><Max>1200</Max><Incr>50</Incr></Speed></Defaults></Data>");
            XmlFileProperties props = new XmlFileProperties { DataFilePath = path, RecordXPath = "/Data/Machines/Machine", KeyName = "Id" };
            SourceData source = new SourceData(props, props, new RegistryManager().GetLanguage(Microsoft.Win32.Registry.CurrentUser));
            if (!source.LoadData() || !source.DataFile.LoadRecordByKey("M1"))
            {
                Console.WriteLine("cannot load record M1 from " + path);
                return;
            }
            IntegerData speed = new IntegerData("Speed");
            speed.LoadDefaultData(new XmlRecord(source.DataFile.Doc.SelectSingleNode("/Data/Defaults/Speed")));
            speed.LoadData(source.DataFile.Recordset.CurrentRecord);
            Console.WriteLine("language {0}, speed {1} (default {2}, {3}..{4})", source.CurrentLanguage,
                speed.CurrentValue, speed.DefaultValue, speed.MinValue, speed.MaxValue);
            speed.CurrentValue += speed.Increment;
            speed.SaveData(source.DataFile.Recordset.CurrentRecord);
            Console.WriteLine(source.SaveData() ? "saved speed {0} to {1}" : "cannot save {1}", speed.CurrentValue, path);
        }
    }
}
