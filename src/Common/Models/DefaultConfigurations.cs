/*
 * One settings class for each link type, each of them an IConfiguration. Serial keeps its baud
 * rate as text, LAN keeps an IP and port, HTTP a port and ECR an IP. Bluetooth, SDC and the system
 * driver carry no settings.
 */
using Common.Interfaces;

namespace Common.Models
{
    public class SerialDefaultConfiguration : IConfiguration
    {
        public string BaudRate { get; set; }
    }

    public class LanDefaultConfiguration : IConfiguration
    {
        public string IP { get; set; }
        public int Port { get; set; }
    }

    public class HttpDefaultConfiguration : IConfiguration
    {
        public int Port { get; set; }
    }

    public class ECRDefaultConfiguration : IConfiguration
    {
        public string IP { get; set; }
    }

    public class BluetoothDefaultConfiguration : IConfiguration { }

    public class SDCDefaultConfiguration : IConfiguration { }

    public class SystemDriverDefaultConfiguration : IConfiguration { }
}
