/*
 * Runs the configuration program's Main through reflection and checks how it rewrites the path
 * fields of a sequin data file. Each test saves the configuration first and restores it on
 * disposal. It registers a fresh application folder under "Path" and builds a file whose three
 * path fields hold one [MainDir] path and two foreign paths. It then runs Main with every message
 * box answered at once and checks the collected texts and the rewritten fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using M3XmlDataManager;
using Xunit;

namespace Embroidery.Tests
{
    public class CustomConfigTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so Dispose restores the configuration
        /// after every test.
        /// </summary>
        readonly SavedConfiguration saved = new SavedConfiguration();
        public void Dispose() { saved.Dispose(); }

        /// <summary>Runs M3CustomConfig's Main; returns the texts of the message boxes it showed, each answered at once.</summary>
        static List<string> Run(params string[] args)
        {
            // Main is a non-public static method, so it is reached through reflection, with the
            // argument array wrapped as its single parameter.
            MethodInfo main = Assembly.Load("M3CustomConfig").GetType("M3CustomConfig.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.OK))
            {
                main.Invoke(null, new object[] { args });
                return answers.Texts;
            }
        }

        /// <summary>
        /// The assertions on PathFixing0 show that [MainDir] is replaced by the application path
        /// stored here.
        /// </summary>
        static string MakeSequins(out string appPath)
        {
            appPath = TestFiles.NewFolder();
            new RegistryManager().SetConfiguration("Path", appPath);
            return SequinFiles.Make(0, @"[MainDir]\Resources\a.cxm", "/old/b.cxm", "/old/c.cxm");
        }

        [Fact]
        public void SilentRunRewritesMainDirAndRelinksFilesFoundInTheFolder()
        {
            string appPath;
            string path = MakeSequins(out appPath);
            string folder = TestFiles.NewFolder();
            File.WriteAllText(Path.Combine(folder, "b.cxm"), "");

            // With a folder argument and "/s", no message is shown. b.cxm, found in the folder, is
            // relinked; c.cxm, absent from the folder, keeps its old path.
            Assert.Empty(Run(folder, "/s"));
            Assert.Equal(appPath + @"\Resources\a.cxm", SequinFiles.Field(path, "PathFixing0"));
            Assert.Equal(folder + @"\b.cxm", SequinFiles.Field(path, "PathFixing1"));
            Assert.Equal("/old/c.cxm", SequinFiles.Field(path, "PathFixing2"));
        }

        [Fact]
        public void WithoutArgumentsOnlyMainDirIsRewrittenAndEachStepIsShown()
        {
            string appPath;
            string path = MakeSequins(out appPath);
            List<string> messages = Run();
            Assert.Equal("Update File: SequinData.xml", messages.First());
            Assert.Equal("Paillette DataFilePath = " + path, messages[1]);
            Assert.Equal("Convert = True", messages.Last());
            Assert.Equal(appPath + @"\Resources\a.cxm", SequinFiles.Field(path, "PathFixing0"));
            Assert.Equal("/old/b.cxm", SequinFiles.Field(path, "PathFixing1"));

            // The first run already rewrote [MainDir], so a second run no longer finds it. Once
            // the file is deleted, the load fails and Convert is reported False. Skip(2) drops the
            // two header messages.
            Assert.Equal(new[] { "[MainDir] not found", "Convert = True" }, Run().Skip(2));
            File.Delete(path);
            Assert.Equal(new[] { "Paillette Properties Data Load Error", "Convert = False" }, Run().Skip(2));
        }
    }
}
