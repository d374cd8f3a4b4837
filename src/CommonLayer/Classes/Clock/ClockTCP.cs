/*
 * A clock reached over TCP by IP and port, which marks itself as TCP.
 */
using CommonLayer.Enums;

namespace CommonLayer.Classes.Clock
{
    public class ClockTCP : ClockBase
    {
        public string IP { get; set; }
        public int PortNo { get; set; }

        public ClockTCP()
        {
            ConnectionType = CL_Enums.ClockConnectionType.TCP;
        }
    }
}
