/*
 * Describes a camera by id, name, active flag, kind, ANPR flag and the id of the lane it is linked
 * to; CameraType tells local from network cameras.
 */
namespace Eos.Camera
{
    public enum CameraType
    {
        Local = 1,
        IP = 2
    }

    /// <summary>
    /// A camera linked to a lane.
    /// </summary>
    public class CameraBase
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public CameraType Type { get; set; }
        public int ClockTrtId { get; set; }
        public bool IsAnpr { get; set; }
    }
}
