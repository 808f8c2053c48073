/*
 * Fetches two strings from a SOAP service through SameLevel, keeps them as Par1 and Par2, and
 * offers static FTP helpers (list, delete file, remove directory, make directory, upload) and an
 * internet check. The constructor loads the culture and a resource-key suffix, which StartService
 * uses to pick localized error text. SameLevel drives StartService and allows at most one retry.
 * Each FTP helper catches WebException (UploadFile also IOException), shows it in a MessageBox and
 * returns false; other exceptions reach the caller.
 */
using System;
using System.Net;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Level.ServiceSelriRa;

namespace Level_BELLARIO
{
    public class Level
    {
        /// <summary>
        /// Returns m_Output1, which stays an empty string until a StartService call succeeds.
        /// </summary>
        public string Par1
        {
            get
            {
                return m_Output1;
            }
        }

        public string Par2
        {
            get
            {
                return m_Output2;
            }
        }
        #region ----> Variables

        /// <summary>
        /// Suffix appended to resource names such as "ErrorService" to choose the localized string.
        /// </summary>
        public string m_Ext_resources = string.Empty;
        /// <summary>
        /// Passed by ref to the service call in StartService, which fills it.
        /// </summary>
        private string m_Output1 = string.Empty;
        private string m_Output2 = string.Empty;

        #endregion

        /// <summary>
        /// The culture is loaded before the suffix is read, so StartService's messages match it.
        /// </summary>
        public Level()
        {
            Security_BELLARIO.LanguageMan.LoadCulure();
            m_Ext_resources = Security_BELLARIO.LanguageMan.GetExtension();
        }

        /// <summary>
        /// The first StartService call may offer Retry/Cancel. Only Retry leads to a second call
        /// with FirstCall false, which offers no retry, so there are at most two attempts. Returns
        /// true only when the last attempt returned OK, meaning the service call succeeded.
        /// </summary>
        public bool SameLevel()
        {
            bool Ok = true;
            DialogResult Yes_No = StartService();
            if (Yes_No == System.Windows.Forms.DialogResult.Retry)
                Yes_No = StartService(false);
            if (Yes_No != System.Windows.Forms.DialogResult.OK)
                Ok = false;
            return Ok;
        }

        /// <summary>
        /// The return value only reports whether the listing worked; Exist reports the match. Each
        /// listed name is upper-cased and compared exactly with What, so What must already be
        /// upper-case to match (for example "DATA.BIN", not "data.bin").
        /// </summary>
        public static bool ExistinRemote(string Url, string What, string _Par1, string _Par2, ref bool Exist)
        {
           
            Exist = false;
            bool ok = true;
            try
            {
                // List files in Remote Folder
                FtpWebRequest wrq = (FtpWebRequest)WebRequest.Create(Url);
                wrq.Method = WebRequestMethods.Ftp.ListDirectory;
                wrq.Credentials = new NetworkCredential(_Par1, _Par2);
                FtpWebResponse wrp = (FtpWebResponse)wrq.GetResponse();
                // Any other status skips the scan, leaving Exist false while still returning true.
                if (wrp.StatusCode == FtpStatusCode.OpeningData | wrp.StatusCode == FtpStatusCode.DataAlreadyOpen)
                {
                    StreamReader stmDir = new StreamReader(wrp.GetResponseStream());
                    string FileName;
                    FileName = stmDir.ReadLine();
                    // The scan stops at end of stream (null) and also at the first empty line.
                    while (!(string.IsNullOrEmpty(FileName)))
                    {
                        if (FileName.ToUpper() == What)
                        {
                            Exist = true;
                            break;
                        }
                        FileName = stmDir.ReadLine();
                    }
                    stmDir.Close();
                }
                wrp.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show("ExistinRemote WebException " + ex.Message);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Success means the server answered FileActionOK; any other status is shown with its
        /// description and returns false.
        /// </summary>
        public static bool DeleteFileinRemote(string Url, string _Par1, string _Par2)
        {
            bool ok = true;
            try
            {
                FtpWebRequest ftpWRQ = (FtpWebRequest)WebRequest.Create(Url);
                ftpWRQ.Method = WebRequestMethods.Ftp.DeleteFile;
                ftpWRQ.Credentials = new NetworkCredential(_Par1, _Par2);
                FtpWebResponse ftpWRP = (FtpWebResponse)ftpWRQ.GetResponse();
                if (ftpWRP.StatusCode != FtpStatusCode.FileActionOK)
                {
                    MessageBox.Show("DeleteFileinRemote FAILED " + ftpWRP.StatusDescription.ToString());
                    ok = false;
                }
                
                ftpWRP.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show("DeleteFileinRemote WebException " + ex.Message);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Removes the directory at Url and applies the same FileActionOK check and reporting as
        /// DeleteFileinRemote.
        /// </summary>
        public static bool DeleteFolderinRemote(string Url, string _Par1, string _Par2)
        {
            bool ok = true;
            try
            {
                FtpWebRequest ftpWRQ = (FtpWebRequest)WebRequest.Create(Url);
                ftpWRQ.Method = WebRequestMethods.Ftp.RemoveDirectory;
                ftpWRQ.Credentials = new NetworkCredential(_Par1, _Par2);
                FtpWebResponse ftpWRP = (FtpWebResponse)ftpWRQ.GetResponse();
                if (ftpWRP.StatusCode != FtpStatusCode.FileActionOK)
                {
                    MessageBox.Show("DeleteFolderinRemote FAILED " + ftpWRP.StatusDescription.ToString());
                    ok = false;
                }
                ftpWRP.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show("DeleteFolderinRemote WebException " + ex.Message);
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// Success requires PathnameCreated; a server that answers differently, even if the folder
        /// exists, gives false.
        /// </summary>
        public static bool CreateDirinRemote(string Url, string _Par1, string _Par2)
        {
            bool ok = true;
            try
            {
                FtpWebRequest ftpWRQ = (FtpWebRequest)WebRequest.Create(Url);
                ftpWRQ.Method = WebRequestMethods.Ftp.MakeDirectory;
                ftpWRQ.Credentials = new NetworkCredential(_Par1, _Par2);
                FtpWebResponse ftpWRP = (FtpWebResponse)ftpWRQ.GetResponse();
                if (ftpWRP.StatusCode != FtpStatusCode.PathnameCreated)
                {
                    MessageBox.Show("CreateDir FAILED " + ftpWRP.StatusDescription.ToString());
                    ok = false;
                }
                ftpWRP.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show("CreateDir WebException " + ex.Message);
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// Treats the internet as reachable when an HTTP request to a fixed public site gets any
        /// response. The proxy is disabled so the probe goes direct. A WebException, such as a
        /// timeout or DNS failure, gives false. The wait form appears only when ShowWaitForm is
        /// true, and it is hidden afterwards rather than closed.
        /// </summary>
        public static bool CheckInternet(bool ShowWaitForm = true)
        {
            bool Successful = true;
            Security_BELLARIO.FormWait Wait = null;
            if (ShowWaitForm)
            {
                Wait = new Security_BELLARIO.FormWait(8f);
                Wait.ResultMessage = "Wait, please...";
                Wait.Show();
                Wait.Refresh();
            }
            try
            {
                var request = (HttpWebRequest)WebRequest.Create("http://www.google.com");
                request.Proxy = null;
                // The response is disposed at once; getting it is the only test.
                using (request.GetResponse())
                {

                };
            }
            catch (WebException )
            {
                Successful = false;
            }
            if (ShowWaitForm)
                Wait.Hide();
            return Successful;
        }
        /// <summary>
        /// Reads the whole local file into one buffer sized from its length, then writes it to the
        /// request stream in a single call, with a 60-second timeout. The request stream must be
        /// closed before GetResponse so the transfer completes. Success requires ClosingData.
        /// </summary>
        public static bool UploadFile(string PathFile,string Url, string _Par1, string _Par2)
        {
            bool ok = true;
            try
            {
                FtpWebRequest ftpWRQ = (FtpWebRequest)WebRequest.Create(Url);
                ftpWRQ.Method = WebRequestMethods.Ftp.UploadFile;
                ftpWRQ.Timeout = 60000;
                ftpWRQ.Credentials = new NetworkCredential(_Par1, _Par2);
                FileStream fsSource = File.OpenRead(PathFile);
                byte[] buff = new byte[fsSource.Length];
                fsSource.Read(buff, 0, buff.Length);
                fsSource.Close();
                //input destination stream
                Stream InputStream = ftpWRQ.GetRequestStream();
                //write data
                InputStream.Write(buff, 0, buff.Length);
                InputStream.Close();
                FtpWebResponse ftpWRP = (FtpWebResponse)ftpWRQ.GetResponse();
                if (ftpWRP.StatusCode != FtpStatusCode.ClosingData)
                {
                    MessageBox.Show("Upload FAILED " + ftpWRP.StatusDescription.ToString());
                    ok = false;
                }
                ftpWRP.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show("UpLoad WebException " + ex.Message);
                ok = false;
            }
            catch (IOException ex)
            {
                MessageBox.Show("CreateDir IOException " + ex.Message);
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// Returns OK when the service call succeeds. On EndpointNotFoundException, a first call
        /// returns the user's Retry or Cancel choice. A later call shows the message without the
        /// retry text and returns Cancel. Any other exception is shown and also returns Cancel.
        /// </summary>
        private DialogResult StartService(bool FirstCall = true)
        {
            DialogResult Yes_No = System.Windows.Forms.DialogResult.OK;
            try
            {
                // A new client is built for every attempt, so a retry starts from a fresh
                // connection.
                Service1SoapClient xUpdate = new Service1SoapClient();
                xUpdate.SameLevel(ref m_Output1, ref m_Output2);
            }
            catch (System.ServiceModel.EndpointNotFoundException )
            {
                // Resource names are the base name plus the suffix, for example "ErrorService" +
                // m_Ext_resources. Msg adds the "Retry" text, and only the first call shows Msg.
                string Msg1 = global::Level.Properties.Resources.ResourceManager.GetString("ErrorService" + m_Ext_resources);
                string Msg = Msg1 + global::Level.Properties.Resources.ResourceManager.GetString("Retry" + m_Ext_resources);
                if (FirstCall)
                    Yes_No = MessageBox.Show(Msg, "", MessageBoxButtons.RetryCancel);
                else
                {
                    MessageBox.Show(Msg1, "", MessageBoxButtons.OK);
                    Yes_No = DialogResult.Cancel;
                }
                    
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                Yes_No = DialogResult.Cancel;
            }
            return Yes_No;
        }
    }
}
