namespace FocusPrintForms
{
    /// <summary>
    /// The print dialog that 011 opens for a Focus design: 025's M3PrintForms.PrintForm under the name 011 uses.
    /// </summary>
    public class PrintForm : M3PrintForms.PrintForm
    {
        public PrintForm(bool isM3) : base() { }
    }
}
