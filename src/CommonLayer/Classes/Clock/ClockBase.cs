/*
 * Common settings of a clock: its name and connection type, protocol, wait and timeout values, and
 * flags. The lanes are held in TRTs, and ClockTCP and ClockSerial add the connection details.
 */
using System.Collections.Generic;
using CommonLayer.Enums;
using EosClocks;

namespace CommonLayer.Classes.Clock
{
    /// <summary>
    /// A clock (controller) with its lanes.
    /// </summary>
    public class ClockBase
    {
        public int Id { get; set; }
        public string ClockName { get; set; }
        public CL_Enums.ClockConnectionType ConnectionType { get; set; }
        public bool IsActive { get; set; }
        public ProtocolType ProtocolType { get; set; }
        public int WaitBeforRead { get; set; }
        public int WriteTimeOut { get; set; }
        public int ReadTimeOut { get; set; }
        public bool IsPCCheck { get; set; }
        public bool IsOpenCommand { get; set; }
        /// <summary>
        /// The list is created with the object, so a new clock starts with an empty list, not null.
        /// </summary>
        public List<ClockTRT> TRTs { get; set; } = new List<ClockTRT>();
    }
}
