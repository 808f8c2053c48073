/*
 * Connects a caller to the archive's device setup, modal file browser and mail export window, with
 * operations passed as 16-bit integer codes. Initialize passes both fields by reference to
 * ArchivePage.InitializeDevices so it can set them. ShowBrowser and SendMail then hand the request
 * object to their windows. ShowBrowser cuts the returned selection down to one file for most
 * operations. DisposeUnmanaged releases the control panel.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;

using SerData_Managed;
using DVDatalib;
using EmbroideryRequest;
using FocusData_Managed;
using ThreadList;
using ArchiveWpf.Properties;
namespace ArchiveWpf
{
    public class BrowserWpf
    {
        private const string RegKeyFocus = @"HKEY_LOCAL_MACHINE\Software\Bellario_UD\Focus2K";
        private const string FolderConfigFocus = @"\SelriRa\Focus2000\Config";
        
        private EmbrRequest m_EmbReq;
        /// <summary>
        /// Owned here and released only through DisposeUnmanaged.
        /// </summary>
        private IODevicesControlPanel_Managed m_ControlPanel;
        
        public EmbrRequest OldCodeRequest
        {
            get { return m_EmbReq; }
        }

        public BrowserWpf()
        {
        }

        public void Initialize(DeviceOption_Archive DeviceOption)
        {
            ArchivePage.InitializeDevices(false, ref m_ControlPanel, ref m_EmbReq, DeviceOption);
        }
        
        public void ShowBrowser(Int16 Operation, ref List<string> FilesList)
        {
            // A plain cast, so any Int16 value is accepted, including one with no named
            // BrowserOperation member.
            BrowserOperation Oper = (BrowserOperation)Operation;
            try
            {

                OpenWindow browser = new OpenWindow(1, Oper, m_EmbReq);
                browser.ShowDialog();
                // The selection reaches the caller only after the dialog closes without throwing.
                // Below, operations not in the multi-file set keep only the first entry, so three
                // files become one.
                FilesList = browser.SelectedFiles;
            }
            catch (Exception e)
            {
                // The caller's list is left as it was passed in, and the trimming step is skipped.
                System.Windows.Forms.MessageBox.Show("OpenBrowser Error " + e.Message.ToString());
                return;
            }

            // BrowserOperation.MatchView fa ritornare tutta la lista
            if (FilesList.Count > 1 && Oper != BrowserOperation.ExecuteLock && Oper != BrowserOperation.Browser &&
                Oper != BrowserOperation.OpenTape && Oper != BrowserOperation.OpenMatch && Oper != BrowserOperation.OpenDrawingScreen && Oper != BrowserOperation.ExecuteLock &&
                Oper != BrowserOperation.ExportDrw && Oper != BrowserOperation.ExportMep && Oper != BrowserOperation.MatchView)
                FilesList.RemoveRange(1, FilesList.Count - 1);

        }

        public void SendMail(string FilePath)
        {
            try
            {
                List<string> se = new List<string>();
                // FilePath must not be null, since Length is read. An empty path attaches nothing
                // and leaves subject and body as the window sets them.
                if (FilePath.Length > 0) se.Add(FilePath);
                ExportToMailWindow mw = new ExportToMailWindow(ref m_EmbReq, ref se);
                mw.txtToAddress.Text = "support@embroidery-vendor.example";
                if (FilePath.Length > 0)
                {
                    mw.txtSubject.Text = "Send File";
                    mw.txtBody.Text = "Send File " + FilePath;
                }
                mw.CanAvoidAttachments = true;
                // Runs after the fields are filled and before the window is shown.
                mw.SetHeaderGrid();
                mw.ShowDialog();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("SendMail Error " + e.Message.ToString());
            }
        }

        public void DisposeUnmanaged()
        {
            if (m_ControlPanel != null)
            {
                m_ControlPanel.Dispose();
                // Nulling the field makes a second call do nothing.
                m_ControlPanel = null;
            }
        }
    }
}
