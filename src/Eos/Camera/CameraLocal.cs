namespace Eos.Camera.Local
{
    /// <summary>
    /// A camera attached to a computer.
    /// </summary>
    public class CameraLocal : CameraBase
    {
        public string CameraName { get; set; }
        public string DefaultSource { get; set; }
        public string MachineName { get; set; }

        public CameraLocal()
        {
            Type = CameraType.Local;
        }
    }
}
