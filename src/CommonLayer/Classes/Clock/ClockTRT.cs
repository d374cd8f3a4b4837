/*
 * One lane of a clock, linked to it by ClockID. It holds the lane number and name, its IO types,
 * cost and allowed car type, the recognition types for members and non-members, and the related
 * camera.
 */
using CommonLayer.Enums;
using Eos.Camera;

namespace CommonLayer.Classes.Clock
{
    /// <summary>
    /// A lane of a clock.
    /// </summary>
    public class ClockTRT
    {
        public int ID { get; set; }
        public int ClockID { get; set; }
        public int TRT { get; set; }
        public string TRTName { get; set; }
        public bool IsActive { get; set; }
        public CL_Enums.IOType IOType { get; set; }
        public CL_Enums.IOType CurrentIOType { get; set; }
        public object CostType { get; set; }
        /// <summary>
        /// This is nullable, so a lane can carry no allowed car type at all.
        /// </summary>
        public CL_Enums.AllowedCarType? AllowedCarType { get; set; }
        public int DualID { get; set; }
        public CL_Enums.RecogintionType Recognitiontype { get; set; }
        public CL_Enums.RecogintionType RecognitionTypeForNonMember { get; set; }
        public bool AutoKhorouj { get; set; }
        public bool IsRegOnWinKart { get; set; }
        public int WinKartCode { get; set; }
        public CameraBase RelatedCamera { get; set; }
    }
}
