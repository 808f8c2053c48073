/*
 * Holds the result for one probed address: the address text, the resolved host name, and whether a
 * disk share was found on it. The host name is empty whenever the ping or the lookup did not
 * succeed, and the parameterless constructor gives empty strings and false.
 */
using System;

namespace SaveAs
{
    public class IpProperties
    {
        private string _IpAddress = String.Empty;
        private string _HostName = String.Empty;
        private bool _IsAvailable;

        public string IpAddress
        {
            get { return _IpAddress; }
            set { _IpAddress = value; }
        }

        public string HostName
        {
            get { return _HostName; }
            set { _HostName = value; }
        }

        public bool IsAvailable
        {
            get { return _IsAvailable; }
            set { _IsAvailable = value; }
        }


        public IpProperties()
        {
            _IpAddress = String.Empty;
            _HostName = String.Empty;
            _IsAvailable = false;
        }

        public IpProperties(string ipAddress, string hostName, bool isAvailable)
        {
            _IpAddress = ipAddress;
            _HostName = hostName;
            _IsAvailable = isAvailable;
        }

    }
}
