using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace M3ComInterface
{
    /// <summary>
    /// IUnknown-only, so clients bind by vtable slot in declaration order. Inserting, removing or
    /// reordering members shifts every later slot and breaks compiled clients, so new members go at
    /// the end. The Guid identifies this interface to COM, so a changed layout needs a new Guid.
    /// Most members take a dialog name from the list in their summaries. They return an int whose
    /// sign reports the dialog state: negative for closed, zero for hidden, positive for displayed.
    /// IsOpenDialog and IsLockedDialog return bool. Without a MarshalAs attribute, bool parameters
    /// and results of COM interface methods marshal as VARIANT_BOOL, where true is -1. String
    /// parameters cross as BSTR. ResetSettingsPaillForm and SetbtnInclination_FormPaillProp return
    /// nothing, so a caller gets no status from them.
    /// </summary>
    [Guid("DA890422-08A3-48ad-A343-29661233C517"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ComVisible(true)]
    /// <summary>
    /// Interface to handle the dialogs
    /// </summary>
    public interface M3IComDialog
    {
        /// <summary>
        /// Show a dialog in modal mode
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int ShowModalDialog(string dialogName);

        /// <summary>
        /// Show dialog in non-modal mode
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int ShowModelessDialog(string dialogName, int handle, bool reset);

        /// <summary>
        /// Moves and positioned the dialog manager in a specified location
        /// </summary>
        /// <param name="PosX">Position X</param>
        /// <param name="PosY">Position Y</param>
        /// <param name="SizeX">Size X</param>
        /// <param name="SizeY">Size Y</param>
        /// <returns>
        /// dialogName negative number, the dialog is closed,
        /// dialogName cero, the dialog is hidden,
        /// dialogName positive number, the dialog is displayed</returns>
        int MovePropertiesDialog(int PosX, int PosY, int SizeX, int SizeY);
        
        /// <summary>
        /// Close a dialog
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int CloseDialog(string dialogName);

        /// <summary>
        /// Updates the data displayed in the dialogs without restarting it
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <param name="isMaintainingTabPosition">If true, the tab being selected by end user is maintained.</param>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int RefreshDialogData(string dialogName, bool isMaintainingTabPosition);

        /// <summary>
        /// indicates whether a particular dialog is open
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>true if the dialog is open, otherwise, false</returns>
        bool IsOpenDialog(string dialogName);

        /// <summary>
        /// indicates whether a particular dialog is locked
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>true if the dialog is locked, otherwise, false</returns>
        bool IsLockedDialog(string dialogName);

        /// <summary>
        /// Locks a particular dialog
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int LockDialog(string dialogName);

        /// <summary>
        /// Unlocks a particular dialog
        /// </summary>
        /// <param name="dialogName">Dialog name (ShwRig, ShwSpdPars, ShwProdPropPap, ShwPrtNxt, ModRig, NewPap, OebPrcPars, Precorr, OpenFile, SaveAs)</param>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int UnlockDialog(string dialogName);

        /// <summary>
        /// Print all forms of all dialogs expect selected server side print
        /// </summary>
        /// <returns>
        /// dialogName < 0, the dialog is closed
        /// dialogName = 0, the dialog is hidden
        /// dialogName > 0, the dialog is displayed
        /// </returns>
        int ExecutePrint(string dialogName);

        /// <summary>
        /// Reset settings form Pailllette Dialog
        /// </summary>
        void ResetSettingsPaillForm();

        /// <summary>
        /// Set check and enable in button Inclination in Pailllette Dialog
        /// </summary>
        void SetbtnInclination_FormPaillProp(bool check, bool enabled);
    }
}
