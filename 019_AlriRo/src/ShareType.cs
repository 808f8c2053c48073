/*
 * Kinds of network share as flag values, with Special in the top bit.
 */
using System;
using System.Windows.Forms;


namespace AlriRo
{
      [Flags]
      public enum ShareType
      {
        Disk = 0x00,
        Printer = 0x01,
        Device = 0x02,
        IPC = 0x03,
        Special = unchecked((int)0x80000000)
    }
}
