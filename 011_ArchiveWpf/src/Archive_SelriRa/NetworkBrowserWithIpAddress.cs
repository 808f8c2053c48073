/*
 * Scans the local IPv4 subnet for hosts with disk shares. It splits last-octet values 1 to 255
 * into slices of IP_RANGE and runs one IpAddressRange per slice on its own thread.
 * StartScanNetworkComputers stops any previous scan, takes the prefix from the local address and
 * starts the threads. Each range's completion event reaches IpRange_NotifyCheckCompleted, which
 * recounts finished ranges and forwards the range to IpAddressRangeCompleted subscribers.
 * _IpAddressRangesLock guards the two lists, which the start loop, KillThreads and the worker
 * callbacks all touch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace Archive_SelriRa
{
    public class NetworkBrowserWithIpAddress
    {
        public delegate void IpAddressRangeCompletedHandler(IpAddressRange ipRange);
        /// <summary>
        /// Raised once per finished range that was not stopped, on that range's worker thread.
        /// </summary>
        public event IpAddressRangeCompletedHandler IpAddressRangeCompleted;

        /// <summary>
        /// 255 divided by 4 rounds up to 64 ranges, and the start loop also creates 64 (starting at
        /// 1, 5, ..., 253), so the completed count can reach the total.
        /// </summary>
        private const int IP_RANGE = 4;

        private int _IpAddressRangesCompletedCount;
        private int _IpAddressRangesTotalCount;
        /// <summary>
        /// Turns true when every range has reported, or at once when the scan could not start.
        /// </summary>
        private bool _IsFullChecked;
        private bool _IsRunning;
        private List<IpAddressRange> _IpAddressRangesList;
        private List<Thread> _IpAddressRangesThreadsList;
        private bool _IsThreadsStopped;
        private readonly object _IpAddressRangesLock = new object();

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

        public bool IsRunning
        {
            get
            {
                return _IsRunning;
            }
            set
            {
                _IsRunning = value;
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
            _IsRunning = false;
            _IsFullChecked = false;
            _IsThreadsStopped = false;
            _IpAddressRangesThreadsList = new List<Thread>();
            _IpAddressRangesList = new List<IpAddressRange>();
        }

        public void StartScanNetworkComputers()
        {
            _IpAddressRangesCompletedCount = 0;
            _IpAddressRangesTotalCount = (int)Math.Ceiling((double)255 / IP_RANGE);
            _IsFullChecked = false;
            // The previous scan is stopped and waited for before the lists are replaced.
            // KillThreads sets the stop flag and clears IsRunning, and the next two lines undo
            // both.
            KillThreads();
            _IsRunning = true;
            _IsThreadsStopped = false;
            _IpAddressRangesThreadsList = new List<Thread>();
            _IpAddressRangesList = new List<IpAddressRange>();
            // Null when no network is available or no IPv4 address is found, which ends the scan
            // at once.
            IPAddress localIPAddress = LocalIPAddress();
            bool bOk = (localIPAddress != null);
            if (bOk)
            {
                bOk = (_IpAddressRangesTotalCount != 0);
            }
            if (bOk)
            {
                string localIP4Str = localIPAddress.ToString();
                int pos = localIP4Str.LastIndexOf('.');
                bOk = (pos != -1);
                if (bOk)
                {
                    // The prefix keeps everything up to and including the last dot, so each range
                    // only appends its octet.
                    string strIpPrefix = localIP4Str.Substring(0, pos + 1);
                    for (int startIp4 = 1; startIp4 <= 255; startIp4 += IP_RANGE)
                    {
                        // A KillThreads call from another thread during this loop ends it. Ranges
                        // already started stay in the lists, and the failure path below resets the
                        // counts.
                        if (_IsThreadsStopped)
                        {
                            bOk = false;
                            break;
                        }
                        IpAddressRange ipRange = new IpAddressRange(strIpPrefix, startIp4, IP_RANGE);
                        ipRange.NotifyCheckCompleted += new IpAddressRange.NotifyCheckCompletedHandler(IpRange_NotifyCheckCompleted);
                        lock (_IpAddressRangesLock)
                        {
                            _IpAddressRangesList.Add(ipRange);
                        }
                        if (_IsThreadsStopped)
                        {
                            bOk = false;
                            break;
                        }
                        Thread newThread = new Thread(ipRange.CheckIpRange);
                        lock (_IpAddressRangesLock)
                        {
                            _IpAddressRangesThreadsList.Add(newThread);
                        }
                        newThread.Start();
                    }
                }
            }
            if (!bOk)
            {
                // On failure the total becomes 0 and the scan reads as fully checked and not
                // running, so a caller polling these flags stops waiting.
                _IpAddressRangesTotalCount = 0;
                _IsFullChecked = true;
                _IsRunning = false;
            }
        }

        public void KillThreads()
        {
            _IsThreadsStopped = true;
            // A stop from another thread can come while the start loop still adds to both lists,
            // so they are read under the lock and the threads are stopped from a copy.
            Thread[] rangeThreads = null;
            lock (_IpAddressRangesLock)
            {
                if (_IpAddressRangesList != null)
                {
                    foreach (IpAddressRange ipRange in _IpAddressRangesList)
                    {
                        ipRange.KillThread();
                    }
                }
                if (_IpAddressRangesThreadsList != null)
                {
                    rangeThreads = _IpAddressRangesThreadsList.ToArray();
                }
            }
            if (rangeThreads != null)
            {
                foreach (Thread rangeThread in rangeThreads)
                {
                    // Every worker is aborted first; the loop below then spins until each has
                    // ended, so this call blocks until no worker is alive.
                    rangeThread.Abort();
                }
                foreach (Thread rangeThread in rangeThreads)
                {
                    while (rangeThread.IsAlive) { }
                }
            }
            _IsRunning = false;
        }

        private void IpRange_NotifyCheckCompleted(IpAddressRange ipRange)
        {
            lock (_IpAddressRangesLock)
            {
                // The count is recomputed from each range's IsCheckComplete flag instead of being
                // incremented.
                _IpAddressRangesCompletedCount = (from item in _IpAddressRangesList where (item.IsCheckComplete == true) select item).Count();
            }
            // Compared outside the lock; it reaches the total once all 64 ranges have finished.
            bool IsCompleted = (_IpAddressRangesCompletedCount == _IpAddressRangesTotalCount);
            if (IsCompleted)
            {
                // IsFullChecked is set before subscribers are notified and IsRunning is cleared
                // only after, so a handler for the last range already sees full completion while
                // the scan still reads as running.
                _IsFullChecked = true;
            }
            if (IpAddressRangeCompleted != null)
            {
                IpAddressRangeCompleted(ipRange);
            }
            if (IsCompleted)
            {
                _IsRunning = false;
            }
        }

        private IPAddress LocalIPAddress()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return null;
            }
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            // Takes the first InterNetwork (IPv4) address from this machine's own host entry;
            // FirstOrDefault yields null when there is none.
            return host.AddressList.FirstOrDefault(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
        }
    }
}
