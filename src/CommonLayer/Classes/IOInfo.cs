/*
 * One traffic record, keyed by Code. It holds entry and exit dates and times as strings, stay time
 * and price, users and doors for each direction, the card, and the entry picture.
 */
using CommonLayer.Enums;

namespace CommonLayer.Classes
{
    /// <summary>
    /// A traffic record: a car's entry and, once it leaves, its exit.
    /// </summary>
    public class IOInfo
    {
        public int Code { get; set; }
        public string ComIp { get; set; }
        public int ClockNo { get; set; }
        /// <summary>
        /// In the example round, the date comes from GetServerDateFarsi and the time is formatted
        /// as "HH:mm".
        /// </summary>
        public string EnterDate { get; set; }
        public string EnterTime { get; set; }
        public int KartDateRollId { get; set; }
        public string ExsitDate { get; set; }
        public string ExitTime { get; set; }
        public bool IsExit { get; set; }
        public int StopTime { get; set; }
        public int TotalPrice { get; set; }
        public int CarPrInfoId { get; set; }
        public string Description { get; set; }
        public bool CanExit { get; set; }
        public int UserIdIn { get; set; }
        public int UserIdOut { get; set; }
        public int RollId { get; set; }
        public string KartId { get; set; }
        public int DoorIn { get; set; }
        public int DoorOut { get; set; }
        public CL_Enums.RecogintionType EnterRecognitionType { get; set; }
        /// <summary>
        /// These are the entry picture's bytes; the exit picture is handed separately to the exit
        /// update.
        /// </summary>
        public byte[] CarPic { get; set; }
    }
}
