/*
 * Turns a caller-supplied list of archive files into an e-mail. Each file becomes a grid row where
 * the user picks a conversion format and may ask for a rendered print image. On send, the chosen
 * files are copied or converted into a temp folder, optionally zipped, and then either passed on
 * the command line to one of two desktop clients found in the registry or sent through SmtpClient.
 * Print images come from a modal WinForms print form: report XML is prepared first, and the form's
 * print event renders a bitmap, prints a one-page report and copies the image into the temp
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Interop;      // WindowInteropHelper

using Microsoft.Win32;             // Registry
using System.IO;                   // Directory, File classes
using System.IO.Compression;       // ZipArchive class
using EmbroideryRequest;           // EmbroideryRequest class
using BellarioMultiLanguages;         // LanguageManager class
using System.Drawing;              // SizeF class
using System.Globalization;        // InvariantCulture
using System.Text.RegularExpressions;   // Regex
using System.Net.Mail;             // MailMessage, SmtpClient, NetworkCredential classes
using System.Security.Cryptography; // ProtectedData


namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ExportToMailWindow.xaml
    /// </summary>
    public partial class ExportToMailWindow : Window
    {
        #region constants

        /// <summary>
        /// Matched case-insensitively against registry subkey names in LoadMailClients and against
        /// the selected client's Name when laying out the form and sending. This client receives a
        /// -compose command line built from the form fields.
        /// </summary>
        private readonly string THUNDERBIRD_NAME = "Mozilla Thunderbird";

        /// <summary>
        /// Second registry client recognized by name. Selecting it forces attachment compression on
        /// and locks the checkbox. The send path builds a command line for it with a
        /// percent-encoded subject and body and a single /a attachment.
        /// </summary>
        private readonly string OUTLOOK_NAME = "Microsoft Outlook";

        // Archive send email client
        private readonly string ARCHIVECLIENT_NAME = "Archive e-mail client";
        /// <summary>
        /// Subfolder of the user temp path that holds every copy, converted file, print image and
        /// zip this window produces. The constructor deletes it with all its contents and recreates
        /// it, so files from an earlier window are not picked up by a new mail.
        /// </summary>
        private readonly string ARCHIVESEND_FOLDERNAME = "ArchiveSend";
        /// <summary>
        /// Fixed name of the zip written into the send folder. btnSend_Click deletes an existing
        /// one first, so each send builds it anew.
        /// </summary>
        private readonly string ARCHIVESEND_FILENAME = "ArchiveAttach.zip";

        #endregion

        #region fields

        /// <summary>
        /// The caller's list object, kept by reference. LoadFilesToSendList reads it once and
        /// creates one grid row per path, in list order.
        /// </summary>
        private List<string> _FilePathsToExport;
        /// <summary>
        /// Used only by CreateConvertedEmbroideryFile to run ExportFileOnHD. The print-preparation
        /// methods instead pick a request object from ArchivePage.IsUsingMySql each time they run.
        /// </summary>
        private EmbrRequest _EmbrReq;
        /// <summary>
        /// Full path of the working folder. It is set in the constructor before any row or send
        /// code runs, and it is the destination for copies, conversions, print images and the zip.
        /// </summary>
        private string _ArchiveSendPath = String.Empty;

        /// <summary>
        /// Replaced by a new instance on each StartCreatePrintFile call for a non-shape file. The
        /// print handler reads TotalPages and ImageFilePath back from whichever instance is
        /// current.
        /// </summary>
        M3PrintForms.PrintForm m_PrintForm;
        /// <summary>
        /// Counterpart of m_PrintForm for files that IsShapesFile accepts. It is created anew per
        /// print-image request and read back by m_FocusPrintForm_PrintEvent.
        /// </summary>
        FocusPrintForms.PrintForm m_FocusPrintForm;
        /// <summary>
        /// Resolves localized strings from the window resources: message texts, the no-conversion
        /// label, grid headers and the operation names written by SaveReport.
        /// </summary>
        private LanguageManager _LanguageManager;
        /// <summary>
        /// When true, btnSend_Click goes on to launch the client or send by SMTP even if no
        /// attachment was produced. The constructor sets it false, so only a caller that sets the
        /// property after construction allows mail without files.
        /// </summary>
        private bool _CanAvoidAttachments;
        #endregion

        #region properties

        public bool CanAvoidAttachments
        {
            get { return _CanAvoidAttachments; }
            set { _CanAvoidAttachments = value; }
        }
        #endregion

        #region class MailClient

        /// <summary>
        /// Pairs a client name with the executable path taken from its registry open command.
        /// Instances are the ComboBox items. The built-in SMTP entry carries an empty path because
        /// it is never started as a process.
        /// </summary>
        private class MailClient
        {
            private string _Name;
            private string _FilePath;

            #region properties

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            public string FilePath
            {
                get { return _FilePath; }
                set { _FilePath = value; }
            }

            #endregion

            #region constructor

            public MailClient(string name, string filePath)
            {
                _Name = name;
                _FilePath = filePath;
            }

            #endregion
        }
        #endregion

        #region class WindowWrapper
        /// <summary>
        /// Exposes the WPF window's native handle through the WinForms IWin32Window interface. This
        /// lets the WinForms print forms opened with ShowDialog in StartCreatePrintFile take this
        /// window as their owner.
        /// </summary>
        private class WindowWrapper : System.Windows.Forms.IWin32Window
        {
            private IntPtr _hwnd;

            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }

            public IntPtr Handle
            {
                get { return _hwnd; }
            }

        }
        #endregion

        #region class ExportToMailDataGridRow

        /// <summary>
        /// View model for one grid row. It raises no change notifications, so every handler that
        /// changes a row afterwards calls dgFilesToSendList.Items.Refresh to update the display.
        /// </summary>
        private class ExportToMailDataGridRow
        {
            private string _SourceFilePath;
            private string _SourceFileName;
            private bool _IsFileInAttachment;
            /// <summary>
            /// -1 means nothing chosen. LoadFilesToSendList sets 0, which is the localized
            /// no-conversion entry placed first in every conversion list.
            /// </summary>
            private int _FileConversionTypeIndex;
            private string _FileConversionType;
            /// <summary>
            /// Assigned by LoadFilesToSendList from one of two shared list instances, so many rows
            /// reference the same list object. Changing its contents through one row changes them
            /// for all rows holding it.
            /// </summary>
            private List<string> _FileConversionTypesList;
            private bool _IsPrintImageInAttachment;
            private bool _IsEnabledPrintImageInAttachment;
            private string _PrintImageFilePath;
            private string _PrintImageFileName;

            #region properties

            public string SourceFilePath
            {
                get { return _SourceFilePath; }
                set { _SourceFilePath = value; }
            }

            public string SourceFileName
            {
                get { return _SourceFileName; }
                set { _SourceFileName = value; }
            }

            /// <summary>
            /// Set true by the constructor. When false, the send loop skips the file itself but may
            /// still attach the row's print image.
            /// </summary>
            public bool IsFileInAttachment
            {
                get { return _IsFileInAttachment; }
                set { _IsFileInAttachment = value; }
            }

            /// <summary>
            /// The setter keeps index and text in step. An index inside the list selects that
            /// entry; anything else, including any index while the list is empty, stores -1 and an
            /// empty type. With a list of three entries, setting 1 stores entry 1, and setting 5
            /// stores -1 and "".
            /// </summary>
            public int FileConversionTypeIndex
            {
                get { return _FileConversionTypeIndex; }
                set
                {
                    int convTypeIndex = value;
                    if (_FileConversionTypesList.Count > 0 && (convTypeIndex>=0 && convTypeIndex<_FileConversionTypesList.Count))
                    {
                        _FileConversionType = _FileConversionTypesList[convTypeIndex];
                    }
                    else
                    {
                        convTypeIndex = -1;
                        _FileConversionType = string.Empty;
                    }
                    _FileConversionTypeIndex = convTypeIndex;

                }
            }

            /// <summary>
            /// The setter looks the text up case-insensitively and stores the found index; on a
            /// miss it stores -1 and an empty string. On a hit the text is kept as passed, not as
            /// spelled in the list: setting "abc" when the list holds "ABC" keeps "abc" with that
            /// entry's index.
            /// </summary>
            public string FileConversionType
            {
                get { return _FileConversionType; }
                set
                {
                    string convType = value;
                    bool isFound = false;

                    if (_FileConversionTypesList.Count > 0)
                    {
                        int convTypeIndex = _FileConversionTypesList.FindIndex(item => string.Compare(item, convType, true) == 0);
                        isFound = (convTypeIndex != -1);
                        if (isFound)
                        {
                            _FileConversionTypeIndex = convTypeIndex;
                        }
                    }
                    if (!isFound)
                    {
                        _FileConversionTypeIndex = -1;
                        convType = string.Empty;
                    }
                    _FileConversionType = convType;

                }
            }
            /// <summary>
            /// Setting the list does not recompute index or text. Callers therefore assign the list
            /// first and the index afterwards, as LoadFilesToSendList does.
            /// </summary>
            public List<string> FileConversionTypesList
            {
                get { return _FileConversionTypesList; }
                set { _FileConversionTypesList = value; }
            }

            /// <summary>
            /// Ticked through the grid checkbox and then confirmed or cleared by the print
            /// handlers. The send loop attaches PrintImageFilePath only while this is true.
            /// </summary>
            public bool IsPrintImageInAttachment
            {
                get { return _IsPrintImageInAttachment; }
                set { _IsPrintImageInAttachment = value; }
            }

            /// <summary>
            /// Set from the convertible-extension test in LoadFilesToSendList. It is stored for the
            /// grid and is not read by the send code.
            /// </summary>
            public bool IsEnabledPrintImageInAttachment
            {
                get { return _IsEnabledPrintImageInAttachment; }
                set { _IsEnabledPrintImageInAttachment = value; }
            }

            /// <summary>
            /// Path of the print image copied into the send folder. The print handlers fill it and
            /// clear it on failure, and btnSend_Click attaches it only if the file still exists.
            /// </summary>
            public string PrintImageFilePath
            {
                get { return _PrintImageFilePath; }
                set { _PrintImageFilePath = value; }
            }
            /// <summary>
            /// File-name part of PrintImageFilePath, cleared together with it whenever an image
            /// attempt fails.
            /// </summary>
            public string PrintImageFileName
            {
                get { return _PrintImageFileName; }
                set { _PrintImageFileName = value; }
            }

            #endregion

            #region constructor

            /// <summary>
            /// New rows start attached, with no conversion choice (-1) and no print image. The
            /// displayed name is the last segment of the path.
            /// </summary>
            public ExportToMailDataGridRow(string sourceFilepath)
            {
                _SourceFilePath = sourceFilepath;
                _SourceFileName = Path.GetFileName(sourceFilepath);
                _IsFileInAttachment = true;
                _FileConversionTypeIndex = -1;
                _FileConversionTypesList = new List<string>();
                _IsPrintImageInAttachment = false;
                _IsEnabledPrintImageInAttachment = true;
                _PrintImageFilePath = string.Empty;
                _PrintImageFileName = string.Empty;
            }

            #endregion

        }
        #endregion

        #region constructor
        /// <summary>
        /// Order matters. InitializeComponent must run before any control is touched, and the send
        /// folder must exist before rows or sends use it. InitializeFormControls runs before the
        /// ComboBox is filled. The ref parameters are only read; the stored fields keep references
        /// to the caller's objects.
        /// </summary>
        public ExportToMailWindow(ref EmbrRequest embrReq, ref List<string> filePathsToExport)
        {
            // Designer
            InitializeComponent();

            // classes
            _LanguageManager = new LanguageManager(this.Resources);

            _EmbrReq = embrReq;
            m_PrintForm = null;
            m_FocusPrintForm = null;
            _FilePathsToExport = filePathsToExport;
            CanAvoidAttachments = false;


            // Create empty temp folder used to generate converted files
            string folderPath = Path.GetTempPath();
            _ArchiveSendPath = folderPath + "\\" + ARCHIVESEND_FOLDERNAME;

            // Removing the old folder with its contents means CreateConvertedEmbroideryFile
            // normally finds free names. A leftover file with the same name would make it add
            // numeric suffixes such as name1 and name2.
            if (Directory.Exists(_ArchiveSendPath))
            {
                Directory.Delete(_ArchiveSendPath, true);
            }
            Directory.CreateDirectory(_ArchiveSendPath);

            // Component initialization
            InitializeFormControls();

            // Fills the client list from the registry; the list always ends with the built-in SMTP
            // entry.
            LoadMailClients();
            // Loads the SMTP fields and the signature from user settings. It runs whatever client
            // is later chosen, because the signature is used by every send path.
            LoadArchiveEmailSettings();

            // Builds the rows last, after the language manager exists, because the no-conversion
            // label at the head of each conversion list comes from it.
            LoadFilesToSendList();

        }
        #endregion

        #region form methods

        /// <summary>
        /// Reapplies field visibility and the compression checkbox state for the newly selected
        /// client.
        /// </summary>
        private void cmbEmailClient_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InitializeFormControls();
        }

        /// <summary>
        /// Saves only when IsCorrectArchiveEmailSettings accepts the current fields. On rejection
        /// nothing is written and the error box is shown.
        /// </summary>
        private void btnSaveEmailSettings_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool result = this.SaveArchiveEmailSettings();
            if (!result)
            {
                MessageBox.Show(_LanguageManager.GetStringResource("ExportToMailWindow_ErrorSavingEmailSettings"), _LanguageManager.GetStringResource("ExportToMailWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Acts on the grid's current row, and only when its print-image flag is now set. Clearing
        /// the checkbox needs no work here, because btnSend_Click skips images whose flag is false.
        /// </summary>
        private void dgFilesToSendList_AttachPrintImageClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (dgFilesToSendList.CurrentItem==null)
            {
                return;
            }
            ExportToMailDataGridRow dgRow = (ExportToMailDataGridRow)dgFilesToSendList.CurrentItem;
            if (dgRow.IsPrintImageInAttachment)
            {
                string embroideryFilePath = dgRow.SourceFilePath;
                if (File.Exists(embroideryFilePath))
                {
                    // Opens a modal print form. The image itself is produced later by the form's
                    // print event, which updates this same current row.
                    this.StartCreatePrintFile(embroideryFilePath);
                }
                else
                {
                    // A source file that no longer exists cannot be rendered, so the flag is
                    // cleared and the grid refreshed to show the unchecked box.
                    dgRow.IsPrintImageInAttachment = false;
                    dgFilesToSendList.Items.Refresh();
                }
            }
        }
        /// <summary>
        /// Runs in stages: validate the form, collect attachments into the send folder, optionally
        /// zip them, then dispatch by client name. Each stage runs only while isCorrect stays true,
        /// and any failure ends in an error box. Only the SMTP path reports success, because the
        /// desktop clients open their own compose window.
        /// </summary>
        private void btnSend_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Input filters
            bool isCorrect;
            // A client must be selected. For the built-in SMTP entry the settings fields are also
            // checked here, which is what later lets int.Parse read the port text without failing.
            isCorrect = (cmbEmailClient.SelectedItem != null);
            if (isCorrect)
            {
                // The cast matches because the ComboBox holds only MailClient items added by
                // LoadMailClients.
                MailClient emailClient = (MailClient)cmbEmailClient.SelectedItem;
                isCorrect = (emailClient != null);
                if (isCorrect)
                {
                    if (string.Compare(emailClient.Name, ARCHIVECLIENT_NAME, true) == 0)
                    {
                        isCorrect = this.IsCorrectArchiveEmailSettings();
                    }
                }
             }
            if (isCorrect)
            {
                // The recipient field must pass IsCorrectEmailAddress; empty text fails there.
                isCorrect = IsCorrectEmailAddress(txtToAddress.Text);
            }
            if (isCorrect)
            {
                // Subject and body must both be non-empty; the signature is optional.
                isCorrect = !(string.IsNullOrEmpty(txtSubject.Text));
                if (isCorrect)
                {
                    isCorrect = !(string.IsNullOrEmpty(txtBody.Text));
                }
            }

            // One generic message covers every validation failure above. The stages below are
            // skipped because isCorrect stays false.
            if (!isCorrect)
            {
                MessageBox.Show(_LanguageManager.GetStringResource("ExportToMailWindow_WrongEmailSettings"), _LanguageManager.GetStringResource("ExportToMailWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (isCorrect)
            {
                // Local copies. The OUTLOOK_NAME branch encodes these strings in place, which
                // leaves the text boxes unchanged.
                string subject = txtSubject.Text;
                string body = txtBody.Text;

                string signature = txtSignature.Text;
                string workBody = body;
                if (!string.IsNullOrEmpty(signature))
                {
                    // Four line breaks separate body and signature. Body "Hi" with signature "Bob"
                    // gives "Hi\r\n\r\n\r\n\r\nBob", three empty lines between them. With an empty
                    // signature the body is sent unchanged.
                    workBody = string.Format("{0}{1}{1}{1}{1}{2}", body, "\r\n", signature);
                }

                // Collects what actually gets sent: copies or conversions written into the send
                // folder, plus print images already copied there.
                List<string> listAttachments = new List<string>();
                // Convert embroidery files
                string compressedFilePath = string.Empty;
                // The format list is reloaded for each send, and its load result is not checked
                // here. The active formats are what CreateConvertedEmbroideryFile searches by
                // internal name.
                EmbroideryTypesList embrTypesList = new EmbroideryTypesList();
                embrTypesList.LoadFileFormats();
                List<EmbroideryType> activeEmbrTypes = embrTypesList.GetActiveFileFormats();
                // ItemsSource holds the list built by LoadFilesToSendList. When format loading
                // failed there, the list is empty and nothing gets attached.
                List<ExportToMailDataGridRow> fileList = (List<ExportToMailDataGridRow>)dgFilesToSendList.ItemsSource;
                foreach (ExportToMailDataGridRow dataRow in fileList)
                {
                    if (dataRow.IsFileInAttachment)
                    {
                        string sourceFilePath = dataRow.SourceFilePath;
                        string fileConversionType = string.Empty;
                        // Index 0 is the no-conversion entry, so it maps to an empty type and a
                        // plain copy. Index -1 also ends in an empty type, because the row's
                        // setters clear the text whenever the index is -1.
                        if (dataRow.FileConversionTypeIndex != 0)
                        {
                            fileConversionType = dataRow.FileConversionType;
                        }
                        string destFilePath = string.Empty;
                        // A copy or conversion that fails leaves the file out without a message;
                        // the attachment-count check below is the only feedback.
                        bool result = CreateConvertedEmbroideryFile(sourceFilePath, _ArchiveSendPath, activeEmbrTypes, fileConversionType, out destFilePath);
                        if (result)
                        {
                            listAttachments.Add(destFilePath);
                        }
                    }
                    // The print image is handled independently of the file flag, so an image can
                    // be sent without its source file. It is added only if the copied image still
                    // exists.
                    if (dataRow.IsPrintImageInAttachment)
                    {
                        string imagePath = dataRow.PrintImageFilePath;
                        bool isValidPath = File.Exists(imagePath);
                        if (isValidPath)
                        {
                            listAttachments.Add(imagePath);
                        }
                    }
                }
                // With nothing collected the send stops, unless the caller allowed mail without
                // attachments.
                isCorrect = (listAttachments.Count > 0 || CanAvoidAttachments);
                if (!isCorrect)
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("ExportToMailWindow_NoAttachments"), _LanguageManager.GetStringResource("ExportToMailWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // Attachment compression creation
                if (isCorrect && listAttachments.Count > 0)
                {
                    // The checkbox decides whether to zip. InitializeFormControls forces it on and
                    // disabled for the OUTLOOK_NAME client, so that client gets one zip path
                    // whenever there are attachments.
                    if ((bool)chkIsAttachmentsCompressed.IsChecked)
                    {
                        try
                        {
                            // ZipFile.Open in Create mode refuses an existing file, so a zip left
                            // by an earlier send is deleted first.
                            compressedFilePath = _ArchiveSendPath + "\\" + ARCHIVESEND_FILENAME;
                            if (File.Exists(compressedFilePath))
                            {
                                File.Delete(compressedFilePath);
                            }
                            ZipArchive newFile = ZipFile.Open(compressedFilePath, ZipArchiveMode.Create);
                            foreach (string filePath in listAttachments)
                            {
                                // Each entry is stored under its bare file name with no folder
                                // part, so the archive is flat. An exception here is caught below
                                // and stops the send.
                                newFile.CreateEntryFromFile(filePath, System.IO.Path.GetFileName(filePath), CompressionLevel.Optimal);
                            }
                            // Disposing writes the archive's central directory; the zip file is
                            // not complete until this call returns.
                            newFile.Dispose();
                        }
                        catch (Exception)
                        {
                            isCorrect = false;
                            MessageBox.Show(_LanguageManager.GetStringResource("ExportToMailWindow_NoAttachmentsZipError"), _LanguageManager.GetStringResource("ExportToMailWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }

                // Start email client
                if (isCorrect)
                {
                    // Dispatch compares the client name case-insensitively with the two registry
                    // clients. Anything else can only be the built-in entry that LoadMailClients
                    // adds last, and it goes to SMTP.
                    MailClient emailClient = (MailClient)cmbEmailClient.SelectedItem;
                    if (string.Compare(emailClient.Name, THUNDERBIRD_NAME, true) == 0)
                    {
                        // Without a zip, the attachment paths are joined with commas into the same
                        // variable, so the command line always carries one attachment value. For
                        // example, a.pes and b.bmp give "a.pes,b.bmp", and an empty list leaves
                        // the value empty.
                        if (string.IsNullOrEmpty(compressedFilePath))
                        {
                            foreach (string attachFilePath in listAttachments)
                            {
                                if (string.IsNullOrEmpty(compressedFilePath))
                                {
                                    compressedFilePath = attachFilePath;
                                }
                                else
                                {
                                    compressedFilePath = compressedFilePath + "," + attachFilePath;
                                }
                            }
                        }
                        // Subject and body sit inside the double-quoted -compose argument, so
                        // their own double quotes are escaped with a backslash: say "hi" becomes
                        // say \"hi\".
                        string thSubject = subject.Replace("\"", "\\\"");
                        string thBody = workBody.Replace("\"", "\\\"");
                        string thOptions = "-compose " + "\"to='" + txtToAddress.Text +
                                                    "',subject='" + thSubject +
                                                    "',body='" + thBody +
                                                    "',attachment='" + compressedFilePath +
                                                    "'\"";
                        try
                        {
                            // Starts the executable read from the registry. A launch failure sets
                            // isCorrect false and leads to the generic send error below; success
                            // shows nothing.
                            System.Diagnostics.Process.Start(emailClient.FilePath, thOptions);
                        }
                        catch (Exception)
                        {
                            isCorrect = false;
                        }
                    }
                    else if (string.Compare(emailClient.Name, OUTLOOK_NAME, true) == 0)
                    {
                        // Both strings are percent-encoded in place for the /m argument, which
                        // carries recipient, subject and body joined by & separators.
                        FormatStringForOutlook(ref subject);
                        FormatStringForOutlook(ref workBody);
                        // Argument shape: /c ipm.note /m to&subject=S&body=B /a "zip path". The
                        // recipient is passed without encoding. When no attachment exists, the
                        // path is empty and /a gets an empty quoted string.
                        string olOptions = "/c ipm.note /m " + txtToAddress.Text +
                                            "&subject=" + subject +
                                            "&body=" + workBody +
                                            " /a " + "\"" + compressedFilePath + "\"";
                        try
                        {
                            System.Diagnostics.Process.Start(emailClient.FilePath, olOptions);
                        }
                        catch (Exception)
                        {
                            isCorrect = false;
                        }
                    }
                    else
                    {
                        // Archive variables for mailclient
                        string credentialUser = txtCredentialUser.Text;
                        // Values are read straight from the controls, so unsaved edits are used
                        // for this send without being stored.
                        string credentialPassword = pbCredentialPassword.Password;
                        string smtpHost = txtSmptHost.Text;
                        // The port text already passed int.TryParse in
                        // IsCorrectArchiveEmailSettings during validation, so this parse does not
                        // throw for it.
                        int smtpPort = int.Parse(txtSmptPort.Text);
                        bool isEnabledSsl = (bool)chkIsEnabledSsl.IsChecked;

                        // The zip, when one was made, replaces the individual files as the only
                        // attachment.
                        if (string.IsNullOrEmpty(compressedFilePath))
                        {
                            isCorrect = this.SendEmailWithArchiveClient(txtFromAddress.Text, txtToAddress.Text, subject, workBody, listAttachments,
                                                                            credentialUser, credentialPassword, smtpHost, smtpPort, isEnabledSsl);
                        }
                        else
                        {
                            isCorrect = this.SendEmailWithArchiveClient(txtFromAddress.Text, txtToAddress.Text, subject, workBody, new List<string>(new string[] { compressedFilePath }),
                                                                            credentialUser, credentialPassword, smtpHost, smtpPort, isEnabledSsl);
                        }

                        // Only the SMTP path confirms success, since the other paths end once the
                        // external client has merely been started.
                        if (isCorrect)
                        {
                            MessageBox.Show(_LanguageManager.GetStringResource("ExportToMailWindow_SuccessSendingEmail"), _LanguageManager.GetStringResource("ExportToMailWindow_Info"), MessageBoxButton.OK, MessageBoxImage.Information);
                        }

                    }
                    // Shared failure message for a launch error or an SMTP exception; the cause
                    // itself is not shown.
                    if (!isCorrect)
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("ExportToMailWindow_ErrorSendingMail"), _LanguageManager.GetStringResource("ExportToMailWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

            }
        }
        /// <summary>
        /// Raised by the non-shape print form. Rewrites the color, sequence and operation tables of
        /// the report XML for the current row's file through SaveReport.
        /// </summary>
        private void m_PrintForm_UpdateReportEvent(object thisObj)
        {
            if (dgFilesToSendList.CurrentItem == null)
            {
                return;
            }
            ExportToMailDataGridRow dgRow = (ExportToMailDataGridRow)dgFilesToSendList.CurrentItem;
            string embroideryFilePath = dgRow.SourceFilePath;
            SaveReport(embroideryFilePath);
        }
        /// <summary>
        /// Preview only shows a plain message box; no report data is prepared for it.
        /// </summary>
        private void m_PrintForm_PreviewEvent(object thisObj)
        {
            MessageBox.Show("Preview");
        }
        /// <summary>
        /// Same plain message as the non-shape preview handler.
        /// </summary>
        private void m_FocusPrintForm_PreviewEvent(object thisObj)
        {
            MessageBox.Show("Preview");
        }
        /// <summary>
        /// Produces the print image for the current row. CreateBmpFile renders the bitmap and fills
        /// the report XML, and the form prints the report. The result is accepted only as a single
        /// page whose ImageFilePath exists. Any exception, including those CreateBmpFile throws for
        /// failed report steps, clears the row's image and unchecks it.
        /// </summary>
        private void m_PrintForm_PrintEvent(object thisObj)
        {
            if (dgFilesToSendList.CurrentItem == null)
            {
                return;
            }
            string printImageFilePath = string.Empty;
            string printImageFileName = string.Empty;
            ExportToMailDataGridRow dgRow = (ExportToMailDataGridRow)dgFilesToSendList.CurrentItem;
            string embroideryFilePath = dgRow.SourceFilePath;
            bool isValidPath = File.Exists(embroideryFilePath);
            if (isValidPath)
            {
                try
                {
                    string tempImageFilePath = string.Empty;
                    isValidPath = this.CreateBmpFile(embroideryFilePath);
                    if (isValidPath)
                    {
                        m_PrintForm.DoPrintReport();
                        // Only a one-page result is accepted; any other page count leaves this row
                        // without an image.
                        isValidPath = (m_PrintForm.TotalPages == 1);
                    }
                    if (isValidPath)
                    {
                        tempImageFilePath = m_PrintForm.ImageFilePath;
                        isValidPath = (!string.IsNullOrEmpty(tempImageFilePath) && File.Exists(tempImageFilePath));
                    }
                    if (isValidPath)
                    {
                        printImageFileName = Path.GetFileName(tempImageFilePath);
                        printImageFilePath = _ArchiveSendPath+"\\" + printImageFileName;
                        // Copying places the image under the send folder, overwriting a file of
                        // the same name, so it is cleared with the folder when the window opens
                        // again. The form's own file is left in place.
                        File.Copy(tempImageFilePath, printImageFilePath, true);
                    }
                }
                catch (Exception)
                {
                    isValidPath = false;
                }
            }
            // The row is updated on every path, so a failed attempt also clears the image
            // reference left by an earlier successful attempt for this row.
            dgRow.PrintImageFileName = isValidPath ? printImageFileName : string.Empty;
            dgRow.PrintImageFilePath = isValidPath ? printImageFilePath : string.Empty;
            dgRow.IsPrintImageInAttachment = isValidPath;
            dgFilesToSendList.Items.Refresh();
        }

        /// <summary>
        /// Shape-file counterpart of m_PrintForm_PrintEvent, with the same single-page and copy
        /// steps. The bitmap and report data come from CreateBmpFile_ShapesFile and the shape print
        /// form instead.
        /// </summary>
        private void m_FocusPrintForm_PrintEvent(object thisObj)
        {
            if (dgFilesToSendList.CurrentItem == null)
            {
                return;
            }
            string printImageFilePath = string.Empty;
            string printImageFileName = string.Empty;
            ExportToMailDataGridRow dgRow = (ExportToMailDataGridRow)dgFilesToSendList.CurrentItem;
            string embroideryFilePath = dgRow.SourceFilePath;
            bool isValidPath = File.Exists(embroideryFilePath);
            if (isValidPath)
            {
                try
                {
                    string tempImageFilePath = string.Empty;
                    isValidPath = this.CreateBmpFile_ShapesFile(embroideryFilePath);
                    if (isValidPath)
                    {
                        m_FocusPrintForm.DoPrintReport();
                        isValidPath = (m_FocusPrintForm.TotalPages == 1);
                    }
                    if (isValidPath)
                    {
                        tempImageFilePath = m_FocusPrintForm.ImageFilePath;
                        isValidPath = (!string.IsNullOrEmpty(tempImageFilePath) && File.Exists(tempImageFilePath));
                    }
                    if (isValidPath)
                    {
                        printImageFileName = Path.GetFileName(tempImageFilePath);
                        printImageFilePath = _ArchiveSendPath + "\\" + printImageFileName;
                        File.Copy(tempImageFilePath, printImageFilePath, true);
                    }
                }
                catch (Exception)
                {
                    isValidPath = false;
                }
            }
            dgRow.PrintImageFileName = isValidPath ? printImageFileName : string.Empty;
            dgRow.PrintImageFilePath = isValidPath ? printImageFilePath : string.Empty;
            dgRow.IsPrintImageInAttachment = isValidPath;
            dgFilesToSendList.Items.Refresh();
        }

        #endregion

        #region private methods

        /// <summary>
        /// With no selection, the SMTP settings rows are hidden. With a selection, they show
        /// exactly when the client matches neither registry name, which is the built-in entry.
        /// </summary>
        private void InitializeFormControls()
        {
            bool showSettings = false;
            if (cmbEmailClient.SelectedItem == null)
            {
                defEmailSettingsTitle.Visible = false;
                defFromAddress.Visible = false;
                defCredentialUser.Visible = false;
                defCredentialPassword.Visible = false;
                defSmtpHost.Visible = false;
                defSmtpPort.Visible = false;
                defSmtpEnableSsl.Visible = false;
            }
            else
            {
                MailClient emailClient = (MailClient)cmbEmailClient.SelectedItem;
                bool isThunderbird = (string.Compare(emailClient.Name, THUNDERBIRD_NAME, true) == 0);
                bool isOutlook = (string.Compare(emailClient.Name, OUTLOOK_NAME, true) == 0);

                showSettings = isThunderbird || isOutlook;

                // For OUTLOOK_NAME the box is checked and disabled. Every other choice unchecks
                // and enables it, so switching client discards any manual compression choice.
                chkIsAttachmentsCompressed.IsChecked = (isOutlook);
                chkIsAttachmentsCompressed.IsEnabled = !(isOutlook);

                defEmailSettingsTitle.Visible = !showSettings;
                defFromAddress.Visible = !showSettings;
                defCredentialUser.Visible = !showSettings;
                defCredentialPassword.Visible = !showSettings;
                defSmtpHost.Visible = !showSettings;
                defSmtpPort.Visible = !showSettings;
                defSmtpEnableSsl.Visible = !showSettings;

            }

        }

        /// <summary>
        /// Fills the ComboBox from HKLM SOFTWARE\Clients\Mail. Only subkeys whose names match the
        /// two client constants are kept, each with the executable taken from its
        /// shell\open\command default value. A command with no quoted path drops that client, and
        /// the built-in SMTP entry is appended last in every case.
        /// </summary>
        private void LoadMailClients()
        {
            cmbEmailClient.Items.Clear();

            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail");

            string[] subKeyNames = key.GetSubKeyNames();

            string keyName;
            bool result;
            string logoPath;
            RegistryKey subKey;
            string localMailPath;
            int startIndex;
            int endIndex;

            foreach (string subKeyName in subKeyNames)
            {
                // Tries the first name, then the second. keyName keeps the constant's spelling for
                // building the command subkey path, while the item stores the subkey name as the
                // registry spells it.
                keyName = THUNDERBIRD_NAME;
                result = (string.Compare(subKeyName, keyName, true) == 0);
                if (!result)
                {
                    keyName = OUTLOOK_NAME;
                    result = (string.Compare(subKeyName, keyName, true) == 0);
                }

                if (result)
                {
                    logoPath = keyName + "\\shell\\open\\command";
                    subKey = key.OpenSubKey(logoPath);
                    // GetValue(null) reads the key's default value, the command line registered
                    // for opening the client.
                    localMailPath = subKey.GetValue(null).ToString();

                    // The executable is the text between the first two double quotes: a command
                    // "C:\Apps\mail.exe" -x "%1" gives C:\Apps\mail.exe. With no opening or
                    // closing quote, result turns false and the client is not added.
                    startIndex = localMailPath.IndexOf("\"");
                    result = (startIndex != -1);
                    if (result)
                    {
                        endIndex = localMailPath.IndexOf("\"", startIndex + 1);
                        result = (endIndex != -1);
                        if (result)
                        {
                            localMailPath = localMailPath.Substring(startIndex + 1, endIndex - startIndex - 1);
                        }
                    }
                    if (result)
                    {
                        cmbEmailClient.Items.Add(new MailClient(subKeyName, localMailPath));
                    }
                }
            }
            // Added after the registry loop whether or not the key had matching clients. Its empty
            // path marks it as sent by SMTP rather than launched.
            cmbEmailClient.Items.Add(new MailClient(ARCHIVECLIENT_NAME, string.Empty));
        }

        private void LoadArchiveEmailSettings()
        {
            // The signature is stored alongside the SMTP settings but is appended to the body
            // whichever client sends the mail.
            txtSignature.Text = Properties.Settings.Default.EmailSignature;
            txtFromAddress.Text = Properties.Settings.Default.EmailFromAddress;
            txtCredentialUser.Text = Properties.Settings.Default.EmailCredentialUser;
            // The SMTP password is kept in the user settings encrypted for the current Windows user
            // (DPAPI), alongside the other mail fields. One that can't be decrypted is left empty.
            try
            {
                pbCredentialPassword.Password = Encoding.UTF8.GetString(ProtectedData.Unprotect(
                    Convert.FromBase64String(Properties.Settings.Default.EmailCredentialPassword), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                pbCredentialPassword.Password = string.Empty;
            }
            txtSmptHost.Text = Properties.Settings.Default.EmailSmtpHost;
            // The port is stored as a number and shown as text; SaveArchiveEmailSettings parses it
            // back.
            txtSmptPort.Text = Properties.Settings.Default.EmailSmtpPort.ToString();
            chkIsEnabledSsl.IsChecked = Properties.Settings.Default.EmailSmtpIsEnabledSsl;
        }
        /// <summary>
        /// Validates before writing, so invalid fields leave the stored settings untouched. The
        /// password is encrypted with ProtectedData for the current Windows user and stored as
        /// Base64, the exact reverse of LoadArchiveEmailSettings. Save persists all fields at once.
        /// </summary>
        private bool SaveArchiveEmailSettings()
        {
            bool result = IsCorrectArchiveEmailSettings();
            if (result)
            {
                Properties.Settings.Default.EmailSignature = txtSignature.Text;
                Properties.Settings.Default.EmailFromAddress = txtFromAddress.Text;
                Properties.Settings.Default.EmailCredentialUser = txtCredentialUser.Text;
                Properties.Settings.Default.EmailCredentialPassword = Convert.ToBase64String(ProtectedData.Protect(
                    Encoding.UTF8.GetBytes(pbCredentialPassword.Password), null, DataProtectionScope.CurrentUser));
                Properties.Settings.Default.EmailSmtpHost = txtSmptHost.Text;
                // Cannot fail for text that the int.TryParse in the validation above accepted.
                Properties.Settings.Default.EmailSmtpPort = int.Parse(txtSmptPort.Text);
                Properties.Settings.Default.EmailSmtpIsEnabledSsl = (bool)chkIsEnabledSsl.IsChecked;
                Properties.Settings.Default.Save();
            }
            return result;

        }
        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure: sender address
        /// pattern, user name, password, host, then port. The port only has to parse as an int, so
        /// any value int.TryParse accepts, such as "0" or "-1", passes.
        /// </summary>
        private bool IsCorrectArchiveEmailSettings()
        {
            bool isCorrect = IsCorrectEmailAddress(txtFromAddress.Text);

            if (isCorrect)
            {
                isCorrect = !(string.IsNullOrEmpty(txtCredentialUser.Text));
            }
            if (isCorrect)
            {
                isCorrect = !(string.IsNullOrEmpty(pbCredentialPassword.Password));
            }
            if (isCorrect)
            {
                isCorrect = !(string.IsNullOrEmpty(txtSmptHost.Text));
            }
            if (isCorrect)
            {
                int portNumber = 0;
                isCorrect = int.TryParse(txtSmptPort.Text, out portNumber);
            }
            return isCorrect;
        }

        /// <summary>
        /// The empty check is superseded by the regex result. An empty string cannot match the
        /// pattern, and null makes Regex.IsMatch throw ArgumentNullException, which the catch turns
        /// into false. Matching ignores case, so upper-case letters are accepted in both parts of
        /// the address.
        /// </summary>
        private bool IsCorrectEmailAddress(string emailToCheck)
        {
            bool isCorrect = !string.IsNullOrEmpty(emailToCheck);
            try
            {
                isCorrect = Regex.IsMatch(emailToCheck, @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
            }
            catch (Exception)
            {
                isCorrect = false;
            }
            return isCorrect;
        }

        /// <summary>
        /// Builds the grid rows from _FilePathsToExport. If the format list fails to load, the grid
        /// receives an empty list and no file can be sent. Otherwise two conversion lists are
        /// shared by all rows: convertible files get the no-conversion label followed by every
        /// active format's internal name, and other files get only the label.
        /// </summary>
        private void LoadFilesToSendList()
        {
            dgFilesToSendList.ItemsSource = null;
            List<ExportToMailDataGridRow> filesToSendList = new List<ExportToMailDataGridRow>();

            EmbroideryTypesList embrTypesList = new EmbroideryTypesList();
            if (embrTypesList.LoadFileFormats())
            {
                List<EmbroideryType> activeEmbrTypes = embrTypesList.GetActiveFileFormats();

                List<string> listTypesFromExtension = new List<string>();
                listTypesFromExtension.Add(_LanguageManager.GetStringResource("ExportToMailWindow_NoConvertion"));

                List<string> listTypesFromManufacturer = new List<string>();
                listTypesFromManufacturer.Add(_LanguageManager.GetStringResource("ExportToMailWindow_NoConvertion"));
                foreach (EmbroideryType embrItem in activeEmbrTypes)
                {
                    listTypesFromManufacturer.Add(embrItem.NomeInterno);
                }

                ExportToMailDataGridRow dataRow;
                foreach (string fileName in _FilePathsToExport)
                {
                    dataRow = new ExportToMailDataGridRow(fileName);
                    string fileExtension = Path.GetExtension(fileName);
                    // Extension without its dot, compared case-insensitively below: "rose.PES"
                    // gives "PES".
                    fileExtension = fileExtension.Replace(".", "");

                    // Four fixed extensions count as convertible. Any other extension counts if
                    // some entry of the full format list, active or not, has it as Estensione.
                    bool canConvert = (string.Compare(fileExtension, "cxm",true) == 0 ||
                                        string.Compare(fileExtension, "pmu", true) == 0 ||
                                        string.Compare(fileExtension, "pum", true) == 0 ||
                                        string.Compare(fileExtension, "fcs", true) == 0);
                    if (!canConvert)
                    {
                        canConvert = ( embrTypesList.EmbrTypesList.Where(item => string.Compare(item.Estensione, fileExtension, true) == 0).Count() > 0);
                    }
                    if (canConvert)
                    {
                        // The same list instance goes to every convertible row, so rows never hold
                        // separate copies.
                        dataRow.FileConversionTypesList = listTypesFromManufacturer;
                    }
                    else
                    {
                        dataRow.FileConversionTypesList = listTypesFromExtension;
                    }
                    // Set after the list, so the setter can resolve entry 0 and give the row the
                    // no-conversion label. btnSend_Click reads index 0 as a plain copy.
                    dataRow.FileConversionTypeIndex = 0;
                    // Print images are offered only for convertible files; this is stored as the
                    // row's IsEnabledPrintImageInAttachment flag.
                    dataRow.IsEnabledPrintImageInAttachment = canConvert;

                    filesToSendList.Add(dataRow);
                }
            }
            dgFilesToSendList.ItemsSource = filesToSendList;
        }

        /// <summary>
        /// Replaces eight punctuation characters and Environment.NewLine with percent codes, spaces
        /// first. "Hi, all." becomes "Hi,%20all.", then "Hi%2C%20all.", then "Hi%2C%20all%2E". The
        /// codes contain only '%', digits and letters, so no later replacement alters an earlier
        /// one. Other characters, including '%' and '&amp;', pass through unchanged.
        /// </summary>
        private void FormatStringForOutlook(ref string stringToConvert)
        {
            stringToConvert = stringToConvert.Replace(" ", "%20");
            stringToConvert = stringToConvert.Replace(",", "%2C");
            stringToConvert = stringToConvert.Replace("?", "%3F");
            stringToConvert = stringToConvert.Replace(".", "%2E");
            stringToConvert = stringToConvert.Replace("!", "%21");
            stringToConvert = stringToConvert.Replace(":", "%3A");
            stringToConvert = stringToConvert.Replace(";", "%3B");
            stringToConvert = stringToConvert.Replace("\"", "%22");

            stringToConvert = stringToConvert.Replace(System.Environment.NewLine, "%0D%0A");
        }

        /// <summary>
        /// Builds a plain-text message with a UTF-8 subject for one recipient and adds the sender
        /// as Bcc so a copy reaches them. Each path is attached as given, and the message goes out
        /// through SmtpClient with the supplied credentials and SSL flag. Any exception, from
        /// address parsing, a missing attachment file or the SMTP exchange, is swallowed and
        /// reported as false.
        /// </summary>
        private bool SendEmailWithArchiveClient(string fromAddress, string toAddress, string subject, string body, List<string> attachmentFilePaths,
                                                    string credentialUser, string credentialPassword, string smtpHost, int smtpPort, bool isEnabledSsl)
        {
            bool isCorrect = true;
            try
            {
                MailMessage mail = new MailMessage();
                mail.IsBodyHtml = false;
                mail.Body = body;
                mail.To.Add(new MailAddress(toAddress));
                mail.From = new MailAddress(fromAddress);
                mail.Bcc.Add(mail.From);
                mail.Subject = subject;
                mail.SubjectEncoding = Encoding.UTF8;
                mail.Priority = MailPriority.Normal;
                foreach (string filePath in attachmentFilePaths)
                {
                    Attachment archiveAttachment = new Attachment(filePath);
                    mail.Attachments.Add(archiveAttachment);
                }

                SmtpClient smtpMailServer = new SmtpClient(smtpHost, smtpPort);
                smtpMailServer.Credentials = new System.Net.NetworkCredential(credentialUser, credentialPassword);
                smtpMailServer.EnableSsl = isEnabledSsl;
                smtpMailServer.Send(mail);
            }
            catch (Exception)
            {
                isCorrect = false;
            }
            return isCorrect;
        }

        /// <summary>
        /// Copies the source into the send folder under a free name, then optionally converts that
        /// copy. An empty conversion type returns the copy itself. Otherwise the type is looked up
        /// among the active formats and _EmbrReq.ExportFileOnHD writes the converted file beside
        /// the copy. On any failure destFilePath is empty and false is returned. The copy stays in
        /// the folder even when a converted file is returned.
        /// </summary>
        private bool CreateConvertedEmbroideryFile(string sourceFilePath, string destFolderPath, List<EmbroideryType> activeEmbrTypes, string fileConversionType, out string destFilePath)
        {
            bool result;
            destFilePath = string.Empty;
            result = true;
            string fileName = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
            string fileExt = System.IO.Path.GetExtension(sourceFilePath).ToLower();
            string newFileName = fileName;
            string embrFilePath = destFolderPath + "\\" + newFileName + fileExt;
            int count = 0;
            // Appends an increasing number until the name is free. With Rose.pes and Rose1.pes
            // already present, source Rose.PES is copied as Rose2.pes, because the extension is
            // lower-cased and the base name keeps its case.
            while (File.Exists(embrFilePath))
            {
                count++;
                newFileName = fileName + count.ToString();
                embrFilePath = destFolderPath + "\\" + newFileName + fileExt;
            }

            try
            {
                // Copies without overwrite, which the loop above keeps from colliding. A copy
                // failure skips conversion and ends with false.
                File.Copy(sourceFilePath, embrFilePath);
            }
            catch (Exception)
            {
                result = false;
            }
            if (result)
            {
                if (string.IsNullOrEmpty(fileConversionType))
                {
                    destFilePath = embrFilePath;
                }
                else
                {
                    // Case-insensitive lookup of the chosen type among the active formats only; a
                    // name that is not found makes the whole call fail.
                    IEnumerable<EmbroideryType> fileConversion = activeEmbrTypes.Where(item => string.Compare(item.NomeInterno, fileConversionType, true) == 0);
                    result = (fileConversion.Count() > 0);
                    if (result)
                    {
                        string embrType = fileConversion.First().NomeInterno;
                        string ext = "." + fileConversion.First().Estensione.ToLower();
                        // An extension template containing two question marks gets "01" in their
                        // place: Estensione "ab??" becomes ".ab01". Others are used lower-cased as
                        // they are.
                        if (ext.EndsWith("??"))
                        {
                            ext = ext.Replace("??", "01");
                        }
                        destFilePath = destFolderPath + "\\" + newFileName + ext;
                        // The conversion reads the suffixed copy, not the original source, and
                        // writes under the same suffixed base name with the new extension.
                        result = _EmbrReq.ExportFileOnHD(embrFilePath, destFilePath, embrType);
                    }
                }
            }
            if (!result)
            {
                destFilePath = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Opens the print form matching the file kind as a modal dialog owned by this window. For
        /// non-shape files, BeforePrint prepares the report data, but its result is not used here.
        /// Shape files open their form only if BeforePrint_ShapesFile succeeds; otherwise a message
        /// is shown. Each call builds a new form and subscribes this window's handlers to it.
        /// </summary>
        private void StartCreatePrintFile(string sourceFilePath)
        {
            System.Windows.Forms.IWin32Window win = new WindowWrapper((new WindowInteropHelper(this)).Handle);
            if (!this.IsShapesFile(sourceFilePath))
            {

                this.BeforePrint(sourceFilePath);
                m_PrintForm = new M3PrintForms.PrintForm();
                m_PrintForm.FilePath = sourceFilePath;
                m_PrintForm.IsFileInAttachment = true;
                m_PrintForm.PrintEvent += new M3PrintForms.PrintForm.NotifyHandler(m_PrintForm_PrintEvent);
                m_PrintForm.PreviewEvent += new M3PrintForms.PrintForm.NotifyHandler(m_PrintForm_PreviewEvent);
                m_PrintForm.UpdateReportEvent += new M3PrintForms.PrintForm.NotifyHandler(m_PrintForm_UpdateReportEvent);
                m_PrintForm.CreateControl();
                // ShowDialog blocks until the form closes. The form's print and update events call
                // back into this window while it is open, and those handlers use the grid's
                // current row.
                m_PrintForm.ShowDialog(win);

            }
            else
            {
                if (this.BeforePrint_ShapesFile(sourceFilePath))
                {

                    m_FocusPrintForm = new FocusPrintForms.PrintForm(false);

                    m_FocusPrintForm.FilePath = sourceFilePath;
                    m_FocusPrintForm.IsFileInAttachment = true;
                    m_FocusPrintForm.PrintEvent += new FocusPrintForms.PrintForm.NotifyHandler(this.m_FocusPrintForm_PrintEvent);
                    m_FocusPrintForm.PreviewEvent += new FocusPrintForms.PrintForm.NotifyHandler(this.m_FocusPrintForm_PreviewEvent);
                    m_FocusPrintForm.CreateControl();
                    m_FocusPrintForm.ShowDialog(win);

                }
                else
                {
                    MessageBox.Show("[BeforePrint Error]");
                }

            }
        }

        /// <summary>
        /// Eight fixed extensions, compared after lower-casing, select the shape-file print path;
        /// every other file uses the embroidery path.
        /// </summary>
        private bool IsShapesFile(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLower();

            if (extension == ".fcs" || extension == ".plt" || extension == ".tgl" || extension == ".cu7" ||
                extension == ".ai" || extension == ".eps" || extension == ".dxf" || extension == ".dwg")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the embroidery report XML before the print form opens. The report path comes from
        /// the ReportPath registry value. GeneralData gets file name, embroidery name and date;
        /// WorkData gets the optional counters the request object reports; the DocumentNote record
        /// is rebuilt; then the file is saved. XML calls signal success by returning 1. Once a step
        /// fails, each later stage shows its own code, so one failure produces several message
        /// boxes.
        /// </summary>
        private bool BeforePrint(string filePath)
        {
            bool isCorrect = false;
            string mSystemFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string reportFilePath = (string)Registry.GetValue(ArchivePage.RegKeyMillennium, "ReportPath", "");
            // A value starting with a backslash is relative: "\rep\a.xml" becomes
            // CommonApplicationData + ArchivePage.FolderConfigMillennium + "\rep\a.xml". Other
            // values are used as full paths.
            if (reportFilePath.StartsWith("\\"))
            {
                reportFilePath = mSystemFolderPath + ArchivePage.FolderConfigMillennium + reportFilePath;
            }

            M3ComInterface.M3ComXmlDataManager xmlDataManager = new M3ComInterface.M3ComXmlDataManager();

            EmbroideryRequest.EmbrRequest pEmbrReqBrowse = null;
            // The request object comes from whichever database backend ArchivePage reports as
            // active; the print-preparation methods never use _EmbrReq.
            if (ArchivePage.IsUsingMySql)
            {
                pEmbrReqBrowse = MySql.selrirafiles.SelriRaFileReq;
            }
            else
            {
                pEmbrReqBrowse = SqlServer.SelriRaFiles.SelriRaFileReq;
            }

            if ((pEmbrReqBrowse != null)) { isCorrect = true; } else { MessageBox.Show("[BeforePrint - err SelriRaReq]"); }
            if(isCorrect)
            {
                // Example of the cascade: if this load fails, the messages err LoadFile, err code
                // 1, 2, 3, 13 and 15 appear one after another, and nothing is saved.
                isCorrect = (xmlDataManager.LoadDataFile(reportFilePath) == 1);
            }

            if (isCorrect)
            {
                string tag;

                tag = "report/datasource/source[@name='GeneralData']/record[@id='1']";
                isCorrect = (xmlDataManager.LoadDataRecord(tag) == 1);
            }
            else
            {
                MessageBox.Show("[BeforePrint - err LoadFile]");
            }

            if (isCorrect)
            {
                string tag;
                tag = "Filename";
                // Takes the name after the last backslash. With no backslash, pos is -1 and
                // Remove(0, 0) keeps the whole string.
                int pos = filePath.LastIndexOf('\\');
                string userFilename = filePath.Remove(0, pos + 1);
                isCorrect = (xmlDataManager.SetStringFieldValue(tag, userFilename) == 1);
            }
            else
            {
                MessageBox.Show("[BeforePrint - err code 1]");

            }

            if (isCorrect)
            {
                string tag;
                tag = "EmbroideryName";
                string realName = string.Empty;
                bool isEditable = false;
                pEmbrReqBrowse.GetRealName(filePath, ref realName, ref isEditable);
                isCorrect = (xmlDataManager.SetStringFieldValue(tag, realName) == 1);
            }
            else
            {
                MessageBox.Show("[BeforePrint - err code 2]");

            }

            if (isCorrect)
            {
                string tag;
                tag = "CreationDate";
                // Short date in the current culture, so the report text follows the machine's
                // regional settings.
                isCorrect = (xmlDataManager.SetStringFieldValue(tag, System.DateTime.Now.ToShortDateString()) == 1);
            }
            else
            {
                MessageBox.Show("[BeforePrint - err code 3]");

            }

            if (isCorrect)
            {
                string tag;

                tag = "report/datasource/source[@name='WorkData']/record[@id='1']";
                isCorrect = (xmlDataManager.LoadDataRecord(tag) == 1);
                if (isCorrect)
                {
                    bool useThere = false;
                    bool thereUsed = false;
                    // Pattern used for every WorkData field. The request call returns whether it
                    // worked, and useThere says whether the value applies to this file; only then
                    // is the field written, with thereUsed mapped to Yes or No. Fields skipped
                    // this way keep whatever value the report file already had.
                    if (pEmbrReqBrowse.GetUseApplique(filePath, ref useThere, ref thereUsed))
                    {
                        if (useThere)
                        {
                            tag = "Applique";
                            string value = "No";
                            if (thereUsed)
                                value = "Yes";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, value) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 4]");
                }

                if (isCorrect)
                {
                    bool useThere = false;
                    bool thereUsed = false;
                    if (pEmbrReqBrowse.GetUseChenille(filePath, ref useThere, ref thereUsed))
                    {
                        if (useThere)
                        {
                            tag = "Chenille";
                            string value = "No";
                            if (thereUsed)
                                value = "Yes";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, value) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 5]");

                }


                if (isCorrect)
                {
                    bool useThere = false;
                    long realStitches = 0;
                    long maxStitches = 0;
                    if (pEmbrReqBrowse.GetRealStitchCount(filePath, ref useThere, ref realStitches, ref maxStitches))
                    {
                        if (useThere)
                        {
                            tag = "Stitches";
                            // The result of this write is not assigned, so it cannot stop the
                            // later WorkData steps.
                            xmlDataManager.SetStringFieldValue(tag,
                                                               realStitches.ToString());
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 6]");
                }


                if (isCorrect)
                {
                    bool useThere = false;
                    bool thereUsed = false;
                    if (pEmbrReqBrowse.GetUseBorers(filePath, ref useThere, ref thereUsed))
                    {
                        if (useThere)
                        {
                            tag = "Borer";
                            string value = "No";
                            if (thereUsed)
                                value = "Yes";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, value) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 7]");
                }


                if (isCorrect)
                {
                    bool useThere = false;
                    bool thereUsed = false;
                    if (pEmbrReqBrowse.GetUseKordel(filePath, ref useThere, ref thereUsed))
                    {
                        if (useThere)
                        {
                            tag = "Kordel";
                            string value = "No";
                            if (thereUsed)
                                value = "Yes";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, value) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 8]");
                }

                if (isCorrect)
                {
                    bool useThere = false;
                    short count = 0;
                    if (pEmbrReqBrowse.GetColorCount(filePath, ref useThere, ref count))
                    {
                        if (useThere)
                        {
                            tag = "Colors";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, count.ToString()) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 9]");
                }


                if (isCorrect)
                {
                    bool useThere = false;
                    short count = 0;
                    if (pEmbrReqBrowse.GetColorChangeCount(filePath, ref useThere, ref count))
                    {
                        if (useThere)
                        {
                            tag = "ColorChanges";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, count.ToString()) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 10]");
                }

                if (isCorrect)
                {
                    bool useThere = false;
                    int count = 0;
                    if (pEmbrReqBrowse.GetPaillettesCount(filePath, ref useThere, ref count))
                    {
                        if (useThere)
                        {
                            tag = "Sequins";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, count.ToString()) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 11]");
                }

                if (isCorrect)
                {
                    bool useThere = false;
                    short Count = 0;
                    if (pEmbrReqBrowse.GetTrimCount(filePath, ref useThere, ref Count))
                    {
                        if (useThere)
                        {
                            tag = "Trims";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, Count.ToString()) == 1);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("[BeforePrint - err code 12]");
                }
            }
            else
            {
                MessageBox.Show("[BeforePrint - err code 13]");
            }

            if (isCorrect)
            {
                string tag;
                tag = "report/datasource/source[@name='DocumentNote']/record";
                // All DocumentNote records are removed first, ignoring the result, and one is
                // added only when the file has a note. The report therefore keeps no note from an
                // earlier file.
                xmlDataManager.DeleteDataRecord(tag);
                bool useThere = false;
                string note = string.Empty;
                if (pEmbrReqBrowse.GetNote(filePath, ref useThere, ref note))
                {
                    if (useThere)
                    {
                        isCorrect = (xmlDataManager.AddDataRecord(tag) == 1);
                        if (isCorrect)
                        {
                            tag = "DocumentNote";
                            isCorrect = (xmlDataManager.SetStringFieldValue(tag, note) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[BeforePrint - err code 14]");
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("[BeforePrint - err code 15]");
            }

            if (isCorrect)
            {
                // The report file is written only if every stage above succeeded;
                // StartCreatePrintFile does not look at the returned value.
                isCorrect = (xmlDataManager.SaveDataFile() == 1);
            }

            return isCorrect;
        }

        /// <summary>
        /// Fills the shape report XML from the device document and saves it: GeneralData file name
        /// and date, WorkData sizes, four length and rate pairs, the note, a rebuilt ten-row Power
        /// table and the image box's document type. Only the result of the document load gates the
        /// WorkData and later stages; it replaces the results of the steps before it.
        /// </summary>
        private bool BeforePrint_ShapesFile(string filePath)
        {
            bool isCorrect = false;
            DeviceDocumentFcs_Managed documentFile = null;

            EmbroideryRequest.EmbrRequest pEmbrReq = null;
            if (ArchivePage.IsUsingMySql)
            {
                pEmbrReq = MySql.selrirafiles.SelriRaFileReq;
            }
            else
            {
                pEmbrReq = SqlServer.SelriRaFiles.SelriRaFileReq;
            }
            if (pEmbrReq != null)
            {
                isCorrect = true;
            }

            string mSystemFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string reportFilePath = (string)Registry.GetValue(ArchivePage.RegKeyFocus, "ReportPath", "");
            if (reportFilePath.StartsWith("\\"))
            {
                reportFilePath = mSystemFolderPath + ArchivePage.FolderConfigFocus + reportFilePath;
            }

            M3ComInterface.M3ComXmlDataManager xmlDataManager = new M3ComInterface.M3ComXmlDataManager();
            isCorrect = (xmlDataManager.LoadDataFile(reportFilePath) == 1);

            string tag = "report/datasource/source[@name='GeneralData']/record[@id='1']";
            isCorrect = (xmlDataManager.LoadDataRecord(tag) == 1);

            if (isCorrect)
            {
                string tagnm = "Filename";
                string path = filePath;
                int pos = path.LastIndexOf("\\");
                string userFilename = path.Substring(pos + 1);
                isCorrect = (xmlDataManager.SetStringFieldValue(tagnm, userFilename) == 1);
            }
            if (isCorrect)
            {
                string tagnm = "Date";
                isCorrect = (xmlDataManager.SetStringFieldValue(tagnm, System.DateTime.Now.ToShortDateString()) == 1);
            }

            isCorrect = pEmbrReq.GetDeviceDocumentFCS(filePath, false, ref documentFile);


            if (isCorrect)
            {
                tag = "report/datasource/source[@name='WorkData']/record[@id='1']";
                isCorrect = (xmlDataManager.LoadDataRecord(tag) == 1);
                if (isCorrect)
                {
                    // The area's width and height go to CutX and CutY.
                    RectangleF area = documentFile.GetArea();
                    SizeF originalDim = new SizeF(area.Width, area.Height);

                    string dim;
                    // Whole numbers in invariant culture: a width of 123.6 is written as "124".
                    dim = originalDim.Width.ToString("F0", System.Globalization.CultureInfo.InvariantCulture);
                    string tagnm = "CutX";
                    isCorrect = (xmlDataManager.SetStringFieldValue(tagnm, dim) == 1);
                    dim = originalDim.Height.ToString("F0", System.Globalization.CultureInfo.InvariantCulture);
                    tagnm = "CutY";
                    isCorrect = (xmlDataManager.SetStringFieldValue(tagnm, dim) == 1);
                }

                if (isCorrect)
                {
                    // The laser frame size is written the same way, with no decimals, into FrameX
                    // and FrameY.
                    SizeF sizeFrame = documentFile.GetLaserFrameSize();

                    string szX = sizeFrame.Width.ToString("F0", System.Globalization.CultureInfo.InvariantCulture);
                    string szY = sizeFrame.Height.ToString("F0", System.Globalization.CultureInfo.InvariantCulture);

                    string tagnm = "FrameX";
                    isCorrect = (xmlDataManager.SetStringFieldValue(tagnm, szX) == 1);
                    tagnm = "FrameY";
                    isCorrect = (xmlDataManager.SetStringFieldValue(tagnm, szY) == 1);
                }


                // Decides whether the document lacks length and rate data: the two digits before
                // the first dot, the three after it, and three more after one further character.
                // "08.002.001" gives 8, 2, 1 and counts as old, while "08.003.000" is new. Any
                // first part below 8 is old and above 8 is new. An empty string is old without a
                // message.
                bool isOldFilePll = false;
                if (isCorrect)
                {
                    string progVersion = documentFile.GetProgrVersion();
                    if (progVersion.Length > 0)
                    {
                        int pointPos = progVersion.IndexOf('.');
                        string main1String = progVersion.Substring(pointPos - 2, 2);
                        int main1 = 0;
                        Int32.TryParse(main1String, out main1);
                        if (main1 == 8)
                        {
                            string main2String = progVersion.Substring(pointPos + 1, 3);
                            int main2 = 0;
                            Int32.TryParse(main2String, out main2);
                            if (main2 == 2)
                            {
                                string main3String = progVersion.Substring(pointPos + 5, 3);
                                int main3 = 0;
                                Int32.TryParse(main3String, out main3);
                                if (main3 <= 1)
                                {
                                    isOldFilePll = true;
                                }
                            }
                            else if (main2 <= 1)
                            {
                                isOldFilePll = true;
                            }
                        }
                        else if (main1 < 8)
                        {
                            isOldFilePll = true;
                        }

                        if (isOldFilePll)
                        {
                            MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_VersionError"));
                        }
                    }
                    else
                    {
                        isOldFilePll = true;
                    }
                }

                // Old documents get "--" in both fields. New ones get the length with two decimals
                // and the rate with a spaced percent sign: 12.5 and 40 give "12.50" and "40 %". In
                // each pair, only the second write's result is kept in isCorrect.
                if (isCorrect)
                {
                    string tagID = "CutLength";
                    string zero = "CutRate";
                    if (!isOldFilePll)
                    {
                        float length = documentFile.GetCutLength();
                        int rate = documentFile.GetCutPercent();

                        string op = length.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                        string optmx = rate.ToString();
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, op) == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, optmx + " %") == 1);
                    }
                    else
                    {
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, "--") == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, "--") == 1);

                    }
                }
                if (isCorrect)
                {
                    string tagID = "EngraveLength";
                    string zero = "EngraveRate";
                    if (!isOldFilePll)
                    {
                        float length = documentFile.GetEngraveLength();
                        int rate = documentFile.GetEngravePercent();

                        string op = length.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, op) == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, rate.ToString() + " %") == 1);
                    }
                    else
                    {
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, "--") == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, "--") == 1);
                    }
                }
                if (isCorrect)
                {
                    string tagID = "JumpLength";
                    string zero = "JumpRate";
                    if (!isOldFilePll)
                    {
                        float length = documentFile.GetJumpLength();
                        int rate = documentFile.GetJumpPercent();

                        string op = length.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, op) == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, rate.ToString() + " %") == 1);
                    }
                    else
                    {
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, "--") == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, "--") == 1);

                    }
                }
                // Path length pairs with the coverage rate and is written like the other three
                // pairs.
                if (isCorrect)
                {
                    string tagID = "PathLength";
                    string zero = "CoverageRate";
                    if (!isOldFilePll)
                    {
                        float length = documentFile.GetPathLength();
                        int rate = documentFile.GetCoverageRate();

                        string op = length.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, op) == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, rate.ToString() + " %") == 1);
                    }
                    else
                    {
                        isCorrect = (xmlDataManager.SetStringFieldValue(tagID, "--") == 1);
                        isCorrect = (xmlDataManager.SetStringFieldValue(zero, "--") == 1);

                    }
                }
            }

            // Loads the existing note record with id 1 and overwrites its field. Unlike the
            // embroidery path, no record is added or removed.
            if (isCorrect)
            {
                tag = "report/datasource/source[@name='DocumentNote']/record[@id='1']";
                isCorrect = (xmlDataManager.LoadDataRecord(tag) == 1);
                if (isCorrect)
                {
                    string note = documentFile.GetNote();
                    string tagnote = "DocumentNote";
                    isCorrect = (xmlDataManager.SetStringFieldValue(tagnote, note) == 1);
                }
            }
            if (isCorrect)
            {
                // Empties the Power table by deleting records with ids 1 up to the current count,
                // stopping at the first failed delete, before the rows are written again.
                tag = "report/datasource/source[@name='Power']/record";

                string value = string.Empty;
                isCorrect = (xmlDataManager.LoadDataRecordset(tag, value) == 1);

                long count = 0;
                if (isCorrect)
                {
                    count = xmlDataManager.RecordsetCount();
                }
                for (long i = 0; i < count && isCorrect != false; ++i)
                {
                    string rec = String.Format("record[@id='{0:d}']", i + 1);

                    tag = "report/datasource/source[@name='Power']/" + rec;
                    isCorrect = (xmlDataManager.DeleteDataRecord(tag) == 1);
                }
            }
            if (isCorrect)
            {
                uint colorCode = 0;
                int powerRate = 0;
                bool useCutting = false;
                uint cuttingSpeed = 0;
                string notes = null;

                // Always writes ten rows, ids 1 to 10, one per index of the document's power
                // table, with the ref variables carrying each entry. Color is written as a decimal
                // number and power with an unspaced percent sign (75 gives "75%"). Cut is "x" or
                // empty, followed by the notes text.
                for (int i = 0; i < 10; ++i)
                {
                    documentFile.GetDataPowersTable(i,
                                                        ref colorCode, ref powerRate, ref useCutting, ref cuttingSpeed, ref notes);
                    tag = String.Format("report/datasource/source[@name='Power']/record[@id='{0:d}']", i + 1);
                    isCorrect = (xmlDataManager.AddDataRecord(tag) == 1);
                    if (isCorrect)
                    {
                        string strvalue = String.Format("{0:d}", i + 1);
                        string strtag = "Index";
                        isCorrect = (xmlDataManager.SetStringFieldValue(strtag, strvalue) == 1);
                    }
                    if (isCorrect)
                    {
                        string strvalue = String.Format("{0:d}", colorCode);
                        string strtag = "Color";
                        isCorrect = (xmlDataManager.SetStringFieldValue(strtag, strvalue) == 1);
                    }
                    if (isCorrect)
                    {
                        string strvalue = String.Format("{0:d}%", powerRate);
                        string strtag = "Power";
                        isCorrect = (xmlDataManager.SetStringFieldValue(strtag, strvalue) == 1);
                    }
                    if (isCorrect)
                    {
                        string strvalue = "";
                        if (useCutting == true)
                        {
                            strvalue = "x";
                        }
                        string strtag = "Cut";
                        isCorrect = (xmlDataManager.SetStringFieldValue(strtag, strvalue) == 1);
                    }
                    if (isCorrect)
                    {
                        string strvalue = notes;
                        string strtag = "Notes";
                        isCorrect = (xmlDataManager.SetStringFieldValue(strtag, strvalue) == 1);
                    }

                }
            }
            if (isCorrect)
            {
                string value = string.Empty;

                // The image box's typedocument is "plotter" when the document's laser type equals
                // the plotter type, and empty otherwise.
                tag = "report/layout/container/imagebox";
                isCorrect = (xmlDataManager.LoadDataRecordset(tag, value) == 1);
                if (isCorrect)
                {
                    string mopValue;
                    LaserType_Managed Ltype = documentFile.GetLaserType();
                    if (Ltype == DeviceFile_Managed.Plotter_TP())
                        mopValue = "plotter";
                    else
                        mopValue = "";
                    string tagnm = "typedocument";
                    bool t13 = (xmlDataManager.SetStringFieldValue(tagnm, mopValue) == 1);
                    isCorrect = t13;
                }

            }

            if (isCorrect)
            {
                isCorrect = (xmlDataManager.SaveDataFile() == 1);
            }

            return isCorrect;
        }

        /// <summary>
        /// Rewrites the Colors, ColorSequence and OperationList tables of the embroidery report XML
        /// for one file and saves it; failures show coded message boxes and nothing is returned.
        /// Each table has a first block plus extra blocks, and the extra blocks are deleted
        /// whenever no earlier step failed. With used threads, each first block's active attribute
        /// is read, the block deleted and rebuilt; without them only its records are deleted.
        /// ColorSequence is rebuilt whenever GetSequenceThreads reports threads.
        /// </summary>
        private void SaveReport(string filePath)
        {
            bool isCorrect = false;

            string mSystemFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string reportFilePath = (string)Registry.GetValue(ArchivePage.RegKeyMillennium, "ReportPath", "");
            if (reportFilePath.StartsWith("\\"))
            {
                reportFilePath = mSystemFolderPath + ArchivePage.FolderConfigMillennium + reportFilePath;
            }

            M3ComInterface.M3ComXmlDataManager XmlDataManager = new M3ComInterface.M3ComXmlDataManager();
            isCorrect = (XmlDataManager.LoadDataFile(reportFilePath) == 1);

            EmbroideryRequest.EmbrRequest pEmbrReqBrowse = null;

            if (isCorrect)
            {
                if (ArchivePage.IsUsingMySql)
                {
                    pEmbrReqBrowse = MySql.selrirafiles.SelriRaFileReq;
                }
                else
                {
                    pEmbrReqBrowse = SqlServer.SelriRaFiles.SelriRaFileReq;
                }
                // The request object is looked up only after the report file loaded; a missing
                // object stops all later stages.
                if (!(pEmbrReqBrowse != null))
                {
                    isCorrect = false;
                    MessageBox.Show("SaveReport - error SelriRaReq");
                }
            }
            // Each used thread's name and RGB value, in list order. The ColorSequence section
            // looks names up here to fill its Color and Number fields.
            List<Tuple<string, int>> colorList = new List<Tuple<string, int>>();
            bool useColor = false;

            bool usedThread = false;
            // The threads are read only when pEmbrReqBrowse was set in the branch above;
            // otherwise the list is empty.
            string UsedThreads = isCorrect ? pEmbrReqBrowse.GetUsedThreads(filePath, ref usedThread) : string.Empty;
            // The template's active flag is read before the whole Colors block is deleted, so the
            // rebuilt block carries the same flag.
            if (usedThread && UsedThreads.Length > 0)
            {
                if (isCorrect)
                {
                    string tag;

                    tag = "report/datasource/source[@name='Colors']";
                    isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                    string fieldTag = "active";
                    string value = "false";
                    isCorrect = (XmlDataManager.GetDataRecordAttributeValue(fieldTag, ref value) == 1);
                    if (value == "true")
                    {
                        useColor = true;
                    }
                    isCorrect = (XmlDataManager.DeleteDataRecord(tag) == 1);
                }
                else
                {
                    MessageBox.Show("[SaveReport - err code 16]");
                }
            }
            else
            {
                // Without used threads, the block itself stays and only its records with ids 1 to
                // count are deleted.
                if (isCorrect)
                {
                    string tag;

                    tag = "report/datasource/source[@name='Colors']/record";
                    string value = string.Empty;
                    isCorrect = (XmlDataManager.LoadDataRecordset(tag, value) == 1);

                    long count = 0;
                    if (isCorrect)
                    {
                        count = XmlDataManager.RecordsetCount();
                    }
                    for (long i = 0; i < count && isCorrect != false; ++i)
                    {
                        string rec = String.Format("record[@id='{0:d}']", i + 1);

                        tag = "report/datasource/source[@name='Colors']/" + rec;
                        isCorrect = (XmlDataManager.DeleteDataRecord(tag) == 1);
                    }
                }
                else
                {
                    MessageBox.Show("[SaveReport - err code 16]");
                }
            }
            // Colors1 is deleted in either case, ignoring the result; it is recreated only when
            // the color list is split below.
            if (isCorrect)
            {
                string tag = "report/datasource/source[@name='Colors1']";
                XmlDataManager.DeleteDataRecord(tag);
            }
            else
            {
                MessageBox.Show("[SaveReport - err code 16a]");
            }


            if (isCorrect)
            {

                if (usedThread && UsedThreads.Length > 0)
                {
                    short curveCount = 0;
                    bool pIsCorrect = false;

                    pEmbrReqBrowse.GetColorCount(filePath, ref pIsCorrect, ref curveCount);
                    string str = UsedThreads;

                    // Consumption per thread, read by index below and divided by 1000 for the
                    // Length field; a null result writes "--" instead.
                    ThreadConsume_Managed threads = pEmbrReqBrowse.CalcThreadConsume(
                        filePath,
                        0.0f,
                        ref pIsCorrect);
                    List<Thread_Managed> threadsList = pEmbrReqBrowse.GetUsedThreads(filePath);
                    int listCount = threadsList.Count;

                  
                    string tag;
                    // The color list is not split when the OperationList or ColorSequence template
                    // block is active. Both are read here, before their own sections delete them.
                    tag = "report/datasource/source[@name='OperationList']";
                    isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                    bool skipDiv = false;
                    if (isCorrect)
                    {
                        string fieldTag = "active";
                        string value = "false";
                        XmlDataManager.GetDataRecordAttributeValue(fieldTag, ref value);
                        if (value == "true")
                        {
                            skipDiv = true;
                        }
                        else
                        {
                            tag = "report/datasource/source[@name='ColorSequence']";
                            isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                            if (isCorrect)
                            {
                                XmlDataManager.GetDataRecordAttributeValue(fieldTag, ref value);
                                if (value == "true")
                                {
                                    skipDiv = true;
                                }
                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 16aa]");
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("[SaveReport - err code 16b]");
                    }
                    bool createFirst = true;
                    // Split point: the first block takes half the threads, rounded up. Five
                    // threads give divValue 3, so indices 0 to 2 go to Colors and 3 to 4 go to
                    // Colors1; fewer than two threads keep a single block.
                    int divValue = listCount / 2;
                    if (divValue == 0)
                    {
                        skipDiv = true;
                    }
                    else if (listCount % 2 != 0)
                    {
                        divValue++;
                    }
                    int index = 0;
                    // UsedThreads is consumed as comma-terminated tokens, one per thread, so the
                    // string must end with a comma. Each pass takes one token as the thread name.
                    while (str.Length > 0)
                    {
                        if (!skipDiv || index == 0)
                        {
                            // Because && binds tighter than ||, a block starts at index 0, or at
                            // the split index while the first block is still being filled. When
                            // skipDiv is set only index 0 reaches this test, so a divValue of 0 is
                            // never used as a divisor.
                            if (index == 0 || (index % divValue == 0) && createFirst != false)
                            {
                                if (index == 0)
                                {
                                    tag = "report/datasource/source[@name='Colors']";
                                }
                                else
                                {
                                    tag = "report/datasource/source[@name='Colors1']";
                                    createFirst = false;
                                }
                                // Each new block gets the template's active flag, an empty fields
                                // value, and field definitions: Index, Color, Code and Producer as
                                // text, Length as float.
                                isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                if (isCorrect)
                                {
                                    string fieldTag = "active";
                                    string value = "true";
                                    if (!useColor)
                                    {
                                        value = "false";
                                    }
                                    isCorrect = (XmlDataManager.SetDataRecordAttributeValue(fieldTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 16c]");
                                }

                                if (isCorrect)
                                {
                                    string fieldTag = "fields";
                                    string value = "";
                                    isCorrect = (XmlDataManager.SetStringFieldValue(fieldTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 16d]");
                                }

                                if (isCorrect)
                                {
                                    if (index == 0)
                                    {
                                        tag = "report/datasource/source[@name='Colors']/fields/field[@name='Index']";
                                    }
                                    else
                                    {
                                        tag = "report/datasource/source[@name='Colors1']/fields/field[@name='Index']";
                                    }
                                    isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    string attributeTag = "type";
                                    string value = "text";
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16e]");
                                    }

                                    if (isCorrect)
                                    {
                                        if (index == 0)
                                        {
                                            tag = "report/datasource/source[@name='Colors']/fields/field[@name='Color']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='Colors1']/fields/field[@name='Color']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16f]");
                                    }
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16g]");
                                    }
                                    if (isCorrect)
                                    {
                                        if (index == 0)
                                        {
                                            tag = "report/datasource/source[@name='Colors']/fields/field[@name='Code']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='Colors1']/fields/field[@name='Code']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16h]");
                                    }
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16i]");
                                    }
                                    if (isCorrect)
                                    {
                                        if (index == 0)
                                        {
                                            tag = "report/datasource/source[@name='Colors']/fields/field[@name='Producer']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='Colors1']/fields/field[@name='Producer']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16l]");
                                    }
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16m]");
                                    }

                                    if (isCorrect)
                                    {
                                        if (index == 0)
                                        {
                                            tag = "report/datasource/source[@name='Colors']/fields/field[@name='Length']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='Colors1']/fields/field[@name='Length']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16n]");
                                    }
                                    if (isCorrect)
                                    {
                                        value = "float";
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 16o]");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 16p]");
                                }

                            }
                        }

                        string usedThreadLen = string.Empty;
                        if (threads != null)
                        {
                            // Invariant text with one decimal: a consumption of 12345 becomes
                            // "12.3".
                            usedThreadLen = String.Format(CultureInfo.InvariantCulture, "{0:F1}", threads.ThreadConsume[index] / 1000.0f);
                        }
                        else
                        {
                            usedThreadLen = "--";
                        }

                        string threadName = str.Substring(0, str.IndexOf(','));
                        str = str.Substring(str.IndexOf(',') + 1);

                        string brand = "---";
                        string code = "---";
                        int useColorValue = 0;
                        Thread_Managed item = null;
                        // Threads past the end of the request's thread list get "---" for brand
                        // and code and color 0, so the name string and the thread list may differ
                        // in length.
                        if (index < listCount)
                        {
                            item = threadsList[index];
                            brand = item.Brand;
                            code = item.PartNumber;
                            useColorValue = item.rgbColor;
                        }

                        // Record ids continue across blocks: with five threads, Colors1 receives
                        // the records with ids 4 and 5.
                        if (createFirst)
                        {
                            tag = String.Format("report/datasource/source[@name='Colors']/record[@id='{0:d}']", index + 1);
                        }
                        else
                        {
                            tag = String.Format("report/datasource/source[@name='Colors1']/record[@id='{0:d}']", index + 1);
                        }
                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);

                        // Added even when the record could not be written, so the sequence lookups
                        // see every thread.
                        var usedColor = new Tuple<string, int>(threadName, useColorValue);
                        colorList.Add(usedColor);

                        if (isCorrect)
                        {
                            string value = String.Format("{0:d}", index + 1);
                            string tagItem = "Index";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, value) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 17]");
                        }


                        if (isCorrect)
                        {
                            string value = String.Format("{0:d}", useColorValue);
                            string tagItem = "Color";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, value) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 18]");
                        }

                        if (isCorrect)
                        {
                            string tagItem = "Code";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, code) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 19]");
                        }
                        if (isCorrect)
                        {
                            string tagItem = "Producer";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, brand) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 20]");
                        }
                        if (isCorrect)
                        {
                            string tagItem = "Length";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, usedThreadLen) == 1);

                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 21]");
                        }
                        index++;


                    }
                }
            }
            else
            {
                MessageBox.Show("[SaveReport - err code 22]");
            }

           
            bool usedSequence = false;
            if (usedThread && UsedThreads.Length > 0)
            {
                if (isCorrect)
                {
                    string tag;

                    // As with the colors, the template's active flag is kept before the whole
                    // ColorSequence block is deleted.
                    tag = "report/datasource/source[@name='ColorSequence']";
                    isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                    string fieldTag = "active";
                    string value = "false";
                    isCorrect = (XmlDataManager.GetDataRecordAttributeValue(fieldTag, ref value) == 1);
                    if (value == "true")
                    {
                        usedSequence = true;
                    }
                    isCorrect = (XmlDataManager.DeleteDataRecord(tag) == 1);
                }
                else
                {
                    MessageBox.Show("[SaveReport - err code 23]");
                }
            }
            else
            {
                if (isCorrect)
                {
                    string tag;

                    tag = "report/datasource/source[@name='ColorSequence']/record";
                    string value = string.Empty;
                    isCorrect = (XmlDataManager.LoadDataRecordset(tag, value) == 1);

                    long count = 0;
                    if (isCorrect)
                    {
                        count = XmlDataManager.RecordsetCount();
                    }
                    for (long i = 0; i < count && isCorrect != false; ++i)
                    {
                        string rec = String.Format("record[@id='{0:d}']", i + 1);

                        tag = "report/datasource/source[@name='ColorSequence']/" + rec;
                        isCorrect = (XmlDataManager.DeleteDataRecord(tag) == 1);
                    }
                }
                else
                {
                    MessageBox.Show("[SaveReport - err code 23]");
                }
            }

            // Both extra sequence blocks are deleted whatever branch ran above, ignoring the
            // results.
            if (isCorrect)
            {
                string tag = "report/datasource/source[@name='ColorSequence1']";
                XmlDataManager.DeleteDataRecord(tag);
            }
            else
            {
                MessageBox.Show("[SaveReport - err code 23a]");
            }
            if (isCorrect)
            {
                string tag = "report/datasource/source[@name='ColorSequence2']";
                XmlDataManager.DeleteDataRecord(tag);
            }
            else
            {
                MessageBox.Show("[SaveReport - err code 23b]");
            }

            if (isCorrect)
            {
                // This call overwrites usedThread, and the OperationList section below tests the
                // new value.
                string SequenceThreads = pEmbrReqBrowse.GetSequenceThreads(filePath, ref usedThread);
                if (usedThread)
                {
                    string str = SequenceThreads;

                    int count = 0;
                    // The first pass only counts comma-terminated tokens; the string is reset and
                    // walked again below.
                    while (str.Length > 0)
                    {
                        string tempNote = str.Substring(0, str.IndexOf(','));
                        str = str.Substring(str.IndexOf(',') + 1);
                        count++;
                    }

                    string tag;

                    int tagIndex = -1;
                    // Block size is count / 3, raised by one when that is 0 or leaves a remainder.
                    // Seven entries give 3, so blocks start at entries 1, 4 and 7; six entries
                    // give 2.
                    int divValue = count / 3;
                    if (divValue == 0 || count % 3 != 0)
                    {
                        divValue++;
                    }
                    str = SequenceThreads;
                    int index = 1;
                    while (str.Length > 0)
                    {
                        // A block starts at entry 1 in every case. Only when the template block
                        // was inactive does a new block also start at every divValue-th entry
                        // after it; tagIndex 2 and above all map to ColorSequence2.
                        if (!usedSequence && (index - 1) % divValue == 0 || (index - 1) == 0)
                        {

                            tagIndex++;

                            if (tagIndex == 0)
                            {
                                tag = "report/datasource/source[@name='ColorSequence']";
                            }
                            else if (tagIndex == 1)
                            {
                                tag = "report/datasource/source[@name='ColorSequence1']";
                            }
                            else
                            {
                                tag = "report/datasource/source[@name='ColorSequence2']";
                            }
                            isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                            if (isCorrect)
                            {
                                string fieldTag = "active";
                                string value = "true";
                                if (!usedSequence)
                                {
                                    value = "false";
                                }
                                isCorrect = (XmlDataManager.SetDataRecordAttributeValue(fieldTag, value) == 1);
                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 23c]");
                            }

                            if (isCorrect)
                            {
                                string fieldTag = "fields";
                                string value = "";
                                isCorrect = (XmlDataManager.SetStringFieldValue(fieldTag, value) == 1);
                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 23d]");
                            }

                            if (isCorrect)
                            {
                                if (tagIndex == 0)
                                {
                                    tag = "report/datasource/source[@name='ColorSequence']/fields/field[@name='Index']";
                                }
                                else if (tagIndex == 1)
                                {
                                    tag = "report/datasource/source[@name='ColorSequence1']/fields/field[@name='Index']";
                                }
                                else
                                {
                                    tag = "report/datasource/source[@name='ColorSequence2']/fields/field[@name='Index']";
                                }
                                isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                string attributeTag = "type";
                                string value = "text";
                                if (isCorrect)
                                {
                                    isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 23e]");
                                }

                                if (isCorrect)
                                {
                                    if (tagIndex == 0)
                                    {
                                        tag = "report/datasource/source[@name='ColorSequence']/fields/field[@name='Color']";
                                    }
                                    else if (tagIndex == 1)
                                    {
                                        tag = "report/datasource/source[@name='ColorSequence1']/fields/field[@name='Color']";
                                    }
                                    else
                                    {
                                        tag = "report/datasource/source[@name='ColorSequence2']/fields/field[@name='Color']";
                                    }
                                    isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 23f]");
                                }
                                if (isCorrect)
                                {
                                    isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 23g]");
                                }
                                if (isCorrect)
                                {
                                    if (tagIndex == 0)
                                    {
                                        tag = "report/datasource/source[@name='ColorSequence']/fields/field[@name='Number']";
                                    }
                                    else if (tagIndex == 1)
                                    {
                                        tag = "report/datasource/source[@name='ColorSequence1']/fields/field[@name='Number']";
                                    }
                                    else
                                    {
                                        tag = "report/datasource/source[@name='ColorSequence2']/fields/field[@name='Number']";
                                    }
                                    isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 23h]");
                                }
                                if (isCorrect)
                                {
                                    isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 23i]");
                                }
                            }
                        }

                        string note;
                        // Each token is a thread name. Its record gets Index as the 1-based
                        // position in the sequence, and ids continue across blocks.
                        note = str.Substring(0, str.IndexOf(','));
                        str = str.Substring(str.IndexOf(',') + 1);
                        if (tagIndex == 0)
                        {
                            tag = String.Format("report/datasource/source[@name='ColorSequence']/record[@id='{0:d}']", index);
                        }
                        else if (tagIndex == 1)
                        {
                            tag = String.Format("report/datasource/source[@name='ColorSequence1']/record[@id='{0:d}']", index);
                        }
                        else
                        {
                            tag = String.Format("report/datasource/source[@name='ColorSequence2']/record[@id='{0:d}']", index);
                        }
                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                        if (isCorrect)
                        {
                            string value = String.Format("{0:d}", index);
                            string tagItem = "Index";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, value) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 24]");
                        }

                        string valueRgb = string.Empty;
                        string valueColor = string.Empty;
                        string valueCount = note;
                        // Finds the first color entry with the same name. Color receives its RGB
                        // value and Number its 1-based position in the color list; a name without
                        // a match leaves both fields empty.
                        ushort count2 = (ushort)colorList.Count;
                        for (ushort i = 0; i < count2; ++i)
                        {
                            if(valueCount == colorList[i].Item1)
                            {
                                valueRgb = String.Format("{0:d}", colorList[i].Item2);
                                valueColor = String.Format("{0:d}", i + 1);
                                break;
                            }
                        }
                        if(isCorrect)
                        {
                            string tagItem = "Color";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, valueRgb) == 1);
                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 25]");
                        }
                        if (isCorrect)
                        {
                            string tagItem = "Number";
                            isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, valueColor) == 1);

                        }
                        else
                        {
                            MessageBox.Show("[SaveReport - err code 26]");
                        }
                        index++;

                    }
                }

            }
            else
            {
                MessageBox.Show("[SaveReport - err code 27]");
            }

            bool useOperation = false;

            if (usedThread && UsedThreads.Length > 0)
            {
                if (isCorrect)
                {
                    string tag;

                    // Same keep-the-flag-then-delete step for OperationList as for the other two
                    // tables.
                    tag = "report/datasource/source[@name='OperationList']";
                    isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                    string fieldTag = "active";
                    string value = "false";
                    isCorrect = (XmlDataManager.GetDataRecordAttributeValue(fieldTag, ref value) == 1);
                    if (value == "true")
                    {
                        useOperation = true;
                    }
                    isCorrect = (XmlDataManager.DeleteDataRecord(tag) == 1);
                }
                else
                {
                    MessageBox.Show("[SaveReport - err code 28]");
                }
            }
            else
            {
                if (isCorrect)
                {
                    string tag;

                    tag = "report/datasource/source[@name='OperationList']/record";
                    string value = string.Empty;
                    isCorrect = (XmlDataManager.LoadDataRecordset(tag, value) == 1);

                    long count = 0;
                    if (isCorrect)
                    {
                        count = XmlDataManager.RecordsetCount();
                    }
                    for (long i = 0; i < count && isCorrect != false; ++i)
                    {
                        string rec = String.Format("record[@id='{0:d}']", i + 1);

                        tag = "report/datasource/source[@name='OperationList']/" + rec;
                        isCorrect = (XmlDataManager.DeleteDataRecord(tag) == 1);
                    }
                }
                else
                {
                    MessageBox.Show("[SaveReport - err code 2828]");
                }
            }

            // OperationList1 is deleted in either branch, ignoring the result.
            if (isCorrect)
            {
                string tag = "report/datasource/source[@name='OperationList1']";
                XmlDataManager.DeleteDataRecord(tag);
            }
            else
            {
                MessageBox.Show("[SaveReport - err code 2828]");
            }

            if (isCorrect)
            {
                if (usedThread && UsedThreads.Length > 0)
                {
                    // A null operations list leaves the deleted OperationList block without a
                    // rebuild.
                    List<EmbOperation.EmbOperation_Managed> operationsList = pEmbrReqBrowse.GetOperationsList(filePath, ref usedThread);
                    if(operationsList != null)
                    {
                        int index = 1;
                        string tag;
                        string opValue;

                        bool createFirst = true;
                        // Each block holds half the operations, rounded up: nine operations give
                        // divValue 5, so records 1 to 5 stay in OperationList and 6 to 9 go to
                        // OperationList1. With fewer than two operations, useOperation is forced
                        // true, which keeps one block and writes its active attribute as true.
                        int divValue = operationsList.Count / 2;
                        if (divValue == 0)
                        {
                            useOperation = true;
                        }
                        else if (operationsList.Count % 2 != 0)
                        {
                            divValue++;
                        }
                        foreach (EmbOperation.EmbOperation_Managed item in operationsList)
                        {
                            // Precedence groups this as (!useOperation && split index && first
                            // block still open) || first record. An active template block
                            // therefore keeps all operations in OperationList.
                            if (!useOperation && (index - 1) % divValue == 0 && createFirst != false || (index - 1) == 0)
                            {
                                if (index == 1)
                                {
                                    tag = "report/datasource/source[@name='OperationList']";
                                }
                                else
                                {
                                    tag = "report/datasource/source[@name='OperationList1']";
                                    createFirst = false;
                                }
                                isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                if (isCorrect)
                                {
                                    string fieldTag = "active";
                                    string value = "true";
                                    if (!useOperation)
                                    {
                                        value = "false";
                                    }
                                    isCorrect = (XmlDataManager.SetDataRecordAttributeValue(fieldTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 28a]");
                                }

                                if (isCorrect)
                                {
                                    string fieldTag = "fields";
                                    string value = "";
                                    isCorrect = (XmlDataManager.SetStringFieldValue(fieldTag, value) == 1);
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 28b]");
                                }

                                if (isCorrect)
                                {
                                    if (index == 1)
                                    {
                                        tag = "report/datasource/source[@name='OperationList']/fields/field[@name='Index']";
                                    }
                                    else
                                    {
                                        tag = "report/datasource/source[@name='OperationList1']/fields/field[@name='Index']";
                                    }
                                    isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    string attributeTag = "type";
                                    string value = "text";
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28c]");
                                    }

                                    if (isCorrect)
                                    {
                                        if (index == 1)
                                        {
                                            tag = "report/datasource/source[@name='OperationList']/fields/field[@name='Color']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='OperationList1']/fields/field[@name='Color']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28d]");
                                    }
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28e]");
                                    }
                                    if (isCorrect)
                                    {
                                        if (index == 1)
                                        {
                                            tag = "report/datasource/source[@name='OperationList']/fields/field[@name='Function']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='OperationList1']/fields/field[@name='Function']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28f]");
                                    }
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28g]");
                                    }
                                    if (isCorrect)
                                    {
                                        if (index == 1)
                                        {
                                            tag = "report/datasource/source[@name='OperationList']/fields/field[@name='Note']";
                                        }
                                        else
                                        {
                                            tag = "report/datasource/source[@name='OperationList1']/fields/field[@name='Note']";
                                        }
                                        isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28h]");
                                    }
                                    if (isCorrect)
                                    {
                                        isCorrect = (XmlDataManager.SetDataRecordAttributeValue(attributeTag, value) == 1);
                                    }
                                    else
                                    {
                                        MessageBox.Show("[SaveReport - err code 28i]");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("[SaveReport - err code 28l]");
                                }
                            }
                            // Converts the operation type to a localized label; unlisted types
                            // show "----".
                            switch (item.FunctionType)
                            {
                                case EmbOperation.EmbOperation_Managed.Function_Type.NEEDLE:
                                    {
                                        // Four exact translations of the needle label are
                                        // shortened: "Needle" with needle 3 gives "Ndl 3". Any
                                        // other translation is used in full before the number.
                                        string tempNeedle = _LanguageManager.GetStringResource("BrowserThumb_Needle");
                                        if (tempNeedle == "Needle")
                                        {
                                            tempNeedle = "Ndl";
                                        }
                                        else if (tempNeedle == "Aiguille")
                                        {
                                            tempNeedle = "Aig.";
                                        }
                                        else if (tempNeedle == "Agulha")
                                        {
                                            tempNeedle = "Agu.";
                                        }
                                        else if (tempNeedle == "Aguja")
                                        {
                                            tempNeedle = "Agu.";
                                        }
                                        opValue = string.Format("{0} {1:d}", tempNeedle, item.NeedleNumber);
                                    }
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.STOP:
                                    // A stop count above 1 is appended after the stop label; a
                                    // single stop shows the label alone.
                                    if (item.StopsNumber > 1)
                                    {
                                        string tempNeedle = _LanguageManager.GetStringResource("BrowserThumb_Stop");
                                        opValue = string.Format("{0} {1:d}", tempNeedle, item.StopsNumber);
                                    }
                                    else
                                    {
                                        opValue = _LanguageManager.GetStringResource("BrowserThumb_Stop"); 
                                    }
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.FRAME_OUT:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_FrameOut");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.SEQUIN_START:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_SequinStart");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.SEQUIN_END:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_SequinEnd");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.LOW_SPEED:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_LowSpeed");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.HIGH_SPEED:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_HighSpeed");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.CHENILLE_START:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_ChenilleStart");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.CHENILLE_END:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_ChenilleEnd");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.SEQUIN_DROP:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_SequinDrop");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.SEQUIN_DROP_2:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_SequinDrop2");
                                    break;
                                case EmbOperation.EmbOperation_Managed.Function_Type.LASER_BRIDGE:
                                    opValue = _LanguageManager.GetStringResource("BrowserThumb_InsertLaserPhase");
                                    break;
                                default:
                                    opValue = "----";
                                    break;
                            }
                            // Record ids run on across both blocks, as with the colors.
                            if (createFirst)
                            {
                                tag = String.Format("report/datasource/source[@name='OperationList']/record[@id='{0:d}']", index);
                            }
                            else
                            {
                                tag = String.Format("report/datasource/source[@name='OperationList1']/record[@id='{0:d}']", index);
                            }
                            // Index is 1-based over all operations. Color is the operation's RGB
                            // value as a decimal number, Function is the label chosen above, and
                            // Note is the operation's comment.
                            isCorrect = (XmlDataManager.AddDataRecord(tag) == 1);
                            if (isCorrect)
                            {
                                string value = String.Format("{0:d}", index);
                                string tagItem = "Index";
                                isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, value) == 1);
                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 29]");
                            }


                            if (isCorrect)
                            {
                                string value = String.Format("{0:d}", item.RGBColor);
                                string tagItem = "Color";
                                isCorrect = (XmlDataManager.SetStringFieldValue(tagItem, value) == 1);
                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 30]");
                            }

                            if (isCorrect)
                            {
                                string tagItem = "Function";
                                isCorrect = (XmlDataManager.SetStringFieldValue(tagItem,
                                                                opValue) == 1);
                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 31]");
                            }
                            if (isCorrect)
                            {
                                string tagItem = "Note";
                                isCorrect = (XmlDataManager.SetStringFieldValue(tagItem,
                                                                item.Comment) == 1);

                            }
                            else
                            {
                                MessageBox.Show("[SaveReport - err code 32]");
                            }
                            index++;
                        }
                    }
                    
                    
                }
                else
                {
                    if (!isCorrect)
                    {
                        MessageBox.Show("[SaveReport - err code 33]");
                    }
                }
            }
            // Saved only if every step succeeded; the outcome is not passed back to
            // m_PrintForm_UpdateReportEvent.
            if (isCorrect)
            {
                isCorrect = (XmlDataManager.SaveDataFile() == 1);
            }
        }

        /// <summary>
        /// Renders the embroidery print bitmap and writes its placement into the report XML. Paper
        /// size and correction factors come from the image box, drawing options from boolean
        /// fields, and the design size from the request object. With fitpage the design is scaled
        /// to the paper; otherwise the correction factors apply at scale 1. Most failed steps throw
        /// an exception with a short code, which the print handler catches.
        /// </summary>
        private bool CreateBmpFile(string filePath)
        {
            bool isCorrect = false;

            string strTempPath = String.Empty;
            EmbroideryRequest.EmbrRequest pEmbrReqBrowse = null;
            if (ArchivePage.IsUsingMySql)
            {
                pEmbrReqBrowse = MySql.selrirafiles.SelriRaFileReq;
            }
            else
            {
                pEmbrReqBrowse = SqlServer.SelriRaFiles.SelriRaFileReq;
            }
            if (pEmbrReqBrowse == null)
            {
                throw new Exception("CreateBmpFile - error SelriRaReq");
            }
            string mSystemFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string reportFilePath = (string)Registry.GetValue(ArchivePage.RegKeyMillennium, "ReportPath", "");
            if (reportFilePath.StartsWith("\\"))
            {
                reportFilePath = mSystemFolderPath + ArchivePage.FolderConfigMillennium + reportFilePath;
            }

            M3ComInterface.M3ComXmlDataManager XmlDataManager = new M3ComInterface.M3ComXmlDataManager();

            isCorrect = (XmlDataManager.LoadDataFile(reportFilePath) == 1);
            if (isCorrect)
            {
                string tag;

                tag = "report/layout/container/imagebox";
                isCorrect = (XmlDataManager.LoadDataRecordset(tag, string.Empty) == 1);
            }
            else
            {
                throw new Exception("CreateBmpFile - error LoadDataFile");
            }

            float paperWidth = 0.0f;
            float paperHeight = 0.0f;

            if (isCorrect)
            {
                string tag;
                double width = 0;
                tag = "availablewidth";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref width) == 1);

                if (isCorrect)
                {
                    paperWidth = (float)width;
                    // 0.01 is subtracted from each of the four values read here: 180.0 becomes
                    // 179.99, and a correction of 1.0 becomes 0.99.
                    paperWidth -= 0.01f;
                }
            }

            if (isCorrect)
            {
                string tag;
                double height = 0;
                tag = "availableheight";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref height) == 1);

                if (isCorrect)
                {
                    paperHeight = (float)height;
                    paperHeight -= 0.01f;
                }

            }
            else
            {
                throw new Exception("err CreateBmp 1");
            }

            float factorCorrectionX = 1.0f;
            float factorCorrectionY = 1.0f;

            if (isCorrect)
            {
                string tag;
                double width = 0;
                tag = "correction_x";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref width) == 1);

                if (isCorrect)
                {
                    factorCorrectionX = (float)width;
                    factorCorrectionX -= 0.01f;
                }
            }
            else
            {
                throw new Exception("err CreateBmp 2");
            }

            if (isCorrect)
            {
                string tag;
                double height = 0;
                tag = "correction_y";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref height) == 1);

                if (isCorrect)
                {
                    factorCorrectionY = (float)height;
                    factorCorrectionY -= 0.01f;
                }
            }
            else
            {
                throw new Exception("err CreateBmp 3");
            }

            // Fields that are missing or empty read as false; see GetBooleanValue.
            bool fitPage = GetBooleanValue(XmlDataManager, "fitpage");
            bool trueView = GetBooleanValue(XmlDataManager, "trueview");
            bool backgroundColor = GetBooleanValue(XmlDataManager, "backgroundcolor");
            bool functions = GetBooleanValue(XmlDataManager, "functions");
            bool paillettes = GetBooleanValue(XmlDataManager, "paillettes");
            bool transparentpaillettes = GetBooleanValue(XmlDataManager, "transparentpaillettes");

            bool connections = GetBooleanValue(XmlDataManager, "connections");
            bool genericshapes = GetBooleanValue(XmlDataManager, "genericshapes");

            SizeF given = new SizeF();
            bool useDimension = false;
            // CXM files drawn with generic shapes use the CXM-specific size call, and all others
            // use GetDimensions. useDimension reports whether a size is available.
            if (genericshapes && IsCxmFile(filePath))
            {
                pEmbrReqBrowse.GetDimensionsCXM(filePath, false, ref useDimension, ref given);
            }
            else
            {
                pEmbrReqBrowse.GetDimensions(filePath, ref useDimension, ref given);
            }

            if (isCorrect)
            {
                string tag;
                tag = "report/datasource/source[@name='WorkData']/record[@id='1']";
                isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                // DimX and DimY are written with two decimals only when a size is known; otherwise
                // the template values stay.
                if (useDimension)
                {
                    string widthStr = given.Width.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                    string height = given.Height.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);

                    string tagData = "DimX";
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagData, widthStr) == 1);
                    if (!isCorrect)
                    {
                        throw new Exception("err CreateBmp 31");
                    }
                    tagData = "DimY";
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagData, height) == 1);
                    if (!isCorrect)
                    {
                        throw new Exception("err CreateBmp 32");
                    }
                }
            }
            else
            {
                throw new Exception("err CreateBmp 4");
            }

            float factorCorrectionX2 = 1.0f;
            float factorCorrectionY2 = 1.0f;
            float forValue = 1.0f;
            float embrWidth = given.Width;
            float embrHeight = given.Height;


            if (useDimension)
            {

                // Fit scale: the longer side is fitted first, and the scale is reduced if the
                // other side would overflow. A 100 x 50 design on 180 x 260 paper gives 180 / 100
                // = 1.8; 50 x 1.8 = 90 fits, so both factors become 1.8.
                if (fitPage)
                {
                    if (embrWidth > embrHeight)
                    {
                        forValue = paperWidth / embrWidth;
                        if (forValue * embrHeight > paperHeight)
                        {
                            forValue = paperHeight / embrHeight;
                        }
                    }
                    else
                    {
                        forValue = paperHeight / embrHeight;
                        if (forValue * embrWidth > paperWidth)
                        {
                            forValue = paperWidth / embrWidth;
                        }
                    }
                    factorCorrectionX2 = forValue;
                    factorCorrectionY2 = forValue;
                }
                else
                {
                    // Without fitting, forValue stays 1, so the factors are just the corrections,
                    // and the Scale field below reads "1.00".
                    factorCorrectionX2 = forValue * factorCorrectionX;
                    factorCorrectionY2 = forValue * factorCorrectionY;
                }
            }
            string tag2 = "report/datasource/source[@name='GeneralData']/record[@id='1']";
            isCorrect = (XmlDataManager.LoadDataRecord(tag2) == 1);
            if (isCorrect)
            {
                string tagData = "Scale";
                string scale = forValue.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                isCorrect = (XmlDataManager.SetStringFieldValue(tagData, scale) == 1);
            }
            else
            {
                throw new Exception("err CreateBmp 5");
            }


            // The temp folder is created on demand and the previous bitmap deleted, so
            // BuildRotIcon writes a fresh file at the same fixed path.
            if (!Directory.Exists(mSystemFolderPath + "\\SelriRa\\Archive\\tmp"))
            {
                Directory.CreateDirectory(mSystemFolderPath + "\\SelriRa\\Archive\\tmp");
            }

            strTempPath = mSystemFolderPath + "\\SelriRa\\Archive\\tmp\\printarchive.bmp";
            if (File.Exists(strTempPath))
            {
                File.Delete(strTempPath);
            }

            // Pixel size is the scaled size divided by 0.25 and then doubled. For example, 100 x
            // 1.8 / 0.25 = 720, doubled to 1440; 50 x 1.8 gives 360, doubled to 720.
            short width2 = (short)(embrWidth * factorCorrectionX2 / 0.25);
            short height2 = (short)(embrHeight * factorCorrectionY2 / 0.25);
            width2 *= 2;
            height2 *= 2;

            if (pEmbrReqBrowse.BuildRotIcon(width2, height2, 0, trueView, filePath, strTempPath, backgroundColor, false, functions, paillettes, transparentpaillettes, connections, genericshapes, false))
            {
                // On success, the image entry points at the bitmap and gets the scaled width,
                // height, start point and end point, each with two decimals.
                string tag = "report/layout/container/imagebox/image";
                isCorrect = (XmlDataManager.LoadDataRecordset(tag, string.Empty) == 1);
                if (isCorrect)
                {
                    string tagValue = "pathname";
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, strTempPath) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 6");
                }
                if (isCorrect)
                {
                    string tagValue = "width";
                    float size = (embrWidth * factorCorrectionX2);
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 7");
                }

                if (isCorrect)
                {
                    string tagValue = "height";
                    float size = (embrHeight * factorCorrectionY2);
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                 }
                else
                {
                    throw new Exception("err CreateBmp 8");
                }

                if (isCorrect)
                {
                    float pX1 = 0, pY1 = 0, pX2 = 0, pY2 = 0;
                    SizeF originalDim = new SizeF();
                    pEmbrReqBrowse.GetDimensions(filePath, ref useDimension, ref originalDim);
                    float width = originalDim.Width;
                    float height = originalDim.Height;
                    // Start and end points come from the request object in design units, before
                    // the Y flip and scaling below.
                    pEmbrReqBrowse.GetBeginCoordinate(filePath, ref useDimension, ref pX1, ref pY1);
                    // Y coordinates are flipped against the design height: with height 50, a point
                    // at y 10 becomes 40.
                    pY1 = System.Math.Abs(embrHeight - pY1);
                    pEmbrReqBrowse.GetEndCoordinate(filePath, ref useDimension, ref pX2, ref pY2);
                    pY2 = System.Math.Abs(embrHeight - pY2);
                    // Generic-shape drawings shift both points by the embroidery offset, adding it
                    // on X and subtracting it on Y.
                    if (genericshapes)
                    {
                        float offsetX = 0.0f;
                        float offsetY = 0.0f;
                        pEmbrReqBrowse.GetEmbroideryOffset(filePath, ref useDimension, ref offsetX, ref offsetY);
                        pX1 += offsetX;
                        pX2 += offsetX;
                        pY1 -= offsetY;
                        pY2 -= offsetY;
                    }

                    if (isCorrect)
                    {
                        string tagValue = "startx";
                        float size = (pX1 * factorCorrectionX2);
                        isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 9");
                    }

                    if (isCorrect)
                    {
                        string tagValue = "starty";
                        float size = (pY1 * factorCorrectionY2);
                        isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 10");
                    }

                    if (isCorrect)
                    {
                        string tagValue = "endx";
                        float size = (pX2 * factorCorrectionX2);
                        isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 11");
                    }

                    if (isCorrect)
                    {
                        string tagValue = "endy";
                        float size = (pY2 * factorCorrectionY2);
                        isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 12");
                    }
                }

                if (isCorrect)
                {
                    isCorrect = (XmlDataManager.SaveDataFile() == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 13");
                }
            }
            else
            {
                // When no bitmap was built, the image path is cleared and the file saved. The
                // returned value then follows the path write, so the caller can still go on to
                // print.
                string tag = "report/layout/container/imagebox/image";
                isCorrect = (XmlDataManager.LoadDataRecordset(tag, string.Empty) == 1);
                if (isCorrect)
                {
                    string tagValue = "pathname";
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, string.Empty) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 14");
                }
                if (isCorrect)
                {
                    XmlDataManager.SaveDataFile();
                }
                else
                {
                    throw new Exception("err CreateBmp 15");
                }
            }
            return isCorrect;
        }

        /// <summary>
        /// Shape-file counterpart of CreateBmpFile, reading the report named by
        /// ArchivePage.RegKeyFocus. It uses the paper and correction values, the shapestart and
        /// fitpage flags, and the area of the device document. The document draws its own bitmap
        /// from per-unit pixel factors, and the image entry receives path, width and height.
        /// </summary>
        private bool CreateBmpFile_ShapesFile(string filePath)
        {
            bool isCorrect = false;

            String strTempPath = String.Empty;

            string mSystemFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string reportFilePath = (string)Registry.GetValue(ArchivePage.RegKeyFocus, "ReportPath", "");
            if (reportFilePath.StartsWith("\\"))
            {
                reportFilePath = mSystemFolderPath + ArchivePage.FolderConfigFocus + reportFilePath;
            }

            M3ComInterface.M3ComXmlDataManager XmlDataManager = new M3ComInterface.M3ComXmlDataManager();
            isCorrect = (XmlDataManager.LoadDataFile(reportFilePath) == 1);
            if (isCorrect)
            {
                string tag;

                tag = "report/layout/container/imagebox";
                isCorrect = (XmlDataManager.LoadDataRecordset(tag, string.Empty) == 1);
            }
            else
            {
                throw new Exception("CreateBmpFile - error LoadDataFile");
            }

            float paperWidth = 0.0f;
            float paperHeight = 0.0f;

            if (isCorrect)
            {
                string tag;
                double width = 0;
                tag = "availablewidth";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref width) == 1);

                if (isCorrect)
                {
                    paperWidth = (float)width;
                    paperWidth -= 0.01f;
                }
            }

            if (isCorrect)
            {
                string tag;
                double height = 0;
                tag = "availableheight";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref height) == 1);

                if (isCorrect)
                {
                    paperHeight = (float)height;
                    paperHeight -= 0.01f;
                }
            }
            else
            {
                throw new Exception("err CreateBmp 1");
            }

            float factorCorrectionX = 1.0f;
            float factorCorrectionY = 1.0f;

            if (isCorrect)
            {
                string tag;
                double width = 0;
                tag = "correction_x";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref width) == 1);
                if (isCorrect)
                {
                    factorCorrectionX = (float)width;
                    factorCorrectionX -= 0.01f;
                }
            }
            else
            {
                throw new Exception("err CreateBmp 2");
            }

            if (isCorrect)
            {
                string tag;
                double height = 0;
                tag = "correction_y";

                isCorrect = (XmlDataManager.GetDoubleFieldValue(tag, ref height) == 1);

                if (isCorrect)
                {
                    factorCorrectionY = (float)height;
                    factorCorrectionY -= 0.01f;
                }
            }
            else
            {
                throw new Exception("err CreateBmp 3");
            }

            bool shapeStart = GetBooleanValue(XmlDataManager, "shapestart");
            bool fitPage = GetBooleanValue(XmlDataManager, "fitpage");
            float factorCorrectionX2 = 1.0f;
            float factorCorrectionY2 = 1.0f;
            float forValue = 1.0f;
            RectangleF bound;

            EmbroideryRequest.EmbrRequest pEmbrReqBrowse = null;
            if (ArchivePage.IsUsingMySql)
            {
                pEmbrReqBrowse = MySql.selrirafiles.SelriRaFileReq;
            }
            else
            {
                pEmbrReqBrowse = SqlServer.SelriRaFiles.SelriRaFileReq;
            }
            if (pEmbrReqBrowse == null)
            {
                throw new Exception("err SelriRaReq");
            }

            DeviceDocumentFcs_Managed file = null;

            // Loads the device document with true as the second argument, where
            // BeforePrint_ShapesFile passes false; a failed load throws.
            isCorrect = pEmbrReqBrowse.GetDeviceDocumentFCS(filePath, true, ref file);
            if (isCorrect)
            {
                bound = file.GetArea();
            }
            else
            {
                throw new Exception("err DeviceFCS");
            }

            if (isCorrect)
            {
                RectangleF bound2 = RectangleF.Empty;
                // A flat area is made square so that the scale has a non-zero side when only one
                // side is flat. 50 wide by 0 high becomes 50 x 50, and 0 wide by 30 high becomes
                // 30 x 30.
                if (bound.Height < 0.001)
                {
                    bound2 = new RectangleF(bound.X, bound.Y, bound.Width, bound.Width);
                }
                else if (bound.Width < 0.001)
                {
                    bound2 = new RectangleF(bound.X, bound.Y, bound.Height, bound.Height);
                }

                if (!bound2.IsEmpty)
                {
                    bound = bound2;
                }

                // Same fit rule as in CreateBmpFile, applied to the area's size.
                if (fitPage)
                {
                    if (bound.Width > bound.Height)
                    {
                        forValue = paperWidth / bound.Width;
                        if (forValue * bound.Height > paperHeight)
                        {
                            forValue = paperHeight / bound.Height;
                        }
                    }
                    else
                    {
                        forValue = paperHeight / bound.Height;
                        if (forValue * bound.Width > paperWidth)
                        {
                            forValue = paperWidth / bound.Width;
                        }
                    }
                    factorCorrectionX2 = forValue;
                    factorCorrectionY2 = forValue;
                }
                else
                {
                    factorCorrectionX2 = forValue * factorCorrectionX;
                    factorCorrectionY2 = forValue * factorCorrectionY;
                }

                string tag = "report/datasource/source[@name='GeneralData']/record[@id='1']";
                isCorrect = (XmlDataManager.LoadDataRecord(tag) == 1);
                if (isCorrect)
                {
                    string tagValue = "Scale";
                    string scale = forValue.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, scale) == 1);
                }
            }
            else
            {
                throw new Exception("err CreateBmp 4");
            }

            float width2 = bound.Width * factorCorrectionX2;
            width2 /= 0.25f;
            float height2 = bound.Height * factorCorrectionY2;
            height2 /= 0.25f;

            // Pixels per unit: width2 / bound.Width reduces to the scale factor / 0.25, so a
            // factor of 1.8 gives 7.2 per unit. Unlike CreateBmpFile, no doubling is applied.
            float wFactor = width2 / bound.Width;


            float hFactor = height2 / bound.Height;

            // Fixed bitmap path under CommonApplicationData; an existing file there is deleted
            // before drawing.
            strTempPath = mSystemFolderPath + "\\SelriRa\\Focus2000\\tmp\\printarchive.bmp";
            if (File.Exists(strTempPath))
            {
                File.Delete(strTempPath);
            }

            isCorrect = file.CreateFileBmp(wFactor, hFactor, strTempPath, shapeStart);
            if (isCorrect)
            {
                string tag = "report/layout/container/imagebox/image";
                string keyVal = String.Empty;
                isCorrect = (XmlDataManager.LoadDataRecordset(tag, keyVal) == 1);
                if (isCorrect)
                {
                    string tagValue = "pathname";
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, strTempPath) == 1);
                }
                if (isCorrect)
                {
                    string tagValue = "width";
                    float size = (bound.Width * factorCorrectionX2);
                    // "F" without digits uses the invariant culture's two decimals, so 90 becomes
                    // "90.00".
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                }
                if (isCorrect)
                {
                    string tagValue = "height";
                    float size = (bound.Height * factorCorrectionY2);
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, size.ToString("F", System.Globalization.CultureInfo.InvariantCulture)) == 1);
                }
                if (isCorrect)
                {
                    isCorrect = (XmlDataManager.SaveDataFile() == 1);
                }
            }
            else
            {
                // Failure clears the image path and saves, as in CreateBmpFile.
                string tag = "report/layout/container/imagebox/image";
                string keyVal = String.Empty;
                isCorrect = (XmlDataManager.LoadDataRecordset(tag, keyVal) == 1);
                if (isCorrect)
                {
                    string tagValue = "pathname";
                    strTempPath = string.Empty;
                    isCorrect = (XmlDataManager.SetStringFieldValue(tagValue, strTempPath) == 1);
                }
                if (isCorrect)
                {
                    isCorrect = (XmlDataManager.SaveDataFile() == 1);
                }
            }

            return isCorrect;
        }

        /// <summary>
        /// Case-insensitive test for the .cxm extension.
        /// </summary>
        private bool IsCxmFile(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLower();

            if (extension == ".cxm")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty text gives false. Any other text except exactly "false" gives true, so "true", "1"
        /// and "False" all count as true.
        /// </summary>
        private bool GetBooleanValue(M3ComInterface.M3ComXmlDataManager XmlDataManager, string Tag)
        {
            bool value = false;
            string mValue = string.Empty;
            XmlDataManager.GetStringFieldValue(Tag,
              ref mValue);
            if (mValue.Length > 0)
            {
                value = (mValue != "false");
            }

            return value;
        }

        #region translations

        /// <summary>
        /// Sets the five grid column headers from localized resources.
        /// </summary>
        public void SetHeaderGrid()
        {
            FileName.Header = _LanguageManager.GetStringResource("ExportToMailWindow_FileName");
            AttachFile.Header = _LanguageManager.GetStringResource("ExportToMailWindow_AttachFile");
            FileConvertion.Header = _LanguageManager.GetStringResource("ExportToMailWindow_FileConvertion");
            PrintImage.Header = _LanguageManager.GetStringResource("ExportToMailWindow_AttachPrintImage");
            ImageFileName.Header = _LanguageManager.GetStringResource("ExportToMailWindow_PrintImageFileName");
        }

        #endregion
        #endregion
    }
}
