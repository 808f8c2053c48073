/*
 * Probes a run of addresses that share one prefix and differ only in the last number, on the
 * calling thread. For each address it pings, resolves the host name and lists its shares; the
 * address is marked available only when a Disk-type share is found. Each CheckIpRange call
 * rebuilds IpPropertiesList, so set the prefix, start and count through a constructor or SetData
 * first. KillThread sets a flag that the loop checks between steps, so a blocking ping or lookup
 * already running finishes first. The completion event fires only when the scan was not stopped.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace SaveAs
{
    public class IpAddressRange
    {
        /// <summary>
        /// Raised synchronously at the end of CheckIpRange, so handlers run on the scanning thread.
        /// </summary>
        public delegate void NotifyCheckCompletedHandler();
        public event NotifyCheckCompletedHandler NotifyCheckCompleted;

        /// <summary>
        /// Joined directly to the last number as text, so it must end with a dot for the result to
        /// parse as an address.
        /// </summary>
        private String _IpPrefix = String.Empty;
        private int _StartIp4;
        private int _IpCountToCheck;
        /// <summary>
        /// Set true when CheckIpRange returns, including after a stop, so it alone does not mean
        /// the whole range was probed.
        /// </summary>
        private bool _IsCheckComplete;
        private List<IpProperties> _IpPropertiesList;

        /// <summary>
        /// Written by KillThread, usually from another thread, and read by the scan loop between
        /// steps.
        /// </summary>
        private bool _IsStopped;

        public string IpPrefix
        {
            get
            {
                return _IpPrefix;
            }
            set
            {
                _IpPrefix = value;
            }
        }

        public int StartIp4
        {
            get
            {
                return _StartIp4;
            }
            set
            {
                _StartIp4 = value;
            }
        }

        public int IpCountToCheck
        {
            get
            {
                return _IpCountToCheck;
            }
            set
            {
                _IpCountToCheck = value;
            }
        }

        public bool IsCheckComplete
        {
            get
            {
                return _IsCheckComplete;
            }
            set
            {
                _IsCheckComplete = value;
            }
        }

        public List<IpProperties> IpPropertiesList
        {
            get
            {
                return _IpPropertiesList;
            }
            set
            {
                _IpPropertiesList = value;
            }
        }


        public IpAddressRange()
        {
            _IpPrefix = String.Empty;
            _StartIp4 = 0;
            _IpCountToCheck = 0;

            _IsStopped = false;
            _IsCheckComplete = false;
            _IpPropertiesList = new List<IpProperties>();
        }

        public IpAddressRange(String ipPrefix, int startIp4, int ipCountToCheck)
        {
            _IpPrefix = ipPrefix;
            _StartIp4 = startIp4;
            _IpCountToCheck = ipCountToCheck;

            _IsStopped = false;
            _IsCheckComplete = false;
            _IpPropertiesList = new List<IpProperties>();
        }

        /// <summary>
        /// Resets neither the result list nor the flags; CheckIpRange does that when it starts.
        /// </summary>
        public void SetData(string ipPrefix, int startIp4, int ipCountToCheck)
        {
            _IpPrefix = ipPrefix;
            _StartIp4 = startIp4;
            _IpCountToCheck = ipCountToCheck;
        }

        public void CheckIpRange()
        {
            _IsStopped = false;
            _IsCheckComplete = false;
            // A new list replaces the old one, so code holding the previous reference keeps the
            // previous results.
            _IpPropertiesList = new List<IpProperties>();

            // The upper bound is start plus count minus one, capped at 255. For example, start 253
            // and count 4 gives 256, so only 253, 254 and 255 are probed. A count of 0 probes
            // nothing.
            for(int i = _StartIp4, I = _StartIp4 + _IpCountToCheck - 1; (i <= I) && (i <= 255); i++)
            {
                if(_IsStopped) break;

                var hostname = String.Empty;
                var ping = new Ping();
                var ip = _IpPrefix + i.ToString();

                IPAddress ipAddress = null;
                // If the text does not parse, the address is still recorded, with an empty host
                // name and marked unavailable.
                var pingable = !_IsStopped && IPAddress.TryParse(ip, out ipAddress);

                if(pingable)
                {
                    try
                    {
                        var pingReply = ping.Send(ipAddress);
                        pingable = !_IsStopped && (pingReply.Status == IPStatus.Success);
                        if(pingable)
                        {
                            // A lookup that throws is caught below, so the address is recorded as
                            // unavailable with an empty host name even though the ping succeeded.
                            var hostEntry = Dns.GetHostEntry(ip);
                            hostname = hostEntry.HostName;

                            // Reset so that a reply to the ping alone does not count; only a disk
                            // share makes the address available.
                            pingable = false;
                            var shareCollection = Archive_SelriRa.ShareCollection.GetShares(ip);
                            if(shareCollection != null)
                            {
                                foreach(Archive_SelriRa.Share share in shareCollection)
                                {
                                    if(_IsStopped)
                                    {
                                        pingable = false;
                                        break;
                                    }

                                    // The first disk share ends the loop with true; if no share is
                                    // a disk, the value stays false.
                                    pingable = share.ShareType == Archive_SelriRa.ShareType.Disk;
                                    if(pingable) break;
                                }
                            }
                        }
                        else
                        {
                            pingable = false;
                        }
                    }
                    catch(Exception)
                    {
                        pingable = false;
                    }
                }

                // After a stop, the address just probed is left out of the results.
                if(_IsStopped) break;
                var ipProperties = new IpProperties(ip, hostname, pingable);
                _IpPropertiesList.Add(ipProperties);
            }

            _IsCheckComplete = true;

            if(!_IsStopped && (NotifyCheckCompleted != null)) NotifyCheckCompleted();
        }

        public void KillThread()
        {
            _IsStopped = true;
        }
    }
}
