/*
 * Lists the shares of a computer through the Windows NetShareEnum call at info level 1. GetShares
 * asks for the whole list in one buffer, walks the SHARE_INFO_1 records in it into Share objects,
 * then gives the buffer back with NetApiBufferFree. Each Share keeps the server name it was read
 * from, so ToString can build its \\server\name path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Archive_SelriRa
{
    /// <summary>
    /// One shared resource of a computer; ToString gives its UNC path (\\server\name).
    /// </summary>
    public class Share
    {
        public string Server { get; private set; }
        public string NetName { get; private set; }
        public string Remark { get; private set; }
        public ShareType ShareType { get; private set; }

        public Share(string server, string netName, string remark, ShareType shareType)
        {
            Server = server;
            NetName = netName;
            Remark = remark;
            ShareType = shareType;
        }

        public override string ToString()
        {
            return @"\\" + Server + @"\" + NetName;
        }
    }

    /// <summary>
    /// The shared resources of a computer, read through NetShareEnum (netapi32, level 1).
    /// </summary>
    public class ShareCollection : List<Share>
    {
        /// <summary>
        /// Sequential Unicode layout matches the native record, so PtrToStructure reads the name
        /// pointer, the type and the remark pointer in that order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHARE_INFO_1
        {
            public string shi1_netname;
            public uint shi1_type;
            public string shi1_remark;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen,
            out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// Null when the computer can't be asked (not found, no rights, or no netapi32 on this system).
        /// </summary>
        public static ShareCollection GetShares(string server)
        {
            try
            {
                IntPtr buffer;
                int entriesRead, totalEntries, resumeHandle = 0;
                // Level 1 with a preferred length of -1 asks for every entry in one call. Any
                // nonzero status gives null, and resumeHandle stays 0 because only one call is
                // made.
                if (NetShareEnum(server, 1, out buffer, -1, out entriesRead, out totalEntries, ref resumeHandle) != 0)
                {
                    return null;
                }
                ShareCollection shares = new ShareCollection();
                int size = Marshal.SizeOf(typeof(SHARE_INFO_1));
                for (int i = 0; i < entriesRead; i++)
                {
                    // The records lie back to back, so entry i starts at buffer plus i times size;
                    // with a size of 24, entry 2 starts 48 bytes in.
                    SHARE_INFO_1 info = (SHARE_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SHARE_INFO_1));
                    shares.Add(new Share(server, info.shi1_netname, info.shi1_remark, (ShareType)info.shi1_type));
                }
                NetApiBufferFree(buffer);
                return shares;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
