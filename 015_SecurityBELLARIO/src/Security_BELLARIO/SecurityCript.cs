/*
 * Derives a 16-digit machine number from the processor ID and the first local disk's volume
 * serial. It then turns a key ID and that number into a 20-digit hexadecimal activation code with
 * Triple DES. SameLevel1 decrypts a block with a key held in the code and returns the result as
 * ASCII text. Every method reports failure through its Boolean result, and the ref string usually
 * carries the exception message. A showmessage.txt file under the roaming application data folder
 * turns on a trail of diagnostic message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;


namespace Security_BELLARIO
{
    /// <summary>
    /// Holds no state; each call builds its own WMI searchers and Triple DES provider.
    /// </summary>
    public class SecurityCript
    {

        /// <summary>
        /// Obtain the UNIQUE serial serNumber of the PC
        /// </summary>
        public Boolean GetSerialNumber(ref string SerialNumber)
        {
            Boolean Ret = true;
            Boolean showm = false;
            String SNError = String.Empty;

            // Only the presence of the file matters; its content is never read.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SelriRa\\showmessage.txt"))
            {
                showm = true;
            }

                        // obtain cpu serial number
            ulong lCPUSerNumb = 0;
            string CPUserNumb = string.Empty;
            try
            {
                ManagementObjectSearcher hdSN = new ManagementObjectSearcher
                ("select ProcessorId from Win32_Processor");
                foreach (ManagementObject obj in hdSN.Get())
                {
                    String ProcessorId = (String)obj["ProcessorId"];
                    byte[] data = System.Text.Encoding.ASCII.GetBytes(ProcessorId);
                    // Takes the ASCII bytes as hex with the dashes removed, then removes every
                    // "20" pair, which drops spaces. This string is used only by the overflow
                    // handler.
                    CPUserNumb = BitConverter.ToString(data).Replace("-", string.Empty).Replace("20", string.Empty);
                    // The ID is parsed as hex, and the last processor returned wins. Sixteen hex
                    // digits with the top bit set come out negative and wrap to a large ulong.
                    // More than sixteen digits throw OverflowException.
                    lCPUSerNumb = (ulong)Convert.ToInt64(ProcessorId, 16);

                }
            }

            catch (OverflowException)
            {
                // Keeps the first 10 hex digits of the ASCII-hex string, at most 40 bits, so the
                // value always fits. For example, an ID starting "ABCDE" keeps "4142434445".
                CPUserNumb = CPUserNumb.Remove(10);
                lCPUSerNumb = (ulong)Convert.ToInt64(CPUserNumb, 16);
            }

            catch (Exception ex)
            {
                if (showm)
                    MessageBox.Show(ex.Message);

                // Other failures, such as a non-hex ID or a failed query, leave lCPUSerNumb at 0.
                // They are only recorded for the final error text.
                SNError = "Error[1] " + ex.Message + "\n";
            }

            if (showm)
                MessageBox.Show("ProcessorID " + lCPUSerNumb.ToString()); 

            // Obtain the serial number of the hard disk HD
            ulong lHDSerNumb = 0;
            string HDSerNumb = string.Empty;

            if (Ret)
            {
                try
                {
                    ManagementObjectSearcher hdSN = new ManagementObjectSearcher
                       ("select * from Win32_LogicalDisk");
                    foreach (ManagementObject obj in hdSN.Get())
                    {
                        UInt32 type = (UInt32)obj["DriveType"];
                        if (showm)
                            MessageBox.Show("Drive Type " + type.ToString());

                        // DriveType 3 is a local disk. The first one that reports a volume serial
                        // is used, and the loop then stops.
                        if (type == 3)
                        {
                            string sN = (String)obj["VolumeSerialNumber"];
                            if (sN != null)
                            {
                                byte[] data = System.Text.Encoding.ASCII.GetBytes(sN);
                                HDSerNumb = BitConverter.ToString(data).Replace("-", string.Empty).Replace("20", string.Empty);
                                // Unlike the processor ID, this is parsed from the serial's
                                // ASCII-hex form. For example, "1234ABCD" becomes
                                // 0x3132333441424344, which is exactly 16 digits.
                                lHDSerNumb = (ulong)Convert.ToInt64(HDSerNumb, 16);
                                if (showm)
                                    MessageBox.Show("HDSerNumb:" + lHDSerNumb.ToString());

                                break;

                            }
                        }
                    }
                }

                catch (OverflowException)
                {
                    // Uses the same 10-digit fallback as for the processor.
                    HDSerNumb = HDSerNumb.Remove(10);
                    lHDSerNumb = (ulong)Convert.ToInt64(HDSerNumb, 16);
                    if (showm)
                        MessageBox.Show("HDSerNumb except:" + lHDSerNumb.ToString()); 
                }

                catch (Exception ex)
                {
                    if (showm)
                        MessageBox.Show(ex.Message);

                    SNError = SNError + "Error[2] " + ex.Message + "\n";
                }

                // alternative method
                if (HDSerNumb.Length == 0)
                {
                    if (showm)
                        MessageBox.Show("metdo alternativo");

                    // Reached when no local disk gave a serial or the query failed. The first
                    // fixed drive found through DriveInfo is queried instead.
                    try
                    {

                        String Drive = String.Empty; //since there can be many drives on a machine

                        //go through all drives on the machine and find the first hard drive 
                        DriveInfo[] max = DriveInfo.GetDrives();
                        foreach (DriveInfo di in max)
                        {
                            if (di.DriveType == DriveType.Fixed)
                            {
                                Drive = di.Name;
                                break;
                            }
                        }

                        //create a disk object referring to our choosen drive and try to access disk properties
                        ManagementObject disk = new ManagementObject
                           ("win32_logicaldisk.deviceid=\"" + Drive[0] + ":\"");

                        // The path holds only the drive letter, so C:\ gives
                        // win32_logicaldisk.deviceid="C:". With no fixed drive, Drive stays empty
                        // and indexing it throws into the general handler.
                        disk.Get();
                        String serNumber = disk["VolumeSerialNumber"].ToString();
                        byte[] data = System.Text.Encoding.ASCII.GetBytes(serNumber);
                        HDSerNumb = BitConverter.ToString(data).Replace("-", string.Empty).Replace("20", string.Empty);
                        lHDSerNumb = (ulong)Convert.ToInt64(HDSerNumb, 16);

                        if (showm)
                            MessageBox.Show(lHDSerNumb.ToString());
                    }

                    catch (OverflowException)
                    {
                        HDSerNumb = HDSerNumb.Remove(10);
                        lHDSerNumb = (ulong)Convert.ToInt64(HDSerNumb, 16);
                    }

                    catch (Exception ex)
                    {
                        if (showm)
                            MessageBox.Show(ex.Message);

                        // The disk failure ends the method only when the processor number is also
                        // 0. The collected errors are then shown even without the diagnostic file,
                        // the reason goes back in SerialNumber, and the result is false.
                        if (lCPUSerNumb == 0)
                        {

                            SNError = SNError + "Error[3] " + ex.Message + "\n";

                            MessageBox.Show(SNError);

                            SerialNumber = "HDSerNumb: " + ex.Message;
                            Ret = false;
                        }

                    }
                }

            }

            if (Ret)
            {
                // With a processor number, the result is the bitwise AND of both numbers. For
                // example, 0xF0 & 0x3C = 0x30, which is 48. A disk number of 0 gives "0", which
                // later pads to sixteen zeros.
                if (lCPUSerNumb > 0)
                {
                    SerialNumber = (lCPUSerNumb & lHDSerNumb).ToString();

                }

                else
                    if (lHDSerNumb > 0)
                        SerialNumber = lHDSerNumb.ToString();
                    else
                        SerialNumber = String.Empty;

                // The decimal string is cut to, or left-padded with zeros to, exactly 16
                // characters, and an empty string stays empty. For example, 48 becomes
                // 0000000000000048, and a 20-digit value keeps its first 16 digits.
                if (SerialNumber.Length > 16)
                {
                    SerialNumber = SerialNumber.ToString().Remove(16);
                }
                else if (SerialNumber.Length > 0)
                {
                    while (SerialNumber.Length < 16)
                    {
                        SerialNumber = "0" + SerialNumber;
                    }
                }
            }

            if (showm)
                MessageBox.Show("SerialNumber: " + SerialNumber);

            return Ret;

        }
         
        #region 3DES Encryption
        /// <summary>
        /// Activation code calculated from the key ID and the PC serial number
        /// </summary>
        /// <param name="SerialNumber">PC Serial number</param>
        /// <param name="ActCodeHex">Calculated Activation code</param>
        /// <returns>True if OK</returns>
        public Boolean CalculateActivationCode(String KeyID, String SerialNumber, Byte ApplicationType, ref String ActCodeHex)
        {
            Boolean Ret = true;
            Boolean showm = false;


            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SelriRa\\showmessage.txt"))
            {
                showm = true;
            }

            // generation of the key
            TripleDESCryptoServiceProvider Triple = null;
            ICryptoTransform enc = null;
            Byte[] inBlock = null;

            try
            {
                Triple = new TripleDESCryptoServiceProvider();

                String StringKey = KeyID;

                if (showm)
                    MessageBox.Show("KeySN: " + StringKey);

                String StringKey2 = StringKey; // copia
                int len = StringKey.Length;
                int j = 0;
                // The ID is repeated until it reaches the 16-byte key length, so "12345" becomes
                // "1234512345123451". Longer IDs are kept whole, so their length must itself be a
                // valid key size. An empty ID throws on indexing and is reported by the catch
                // below.
                while (StringKey.Length < 16)
                {
                    if (j >= len)
                        j = 0;

                    StringKey += StringKey2[j++];
                }

                 if (showm)
                    MessageBox.Show("KeySN: " + StringKey);


                inBlock = System.Text.Encoding.ASCII.GetBytes(StringKey);

                if (showm)
                {
                    MessageBox.Show("KeyCrypt: " + BitConverter.ToString(inBlock));
                    MessageBox.Show("KeyCrypt len " + inBlock.Length.ToString());
                }

                // For a weak key, the padding is rebuilt by walking backwards from the last
                // character. Index 0 is never appended because j resets to len-1 when it reaches
                // 0, so "12345" becomes "1234554325432543".
                if (TripleDESCryptoServiceProvider.IsWeakKey(inBlock))
                {
                    if (showm)
                        MessageBox.Show("KeyCrypt debole");

                    StringKey = StringKey2;
                    j = len - 1;
                    while (StringKey.Length < 16)
                    {
                        if (j == 0)
                            j = len - 1;

                        StringKey += StringKey2[j--];
                    }

                    inBlock = System.Text.Encoding.ASCII.GetBytes(StringKey);

                    if (showm)
                    {
                        MessageBox.Show("KeyCrypt: " + BitConverter.ToString(inBlock));
                        MessageBox.Show("KeyCrypt len " + inBlock.Length.ToString());
                    }

                    if (TripleDESCryptoServiceProvider.IsWeakKey(inBlock))
                        MessageBox.Show("CalculateActivationCode --- KeyCrypt debole");
                }


                string Truncatedserial = String.Empty;
                // The IV takes the first 8 characters of the ID, the Triple DES block size, or
                // repeats a shorter ID to 8. For example, "12345" gives "12345123".
                if (len > 8)
                {
                    Truncatedserial = StringKey2.Remove(8);
                }
                else
                {
                    Truncatedserial = StringKey2;

                    j = 0;
                    while (Truncatedserial.Length < 8)
                    {
                        if (j >= len)
                            j = 0;

                        Truncatedserial += StringKey2[j++];
                    }
                }

                if (showm)
                    MessageBox.Show("KeySNTrunc: " + Truncatedserial);

                Byte[] btIV2 = System.Text.Encoding.ASCII.GetBytes(Truncatedserial);

                if (showm)
                {
                    MessageBox.Show("IVCrypt: " + BitConverter.ToString(btIV2));
                    MessageBox.Show("IVCrypt len " + btIV2.Length.ToString());
                }

                // The provider keeps its defaults, so this encryptor uses CBC mode with PKCS7
                // padding.
                enc = Triple.CreateEncryptor(inBlock, btIV2);

                if (showm)
                {
                    MessageBox.Show("-1-");
                }

            }
            catch (Exception ex)
            {
                ActCodeHex = ex.Message;
                Ret = false;
            }

            if (Ret)
                try
                {

                    int i = 0;
                    // With PKCS7 padding, input under 8 bytes gives 16 hex digits and 8 to 15
                    // bytes give 32. A short serial therefore grows one character at a time, taken
                    // from its own start, so "123" becomes "12312312" before the loop ends. Only
                    // the local copy of the serial changes, and an empty serial throws on
                    // indexing.
                    do
                    {
                        Byte[] encBlock = System.Text.Encoding.ASCII.GetBytes(SerialNumber);
                        Byte[] outBlock = enc.TransformFinalBlock(encBlock, 0, encBlock.Length);
                        ActCodeHex = BitConverter.ToString(outBlock).Replace("-", string.Empty);

                        if (showm)
                            MessageBox.Show("ActCodeHex: " + ActCodeHex); 

                        if (ActCodeHex.Length < 24)
                            SerialNumber += SerialNumber[i++];

                    } while (ActCodeHex.Length < 24);

                    // Cuts the code to 20 hex digits by application type. With 32 digits, the
                    // first branch keeps digits 1–20, the second keeps 13–32, and any other type
                    // keeps 3–22.
                    if (ApplicationType == (Byte)AppType.BellarioAES)
                        ActCodeHex = ActCodeHex.Remove(20);
                    else if (ApplicationType == (Byte)AppType.BellarioBluAES)
                    {
   
                        int len = ActCodeHex.Length;
                        ActCodeHex = ActCodeHex.Remove(0, len - 20);
                    }
                    else
                    {
                        ActCodeHex = ActCodeHex.Remove(0, 2);
                        ActCodeHex = ActCodeHex.Remove(20);
                    }

                }
                catch (Exception ex)
                {
                    ActCodeHex = ex.Message;
                    Ret = false;
                }

            return Ret;
        }

        /// <summary>
        /// Activation code calculated from the key ID and the PC serial number
        /// </summary>
        /// <param name="SerialNumber">PC Serial number</param>
        /// <param name="ActCodeHex">Calculated Activation code</param>
        /// <returns>True if OK</returns>
        public Boolean CalculateActivationCode(UInt64 KeyID, String SerialNumber, Byte ApplicationType, ref String ActCodeHex)
        {
            // The numeric ID is used through its decimal digits, so 42 behaves exactly like the
            // string "42".
            return CalculateActivationCode(KeyID.ToString(), SerialNumber, ApplicationType, ref ActCodeHex);
        }


        /// <summary>
        /// Decryption Routine
        /// </summary>
        /// <param name="inBlock2">Encrypted DataBlock</param>
        /// <param name="Output">DataBlock Decripted as ASCII text</param>
        /// <returns>True if OK</returns>
        public Boolean SameLevel1(Byte[] inBlock2, ref String Output)
        {
            Boolean Ret = true;




            // generation of the key
            TripleDESCryptoServiceProvider Triple = null;
            ICryptoTransform enc = null;
            Byte[] inBlock = null;

            try
            {
                Triple = new TripleDESCryptoServiceProvider();
                // The key is a fixed 16-character literal and the IV is its first 8 characters, so
                // both are the same on every call.
                String StringKey = "PLACEHOLDER_KEY_";
                inBlock = System.Text.Encoding.ASCII.GetBytes(StringKey);
                String StringIV = StringKey.Remove(8);
                Byte[] btIV2 = System.Text.Encoding.ASCII.GetBytes(StringIV);
                enc = Triple.CreateDecryptor(inBlock, btIV2);
                // Decrypts the whole buffer in one call, so inBlock2 must be whole 8-byte blocks
                // with valid padding. Any failure sets the result to false and leaves Output
                // unchanged.
                Byte[] resultArray = enc.TransformFinalBlock(inBlock2, 0, inBlock2.Length);


                // ASCII
                Output = System.Text.Encoding.ASCII.GetString(resultArray);

            }
            catch (CryptographicException CryEx)
            {
                Ret = false;

            }
            catch (UnauthorizedAccessException UnaEx)
            {
                Ret = false;
            }
            catch (Exception Ex)
            {
                Ret = false;
            }

            return Ret;
        }

        #endregion 3DES Encryption
    }
}
