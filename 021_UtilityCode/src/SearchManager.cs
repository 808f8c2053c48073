using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace UtilityCode
{
    /// <summary>
    /// manager to search for files
    /// </summary>
    public class SearchManager
    {
        // members
        private string m_DirectoryToFind;
        private string m_FileToFind;

        System.Collections.Generic.List<string> m_AllFiles;
        int m_Position = 0;
        private System.Timers.Timer aTimer;

        bool m_IsStopping = false;

        /// <summary>
        /// constructor
        /// </summary>
        public SearchManager()
        {
        }
        /// <summary>
        /// find all files matching fileName in root directory and its subdirectories.
        /// This is a long running method - a timer stops it running for more than 5 minutes
        /// </summary>
        /// <param name="dirName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int SearchAllFiles(string dirName, string fileName)
        {
            m_AllFiles = new System.Collections.Generic.List<string>();
            var dirs = new System.IO.DirectoryInfo(dirName);

            // timer code to kill search after 5 minutes
            m_IsStopping = false;
            aTimer = new System.Timers.Timer(10000);
            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += aTimer_Elapsed;
            // Replaces the 10000 ms given to the constructor; the timer fires once after 300000 ms
            // (5 * 60 * 1000).
            aTimer.Interval = 5 * 60 * 1000;
            aTimer.Enabled = true;

            SearchAllFiles(dirs, fileName);

            // Only the handler is detached; the timer stays enabled, so if it fires later it can
            // still stop a later search.
            aTimer.Elapsed -= aTimer_Elapsed;
            m_IsStopping = false;
            return m_AllFiles.Count;
        }
        /// <summary>
        /// set stopping flag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Set from a timer thread while the search runs on the caller's thread.
            m_IsStopping = true;
            aTimer.Enabled = false;
        }

        /// <summary>
        /// recursive method
        /// This uses Directory and present working directory
        /// </summary>
        /// <param name="dir_info"></param>
        /// <param name="fileName"></param>
        public void SearchAllFiles(System.IO.DirectoryInfo dir_info, string fileName)
        {
            // Checked once per folder on entry, so a folder already being listed finishes before
            // the timeout takes effect.
            if (m_IsStopping)
            {
                return;
            }
            try
            {
                // If listing subfolders throws, the catch skips the whole subtree, but this
                // folder's own files are still collected below.
                var subdirs = dir_info.GetDirectories();
                foreach (System.IO.DirectoryInfo info in subdirs)
                {
                    // Subfolders are searched before this folder's files, so deeper matches come
                    // first in m_AllFiles.
                    SearchAllFiles(info, fileName);
                }
            }
            catch
            {
            }
            try
            {
                var ff_AllFiles = dir_info.GetFiles(fileName);
                foreach (System.IO.FileInfo f_info in ff_AllFiles)
                {
                    m_AllFiles.Add(f_info.FullName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// uses this new C# system.io.directory.getfiles
        /// </summary>
        /// <param name="dirName">root directory for multi-file search</param>
        /// <param name="fileName">filename with * wildcard</param>
        /// <returns></returns>
        public int FindAllFiles(string dirName, string fileName)
        {
            m_DirectoryToFind = dirName;
            m_FileToFind = fileName;

            // Resets the cursor; SearchAllFiles leaves it unchanged, so call GetFirstFile after
            // either search.
            m_Position = 0;
            m_AllFiles = new System.Collections.Generic.List<string>();

            // Unlike SearchAllFiles, one unreadable folder makes this throw, and m_AllFiles stays
            // empty.
            var files = System.IO.Directory.GetFiles(m_DirectoryToFind, m_FileToFind, System.IO.SearchOption.AllDirectories);
            foreach (string st in files)
                m_AllFiles.Add(st);

            return m_AllFiles.Count;
        }

        /// <summary>
        /// get first file in all files - used after searching
        /// </summary>
        /// <returns>first file</returns>
        public string GetFirstFile()
        {
            m_Position = 0;
            // Throws if neither search has run yet, because m_AllFiles is still null.
            if (m_AllFiles.Count > 0)
                return m_AllFiles[m_Position];
            else
                return null;
        }

        /// <summary>
        /// get next file in all files - used after getting first file
        /// </summary>
        /// <returns>next file</returns>
        public string GetNextFile()
        {
            // Keeps counting past the end, so further calls keep returning null.
            ++m_Position;
            if (m_Position < m_AllFiles.Count)
                return m_AllFiles[m_Position];
            else
                return null;
        }
    }
}
