/*
 * Share kinds take implicit values 0 to 3, and Special sets only the top bit.
 */
using System;

namespace Archive_SelriRa {
    [Flags]
    public enum ShareType {
        Disk,
        Printer,
        Device,
        IPC,
        Special = -2147483648
    }
}
