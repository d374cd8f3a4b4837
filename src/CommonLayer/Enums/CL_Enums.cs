/*
 * Enums shared across the layers, nested in one class and sent to stored procedures as their int
 * codes.
 */
namespace CommonLayer.Enums
{
    public class CL_Enums
    {
        public enum NameForm { frmMain }

        public enum DescTypeOperation { INSERT, UPDATE }

        /// <summary>
        /// Data-layer database errors are rethrown as EOS_Exception with Message.
        /// </summary>
        public enum OperatorCondition { Message, Read }

        /// <summary>
        /// Decides whether a controller is built and saved as ClockTCP or ClockSerial.
        /// </summary>
        public enum ClockConnectionType { TCP, Serial }

        public enum IOType { Enter, Exit }

        /// <summary>Stored as its int code.</summary>
        public enum AllowedCarType { }

        /// <summary>Stored as its int code.</summary>
        public enum RecogintionType { }

        public enum StateLogin { Login, Logout }
    }
}
