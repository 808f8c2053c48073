using System;
using System.Windows.Forms;
using System.Collections.Generic;

using M3XmlDataManager;
using M3CustomControls.Properties;

namespace M3CustomControls
{
    /// <summary>
    /// Class that manages wrong control properties
    /// </summary>
    public class CtrlErrorManager
    {
        private LanguageManager m_LanguageManager;

        public LanguageManager LanguageManager
        {
            get { return this.m_LanguageManager; }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public CtrlErrorManager()
        {
            m_LanguageManager = new LanguageManager(Resources.ResourceManager, CtrlResourceManager.CTRLERRORMANAGER_BASE_RESOURCE);
        }

        /// <summary>
        /// Indicates if control has valid properties
        /// </summary>
        /// <param name="ctrl">Control to study</param>
        /// <returns>True if control is valid</returns>
        public bool IsValidControl(Control ctrl)
        {
            bool res = true;

            // An empty text is an error only for mandatory XmlComboBox, XmlNumericUpDown and
            // XmlTextBox; other controls always pass.
            if (String.IsNullOrEmpty(ctrl.Text))
            {
                if (ctrl is XmlComboBox) res = !((XmlComboBox)ctrl).IsMandatory;
                else if (ctrl is XmlNumericUpDown) res = !((XmlNumericUpDown)ctrl).IsMandatory;
                else if (ctrl is XmlTextBox) res = !((XmlTextBox)ctrl).IsMandatory;
            }

            // A numeric box can show text while its value is null, so the null flag is checked too
            // and ANDed into the result.
            if (ctrl is XmlNumericUpDown)
            {
                if (((XmlNumericUpDown)ctrl).IsNullValue)
                {
                    res &= !((XmlNumericUpDown)ctrl).IsMandatory;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns a list of wrong controls in the collection
        /// </summary>
        /// <param name="ctrlCollection">Collection of controls</param>
        /// <returns>List of wrong controls</returns>
        public List<Control> GetWrongControlsList(Control.ControlCollection ctrlCollection)
        {
            List<Control> ctrlList = new List<Control>();

            // Only TabControl pages and GroupBox children are searched; controls inside other
            // containers, such as panels, are checked as single controls, not searched.
            foreach (Control ctrl in ctrlCollection)
            {
                // if control is a container, check the properties of its child elements
                if (ctrl is TabControl)
                {
                    // Every page is searched, not only the visible one, so errors on hidden tabs
                    // are found.
                    foreach (TabPage tabPage in ((TabControl)ctrl).TabPages)
                    {
                        List<Control> wrongCtrlList = new List<Control>();
                        wrongCtrlList = GetWrongControlsList(tabPage.Controls);
                        // add its found wrong controls to the main list
                        ctrlList.AddRange(wrongCtrlList);
                    }
                }
                else if (ctrl is GroupBox)
                {
                    List<Control> wrongCtrlList = new List<Control>();
                    wrongCtrlList = GetWrongControlsList(ctrl.Controls);
                    // add its found wrong controls to the main list
                    ctrlList.AddRange(wrongCtrlList);
                }
                // else, check the control parameters
                else if (!IsValidControl(ctrl))
                {
                    ctrlList.Add(ctrl);
                }
            }

            return ctrlList;
        }

        /// <summary>
        /// Indicates if there are controls with wrong properties in collection
        /// </summary>
        /// <param name="ctrlCollection">Collection of controls</param>
        /// <returns>True if controls are correct</returns>
        public bool IsCorrectControlsList(Control.ControlCollection ctrlCollection, ErrorProvider errProvider)
        {
            bool isCorrect = true;
            // Clears marks from an earlier check so fixed controls lose their error icon.
            errProvider.Clear();

            List<Control> ctrlList = new List<Control>();
            ctrlList = GetWrongControlsList(ctrlCollection);

            isCorrect = (ctrlList.Count == 0);

            if (!isCorrect)
            {
                // mark wrong controls in error provider
                for (int i = 0; i < ctrlList.Count; i++)
                {
                    Control ctrl = ctrlList[i];

                    // Only the first wrong control, in collection order, has its tab brought
                    // forward.
                    if (i == 0)
                    {
                        // select first wrong control
                        ShowWrongControl(ctrl);
                    }

                    // All wrong controls get the same message, resource index 0 of this class's
                    // base.
                    errProvider.SetError(ctrl, m_LanguageManager.GetResourceString(0));
                }
            }

            return isCorrect;
        }

        /// <summary>
        /// Shows error in control
        /// </summary>
        /// <param name="ctrl">Control to show</param>
        public void ShowWrongControl(Control ctrl)
        {
            Control ctrlParent = ctrl.Parent;

            // Walks up parents until a Form; a control with no Form ancestor reaches a null
            // parent, which is not a Form, so the walk goes on past it.
            bool isContainer = !(ctrlParent is Form);
            if (isContainer)
            {
                // Selects each enclosing tab on the way up, so nested tabs all open down to the
                // control.
                if ((ctrlParent is TabPage) && (ctrlParent.Parent is TabControl))
                {
                    ((TabControl)ctrlParent.Parent).SelectedTab = (TabPage)ctrlParent;
                    ShowWrongControl(ctrlParent.Parent);
                }
                else
                {
                    ShowWrongControl(ctrlParent);
                }
            }
        }

        private bool IsMandatoryControl(Control ctrl)
        {
            bool res = false;

            if (ctrl is XmlComboBox) res = ((XmlComboBox)ctrl).IsMandatory;
            else if (ctrl is XmlNumericUpDown) res = ((XmlNumericUpDown)ctrl).IsMandatory;
            else if (ctrl is XmlTextBox) res = ((XmlTextBox)ctrl).IsMandatory;

            return res;
        }
    }
}
