/*
 * Exposes two Windows Forms dialogs to COM clients: a print form shown modally and a paillette
 * properties form shown modelessly over a window given by its handle. Each Show method creates a
 * new form, stores it in a field and hooks its notifications to private handlers. Those handlers
 * forward every notification through the single DialogEvent, passing the form's full type name and
 * a fixed description. The other methods act on the stored form only after checking that it exists
 * and, for most of them, that the caller's dialog name equals the form's full type name, so a Show
 * call must come first. Most public methods catch every exception and report failure as 0 or false
 * instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

// namespace of PaillProp_Dialog
using M3PailletteForms;
using M3PrintForms;
using M3CustomControls;

namespace M3ComInterface
{
    /// <summary>
    /// Class M3ComDialog for management of modal and modeless dialogs
    /// </summary>
    [Guid("F52FA206-6D1C-461d-86E4-FCA9CD9352BD")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComSourceInterfaces(typeof(_M3DEventInterface))]
    public class M3ComDialog : M3IComDialog
    {
        /// <summary>
        /// Delegate and event for dialog notifications
        /// </summary>
        [ComVisible(false)]
        public delegate void MyDialogEventHandler(string dialogName, string eventDescription);
        /// <summary>
        /// Raised by the private handlers below with the dialog's full type name and a fixed
        /// description such as "Changed_Value" or "Preview". Because the class declares
        /// _M3DEventInterface as its COM source interface, COM sinks receive it through the method
        /// of that interface with the same name. When nothing is subscribed the delegate is null
        /// and the handlers skip raising it.
        /// </summary>
        public event MyDialogEventHandler DialogEvent;
        #region Variables
        // print form
        [ComVisible(false)]
        private PrintForm           m_PrintForm;
        // pallette properties form
        [ComVisible(false)]
        private PaillettePropertiesForm m_PaillettePropertiesForm;
        #endregion

        #region Methods

        /// <summary>
        /// Returns 1 after the print form has been shown and closed, or 0 for an unknown name or
        /// any exception. ShowDialog blocks until the user closes the form, so any events the form
        /// raises meanwhile are forwarded while this call is still running.
        /// </summary>
        public int ShowModalDialog(string dialogName)
        {
            bool ok = true;
            try
            {
                // to enable visual styles in windowsform
                using (new EnableThemingInScope(true))
                {
                    // Only the exact namespace-qualified, case-sensitive name is accepted; for
                    // example "PrintForm" alone falls to the default branch and yields 0.
                    switch (dialogName)
                    {
                        case "M3PrintForms.PrintForm":
                            {
                                // A new print form replaces any earlier one in m_PrintForm, and
                                // the field keeps the instance after ShowDialog returns, which is
                                // what ExecutePrint later checks.
                                m_PrintForm = new PrintForm();
                                m_PrintForm.CreateControl();
                                // The three handlers are attached before ShowDialog because that
                                // call does not return until the form closes.
                                m_PrintForm.PreviewEvent += new PrintForm.NotifyHandler(PreviewDialogEvent);
                                m_PrintForm.PrintEvent += new PrintForm.NotifyHandler(PrintDialogEvent);
                                m_PrintForm.UpdateReportEvent += new PrintForm.NotifyHandler(UpdateRepDialogEvent);
                                m_PrintForm.ShowDialog();
                                ok = true;
                            }
                            break;
                        default:
                            // call failure
                            ok = false;                          
                            break;
                    }
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            // Convert.ToInt32 maps true to 1 and false to 0, the integer status COM callers test.
            return Convert.ToInt32(ok);
        }

        /// <summary>
        /// Shows the paillette properties form without blocking, owned by the window whose handle
        /// is passed as an int, and returns 1 on success or 0 for an unknown name or an exception.
        /// The same handle is also given to the form's constructor.
        /// </summary>
        public int ShowModelessDialog(string dialogName, int handle, bool reset)
        {
            bool ok = true;
            try
            {
                using (new EnableThemingInScope(true))
                {
                    // get the main form
                    WindowWrapper ownerMainWindow = new WindowWrapper((IntPtr)(handle));
                    switch (dialogName)
                    {
                        case "M3PailletteForms.PaillettePropertiesForm":
                            {
                                // Each call builds a new form and stores it in
                                // m_PaillettePropertiesForm, so every later Move, Close, Refresh,
                                // Lock or Unlock call targets only the most recent instance; this
                                // method does not close an earlier one itself.
                                m_PaillettePropertiesForm = new PaillettePropertiesForm(handle);
                                // The reset is applied to the freshly constructed form before its
                                // events are hooked, so any notification raised during
                                // ResetSettings does not reach DialogEvent.
                                if(reset == true)
                                    m_PaillettePropertiesForm.ResetSettings();
                                // to block displaying and activation of the paillette properties dialog form
                                m_PaillettePropertiesForm.SetVisibleMode(false);
                                m_PaillettePropertiesForm.CreateControl();
                                // Value changes, closing and inclination inserts are forwarded as
                                // "Changed_Value", "Closing" and "Insert_Inclination" through
                                // DialogEvent.
                                m_PaillettePropertiesForm.Changed_ValueEvent += new PaillettePropertiesForm.NotifyHandler(Changed_ValueDialogEvent);
                                m_PaillettePropertiesForm.FormClosingEvent += new PaillettePropertiesForm.NotifyHandler(ClosingDialogEvent);
                                m_PaillettePropertiesForm.Insert_InclinationEvent += new PaillettePropertiesForm.NotifyHandler(Insert_InclDialogEvent);
                                // Show with an owner keeps the form modeless and returns at once,
                                // so the method goes on while the dialog stays open.
                                m_PaillettePropertiesForm.Show(ownerMainWindow);
                                
                                // TopMost used to give the focus to the main form and close previous dialog
                                m_PaillettePropertiesForm.TopMost = true;
                                // The two TopMost assignments must stay together; dropping this
                                // second line would leave the dialog above all other windows.
                                m_PaillettePropertiesForm.TopMost = false;

                                // visible dialog is open
                                if (m_PaillettePropertiesForm.IsVisibleMode == false)
                                    m_PaillettePropertiesForm.SetVisibleMode(true);
                                ok = true;
                            }
                            break;
                        default:
                            // call failure
                            ok = false;                          
                            break;                 
                    }
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }

        /// <summary>
        /// Applies screen position and size to the properties form and returns 1 whenever the form
        /// exists, even if nothing changed. It returns 0 only when no form has been shown or an
        /// exception occurs. Unlike the other methods it takes no dialog name and always targets
        /// the stored properties form.
        /// </summary>
        public int MovePropertiesDialog(int PosX, int PosY, int SizeX, int SizeY)
        {
            bool ok = true;
            try
            {
                if (m_PaillettePropertiesForm != null)
                {
                    bool moved = false;
                    // position dialog
                    Point NewLocation = new Point();
                    NewLocation.X = PosX;
                    NewLocation.Y = PosY;
                    // Point and Size compare by value: with the form at (100, 50) and PosX 100,
                    // PosY 50, this test is false, and moved stays false unless the size also
                    // differs.
                    if (m_PaillettePropertiesForm.Location != NewLocation)
                        moved = true;
                    m_PaillettePropertiesForm.Location = NewLocation;
                    // size dialog
                    Size NewSize = new Size();
                    NewSize.Width = SizeX;
                    NewSize.Height = SizeY;
                    if (m_PaillettePropertiesForm.Size != NewSize)
                        moved = true;
                    m_PaillettePropertiesForm.Size = NewSize;
                    // true if modified
                    if (moved == true)
                    {
                        // TopMost used to give the focus to the main form and avoid to change the position if closed during moving
                        m_PaillettePropertiesForm.TopMost = true;
                        // The TopMost pair runs only when location or size actually changed, so
                        // repeated calls with the same values do not toggle it.
                        m_PaillettePropertiesForm.TopMost = false;
                    }
                    // visible dialog is open
                    if (m_PaillettePropertiesForm.IsVisibleMode == false)
                        m_PaillettePropertiesForm.SetVisibleMode(true);
                }
                else
                {
                    ok = false;
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }

        /// <summary>
        /// Closes the properties form when the name matches and the form reports IsOpen, and
        /// returns 1 only in that case. A matching but already closed form returns 0 without
        /// calling Close, as do a null field and a different name. The field is not cleared, so
        /// later calls still see the closed instance.
        /// </summary>
        public int CloseDialog(string dialogName)
        {
            bool ok = true;
            try
            {
                // GetType().ToString() gives the namespace-qualified name,
                // "M3PailletteForms.PaillettePropertiesForm", the same string ShowModelessDialog
                // switches on; callers must pass it exactly.
                if ((m_PaillettePropertiesForm != null) && (dialogName == m_PaillettePropertiesForm.GetType().ToString()))
                {
                    ok = m_PaillettePropertiesForm.IsOpen;
                    if (ok == true)
                    {
                        // call Close dialog form
                        m_PaillettePropertiesForm.Close();
                    }
                }
                else
                {
                    // call failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }

        /// <summary>
        /// Refreshes the open properties form with IsLocked set around the call and returns the
        /// form's own RefreshDialogData result as 1 or 0. isMaintainingTabPosition is passed
        /// straight through, and a missing or differently named form yields 0.
        /// </summary>
        public int RefreshDialogData(string dialogName, bool isMaintainingTabPosition)
        {
            bool ok = true;
            try
            {
                if ((m_PaillettePropertiesForm != null) && (dialogName == m_PaillettePropertiesForm.GetType().ToString()))
                {
                    // IsOpen doubles as the result: a closed form returns 0 and is neither locked
                    // nor refreshed.
                    ok = m_PaillettePropertiesForm.IsOpen;
                    if (ok == true)
                    {
                        // lock dialog form
                        m_PaillettePropertiesForm.IsLocked = true;
                        // refresh data dialog form
                        ok = m_PaillettePropertiesForm.RefreshDialogData(isMaintainingTabPosition);

                        // unlock dialog form
                        m_PaillettePropertiesForm.IsLocked = false;
                    }
                }
                else
                {
                    // call failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }

        /// <summary>
        /// Unlike the int-returning methods this one returns a bool to COM. False covers a closed
        /// form as well as a missing or mismatched one, so callers cannot tell these cases apart.
        /// </summary>
        public bool IsOpenDialog(string dialogName)
        {
            bool ok = true;
            try
            {
                if ((m_PaillettePropertiesForm != null) && (dialogName == m_PaillettePropertiesForm.GetType().ToString()))
                {
                    // return if open dialog form
                    ok = m_PaillettePropertiesForm.IsOpen;
                }
                else
                {
                    // is opened dialog failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return ok;
        }
        
        /// <summary>
        /// Reports the form's IsLocked flag only while it is open; a closed form reports false even
        /// if IsLocked was left true.
        /// </summary>
        public bool IsLockedDialog(string dialogName)
        {
            bool ok = true;
            try
            {
                if ((m_PaillettePropertiesForm != null) && (dialogName == m_PaillettePropertiesForm.GetType().ToString()))
                {
                    // lock stat valid only if dialog form open
                    ok = m_PaillettePropertiesForm.IsOpen;
                    if(ok == true)
                        ok = m_PaillettePropertiesForm.IsLocked;
                }
                else
                {
                    // is locked dialog failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Sets IsLocked on the open properties form and returns 1. It returns 0 without changing
        /// anything when the form is closed, missing or named differently.
        /// </summary>
        public int LockDialog(string dialogName)
        {
            bool ok = true;
            try
            {
                if ((m_PaillettePropertiesForm != null) && (dialogName == m_PaillettePropertiesForm.GetType().ToString()))
                {
                    // lock dialog form only if dialog form open
                    ok = m_PaillettePropertiesForm.IsOpen;
                    if(ok == true)
                        m_PaillettePropertiesForm.IsLocked = true;
                }
                else
                {
                    // lock dialog failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }
        
        public int UnlockDialog(string dialogName)
        {
            bool ok = true;
            try
            {
                if ((m_PaillettePropertiesForm != null) && (dialogName == m_PaillettePropertiesForm.GetType().ToString()))
                {
                    // unlock dialog form only if dialog form open
                    ok = m_PaillettePropertiesForm.IsOpen;
                    // Same checks as LockDialog; a closed form keeps whatever IsLocked value it
                    // last had.
                    if(ok == true)
                        m_PaillettePropertiesForm.IsLocked = false;
                }
                else
                {
                    // unlock dialog form failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }
        
        #region Print_Form
        /// <summary>
        /// Runs DoPrintReport on the stored print form and returns 1. It returns 0 when no print
        /// form has been shown, when the name is not "M3PrintForms.PrintForm", or when the call
        /// throws. The form is the one kept from the last ShowModalDialog, which may already be
        /// closed.
        /// </summary>
        public int ExecutePrint(string dialogName)
        {
            bool ok = true;
            try
            {
                if ((m_PrintForm != null) && (dialogName == m_PrintForm.GetType().ToString()))
                {
                    m_PrintForm.DoPrintReport();
                }
                else
                {
                    // print failure
                    ok = false;                          
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return Convert.ToInt32(ok);
        }
        #endregion

        /// <summary>
        /// Forwards to the stored form's ResetSettings and does nothing when no properties form has
        /// been shown. There is no try block, so exceptions from the form reach the COM caller.
        /// </summary>
        public void ResetSettingsPaillForm()
        {
            if (m_PaillettePropertiesForm != null)
            {
                m_PaillettePropertiesForm.ResetSettings();
            }       
        }

        /// <summary>
        /// Passes check and enabled straight to the form's SetbtnInclination, and a null field
        /// makes it a no-op. Like ResetSettingsPaillForm, it neither returns a status nor catches
        /// exceptions.
        /// </summary>
        public void SetbtnInclination_FormPaillProp(bool check, bool enabled)
        {
            if (m_PaillettePropertiesForm != null)
            {
                m_PaillettePropertiesForm.SetbtnInclination(check, enabled);
            }       
        }
        #endregion

        #region Events
        /// <summary>
        /// Each handler below matches the forms' NotifyHandler signature, receives the sending form
        /// as dialogObject and forwards its type name together with a fixed description.
        /// </summary>
        [ComVisible(false)]
        private void ApplyDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                // The name comes from the sender's runtime type, so a form derived from one of
                // these classes would be reported under its own full name.
                string dialogName        = dialogObject.GetType().ToString();
                string eventDescription  = "Apply";
                DialogEvent(dialogName, eventDescription);
            }
        }

        [ComVisible(false)]
        private void EscapeDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                string dialogName        = dialogObject.GetType().ToString();
                string eventDescription  = "Escape";
                DialogEvent(dialogName, eventDescription);
            }
        }

        [ComVisible(false)]
        private void Changed_ValueDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                string dialogName        = dialogObject.GetType().ToString();
                string eventDescription  = "Changed_Value";
                DialogEvent(dialogName, eventDescription);
            }
        }

        [ComVisible(false)]
        private void ClosingDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                string dialogName        = dialogObject.GetType().ToString();
                string eventDescription  = "Closing";
                DialogEvent(dialogName, eventDescription);
            }
        }

        [ComVisible(false)]
        private void Insert_InclDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                string dialogName        = dialogObject.GetType().ToString();
                string eventDescription  = "Insert_Inclination";
                DialogEvent(dialogName, eventDescription);
            }
        }

        [ComVisible(false)]
        private void PreviewDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                // The type test drops the notification silently for any sender that is not a
                // PrintForm, so only print forms produce "Preview".
                if (dialogObject is PrintForm)
                {
                    string dialogName        = dialogObject.GetType().ToString();
                    string eventDescription  = "Preview";
                    DialogEvent(dialogName, eventDescription);
                }
            }
        }

        [ComVisible(false)]
        private void PrintDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                // Same filter as the preview handler; "Print" is raised only for PrintForm
                // senders.
                if (dialogObject is PrintForm)
                {
                    string dialogName        = dialogObject.GetType().ToString();
                    string eventDescription  = "Print";
                    DialogEvent(dialogName, eventDescription);
                }
            }
        }

        [ComVisible(false)]
        private void UpdateRepDialogEvent(object dialogObject)
        {
            if (DialogEvent != null)
            {
                // Same filter again; "UpdateReport" is raised only for PrintForm senders, and
                // nothing is raised when DialogEvent has no subscribers.
                if (dialogObject is PrintForm)
                {
                    string dialogName        = dialogObject.GetType().ToString();
                    string eventDescription  = "UpdateReport"; 
                    DialogEvent(dialogName, eventDescription);
                }
            }
        }
        #endregion


    }
}
