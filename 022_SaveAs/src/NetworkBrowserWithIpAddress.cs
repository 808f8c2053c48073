/*
 * Scans the local IPv4 subnet by taking the machine's first IPv4 address and dropping its last
 * number. It then starts one IpAddressRange per block of IP_RANGE addresses from 1 to 255, each on
 * its own thread. Each range's completion event triggers a recount of finished ranges, and
 * IsFullChecked becomes true once that count reaches the total. StartScanNetworkComputers first
 * stops any earlier scan through KillThreads. If no local address is found, the total becomes zero
 * and IsFullChecked is set at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace SaveAs
{
    public class NetworkBrowserWithIpAddress
    {
        /// <summary>
        /// With 4 addresses per range, the start loop uses 1, 5, …, 253, which makes 64 ranges and
        /// threads. The last range covers only 253 to 255 because CheckIpRange caps at 255.
        /// </summary>
        private const int IP_RANGE = 4;

        /// <summary>
        /// Written from the range threads inside the completion handler.
        /// </summary>
        private int _IpAddressRangesCompletedCount;
        private int _IpAddressRangesTotalCount;

        private bool _IsFullChecked;

        private List<IpAddressRange> _IpAddressRangesList;
        private List<Thread> _IpAddressRangesThreadsList;

        private bool _IsThreadsStopped;

        public int IpAddressRangesCompletedCount
        {
            get
            {
                return _IpAddressRangesCompletedCount;
            }
            set
            {
                _IpAddressRangesCompletedCount = value;
            }
        }

        public int IpAddressRangesTotalCount
        {
            get
            {
                return _IpAddressRangesTotalCount;
            }
            set
            {
                _IpAddressRangesTotalCount = value;
            }
        }

        public bool IsFullChecked
        {
            get
            {
                return _IsFullChecked;
            }
            set
            {
                _IsFullChecked = value;
            }
        }

        public List<IpAddressRange> IpAddressRangesList
        {
            get
            {
                return _IpAddressRangesList;
            }
            set
            {
                _IpAddressRangesList = value;
            }
        }



        public NetworkBrowserWithIpAddress()
        {
            _IpAddressRangesCompletedCount = 0;
            _IpAddressRangesTotalCount = 0;

            _IsFullChecked = false;

            _IsThreadsStopped = false;

            _IpAddressRangesThreadsList = new List<Thread>();
            _IpAddressRangesList = new List<IpAddressRange>();
        }



        public void StartScanNetworkComputers()
        {
            _IpAddressRangesCompletedCount = 0;
            // ceil(255 / 4.0) = ceil(63.75) = 64. This must match the number of ranges the loop
            // creates, or the completion test never succeeds.
            _IpAddressRangesTotalCount = (int)Math.Ceiling(255 / (double)IP_RANGE);

            _IsFullChecked = false;

            // Stops the threads of the previous scan while the old lists are still in place. The
            // stop flag is set here and cleared on the next line.
            KillThreads();
            _IsThreadsStopped = false;

            _IpAddressRangesThreadsList = new List<Thread>();
            _IpAddressRangesList = new List<IpAddressRange>();

            var ip = LocalIPAddress();
            var isStarted = (ip != null) && (_IpAddressRangesTotalCount != 0);
            if(isStarted)
            {
                var ipAddress = ip.ToString();
                var dotPos = ipAddress.LastIndexOf('.');
                isStarted = dotPos != -1;
                if(isStarted)
                {
                    // Keeps the trailing dot, which IpAddressRange joins directly to each last
                    // number.
                    var ipPrefix = ipAddress.Substring(0, dotPos + 1);
                    for(var startRangeIp = 1; startRangeIp <= 255; startRangeIp += IP_RANGE)
                    {
                        if(_IsThreadsStopped)
                        {
                            isStarted = false;
                            break;
                        }

                        var ipRange = new IpAddressRange(ipPrefix, startRangeIp, IP_RANGE);
                        ipRange.NotifyCheckCompleted += new IpAddressRange.NotifyCheckCompletedHandler(IpRange_NotifyCheckCompleted);
                        // Locked because the completion handler, running on range threads,
                        // enumerates this list under the same lock.
                        lock(_IpAddressRangesList) _IpAddressRangesList.Add(ipRange);

                        if(_IsThreadsStopped)
                        {
                            isStarted = false;
                            break;
                        }

                        var thread = new Thread(ipRange.CheckIpRange);
                        _IpAddressRangesThreadsList.Add(thread);
                        thread.Start();
                    }
                }
            }

            if(!isStarted)
            {
                _IpAddressRangesTotalCount = 0;
                _IsFullChecked = true;
            }
        }

        public void KillThreads()
        {
            _IsThreadsStopped = true;

            // The range flags are set first so each loop can exit at its next check. The threads
            // are then aborted, and the caller spins until every thread has ended.
            foreach(var ipRange in _IpAddressRangesList) ipRange.KillThread();

            foreach(var thread in _IpAddressRangesThreadsList) thread.Abort();

            foreach(var thread in _IpAddressRangesThreadsList) while(thread.IsAlive) { ; }
        }

        private void IpRange_NotifyCheckCompleted()
        {
            // A local copy, so the lock and the count use the same list even if a new scan
            // replaces the field.
            var ipAddressRangesList = _IpAddressRangesList;
            // Recounts instead of incrementing. Each range sets IsCheckComplete before raising the
            // event, so the range that raised it is included.
            lock(ipAddressRangesList) _IpAddressRangesCompletedCount = ipAddressRangesList.Where(item => item.IsCheckComplete).Count();
            // Stopped ranges never raise the event, so after KillThreads this count may never
            // reach the total.
            if(_IpAddressRangesCompletedCount == _IpAddressRangesTotalCount) _IsFullChecked = true;
        }

        private IPAddress LocalIPAddress()
        {
            // Null here leads StartScanNetworkComputers to report a finished scan with nothing
            // found.
            if(!NetworkInterface.GetIsNetworkAvailable()) return null;

            var host = Dns.GetHostEntry(Dns.GetHostName());
            // Only the first IPv4 address is used, so on a machine with several adapters only that
            // address's subnet is scanned. The result is null when the host entry has no IPv4
            // address.
            return host.AddressList.FirstOrDefault(ip => (ip.AddressFamily == AddressFamily.InterNetwork));
        }
    }
}
