namespace FocusPrintForms
{
    /// <summary>
    /// The print dialog that 011 opens for a Focus design: 025's M3PrintForms.PrintForm under the name 011 uses. 011
    /// always passes false (not a Millennium design); 025's form has one layout for both, so the flag changes nothing.
    /// </summary>
    public class PrintForm : M3PrintForms.PrintForm
    {
        public PrintForm(bool isM3) : base() { }
    }
}
