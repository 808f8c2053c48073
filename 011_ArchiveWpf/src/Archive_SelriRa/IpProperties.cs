/*
 * Holds the outcome for one scanned address: the address text, the resolved host name (empty when
 * no name was resolved) and the availability flag. IpAddressRange creates one per checked address
 * through the three-value constructor.
 */
namespace Archive_SelriRa
{
    public class IpProperties
    {
        private string _IpAddress = string.Empty;
        private string _HostName = string.Empty;
        /// <summary>
        /// True only when the host answered a ping and listed at least one share of type Disk.
        /// </summary>
        private bool _IsAvailable;

        public string IpAddress
        {
            get
            {
                return _IpAddress;
            }
            set
            {
                _IpAddress = value;
            }
        }

        public string HostName
        {
            get
            {
                return _HostName;
            }
            set
            {
                _HostName = value;
            }
        }

        public bool IsAvailable
        {
            get
            {
                return _IsAvailable;
            }
            set
            {
                _IsAvailable = value;
            }
        }

        public IpProperties()
        {
            _IpAddress = string.Empty;
            _HostName = string.Empty;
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
