/*
 * Adds a login and an address to a camera. The constructor sets all three and sets Type to IP, so
 * a new instance reports CameraType.IP.
 */
namespace Eos.Camera.IP
{
    /// <summary>
    /// A network camera.
    /// </summary>
    public class CameraIP : CameraBase
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Ip { get; set; }

        public CameraIP(string username, string password, string ip)
        {
            Username = username;
            Password = password;
            Ip = ip;
            Type = CameraType.IP;
        }
    }
}
