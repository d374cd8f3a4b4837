/*
 * A clock reached over a serial port, which sets its own ConnectionType when constructed.
 */
using System.IO.Ports;
using CommonLayer.Enums;

namespace CommonLayer.Classes.Clock
{
    public class ClockSerial : ClockBase
    {
        public int BuadRate { get; set; }
        public Parity Parity { get; set; }
        public int PortNo { get; set; }

        public ClockSerial()
        {
            ConnectionType = CL_Enums.ClockConnectionType.Serial;
        }
    }
}
