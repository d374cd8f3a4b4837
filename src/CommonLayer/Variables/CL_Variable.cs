using System.Linq;
using System.Net.NetworkInformation;
using CommonLayer.UserAccount;

namespace CommonLayer.Variables
{
    public static class CL_Variable
    {
        /// <summary>
        /// The logged-in user.
        /// </summary>
        public static CL_UserAccount MainUser;

        /// <summary>
        /// MAC of this computer (its first working network card); gates are matched against it.
        /// </summary>
        public static string thisMAC = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(n => n.GetPhysicalAddress().ToString())
            .FirstOrDefault(m => m != "") ?? "";

        /// <summary>
        /// The card used for cars without a card of their own.
        /// </summary>
        public static string DefaultCardId = "00000000";

        /// <summary>
        /// The database: by default the local MariaDB database that db/setup.sh creates.
        /// </summary>
        public static string ConnectionString = "Server=localhost;Database=parking;User ID=parking;Password=parking";
    }
}
