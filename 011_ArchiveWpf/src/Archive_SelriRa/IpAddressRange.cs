/*
 * Checks one slice of last-octet values under an IPv4 prefix and records, for each address, its
 * host name and whether it exposes a disk share. CheckIpRange pings each address, resolves the
 * name of those that answer, and lists their shares. KillThread only sets a flag that the loop
 * polls between steps, so a stop takes effect at the next check. When the loop ends,
 * IsCheckComplete is set and NotifyCheckCompleted is raised on the scanning thread, unless a stop
 * was requested.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Archive_SelriRa
{
    public class IpAddressRange
    {
        public delegate void NotifyCheckCompletedHandler(IpAddressRange ipRange);
        /// <summary>
        /// Raised on the thread running CheckIpRange; the handler gets the range itself so it can
        /// read IpPropertiesList.
        /// </summary>
        public event NotifyCheckCompletedHandler NotifyCheckCompleted;

        /// <summary>
        /// Joined directly to the last octet, so it must end with a dot for the result to parse as
        /// an address.
        /// </summary>
        private string _IpPrefix = string.Empty;
        private int _StartIp4;
        /// <summary>
        /// StartIp4 is the first last-octet value and IpCountToCheck is how many follow; values
        /// past 255 are cut off by the loop.
        /// </summary>
        private int _IpCountToCheck;
        private bool _IsCheckComplete;
        private List<IpProperties> _IpPropertiesList;
        /// <summary>
        /// Set by KillThread, usually from another thread, and polled by CheckIpRange between
        /// steps; reset at the start of each check.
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
		    _IpPrefix = string.Empty;
		    _StartIp4 = 0;
		    _IpCountToCheck = 0;	
		    _IsStopped = false;
		    _IsCheckComplete = false;
		    _IpPropertiesList = new List<IpProperties>();
	    }

        public IpAddressRange(string ipPrefix, int startIp4, int ipCountToCheck)
        {
            _IpPrefix = ipPrefix;
            _StartIp4 = startIp4;
            _IpCountToCheck = ipCountToCheck;
            _IsStopped = false;
            _IsCheckComplete = false;
            _IpPropertiesList = new List<IpProperties>();
        }

        public void SetData(string ipPrefix, int startIp4, int ipCountToCheck)
        {
            // Changes only the range; results and flags from an earlier check stay as they are.
            _IpPrefix = ipPrefix;
            _StartIp4 = startIp4;
            _IpCountToCheck = ipCountToCheck;
        }

        public void CheckIpRange()
        {
            _IsStopped = false;
            _IsCheckComplete = false;
		    // Each run resets both flags and replaces the list, so earlier results are discarded
		    // rather than merged.
		    _IpPropertiesList = new List<IpProperties>();
		    // Start 253 with count 4 gives end 256, and the 255 cap stops the loop after 253, 254
		    // and 255. A count of zero or less checks nothing, yet the range still reports
		    // complete.
		    int endIp4 = _StartIp4 + _IpCountToCheck - 1;
		    for (int ip4 = _StartIp4; (ip4 <= endIp4) && (ip4 <= 255); ip4++)
		    {
			    if (_IsStopped)	break;

			    string hostname = string.Empty;
			    Ping p = new Ping();
			    string ipp = _IpPrefix + ip4.ToString();
                IPAddress ipa = null;
			    // If parsing fails, the address is recorded as unavailable with an empty host
			    // name.
			    bool bOkay = !_IsStopped && IPAddress.TryParse(ipp, out ipa);
			    if (bOkay)
                {
                try
                {
                        PingReply reply = p.Send(ipa);
                        // A ping status other than Success marks the address unavailable and skips
                        // the name lookup.
                        bOkay = !_IsStopped && (reply.Status == IPStatus.Success);
                        if (bOkay)
                        {
                            IPHostEntry host = Dns.GetHostEntry(ipp);
                            hostname = host.HostName;
                            // The host name is kept from here on. Availability restarts as false
                            // and becomes true only when a share of type Disk is found, which ends
                            // the share loop; a null share collection leaves it false.
                            bOkay = false;
                            ShareCollection shares = ShareCollection.GetShares(ipp);
                            if (shares != null)
                            {
                                foreach (Share s in shares)
                                {
                                    if (_IsStopped)
                                    {
                                        bOkay = false;
                                        break;
                                    }
                                    bOkay = ((s as Share).ShareType == ShareType.Disk);
                                    if (bOkay) break;
                                }
                            }
                        }
                        else
                        {
                            bOkay = false;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the ping, the lookup or the share listing marks the
                        // address unavailable; a host name resolved before the failure stays in
                        // the result.
                        bOkay = false;
                    }
                }
			    // A stop during this address drops it instead of recording a partial result.
			    if (_IsStopped) break;
                IpProperties ipProperty = new IpProperties(ipp, hostname, bOkay);
			    _IpPropertiesList.Add(ipProperty);
		    }
            // IsCheckComplete turns true even after a stop, but the event fires only for a run
            // that was not stopped.
            _IsCheckComplete = true;
            if(!_IsStopped && NotifyCheckCompleted != null)
            {
                NotifyCheckCompleted(this);
            }
	    }

        public void KillThread()
        {
            _IsStopped = true;
        }
    }
}
