namespace CommonLayer.Classes.Roll
{
    /// <summary>
    /// A tariff.
    /// </summary>
    public class Roll
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public int TopPrice { get; set; }
        public bool Deleted { get; set; }
        public string Description { get; set; }
        public int Kind { get; set; }
        public int LessPrice { get; set; }
        public int Raiegan { get; set; }
        public string ShortcutKey { get; set; }
    }

    /// <summary>
    /// Day, week and month prices of a tariff for a car kind.
    /// </summary>
    public class RollDuration
    {
        public int Code { get; set; }
        public int RollId { get; set; }
        public int DayPrice { get; set; }
        public int WeekPrice { get; set; }
        public int MounthPrice { get; set; }
        public int CarKindId { get; set; }
    }

    /// <summary>
    /// Hourly prices of a tariff for a car kind in a time span.
    /// </summary>
    public class RollPrice
    {
        public int Code { get; set; }
        public int RollId { get; set; }
        public int CarkindId { get; set; }
        public int FirstPrice { get; set; }
        public string FromTime { get; set; }
        public int HourePrice { get; set; }
        public int InputPrice { get; set; }
        public string ToTime { get; set; }
        public int DisTime { get; set; }
    }

    /// <summary>
    /// A car listed as stolen.
    /// </summary>
    public class StolenCarInfo
    {
        public int Code { get; set; }
        public string PelakNo { get; set; }
        public string Serial { get; set; }
        public int CityId { get; set; }
        public int ColorId { get; set; }
        public int CarNameId { get; set; }
        public int CarKindId { get; set; }
        public string NezamYegan { get; set; }
        public string Description { get; set; }
    }
}
