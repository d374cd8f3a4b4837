namespace CommonLayer.Classes.Kart
{
    /// <summary>
    /// A card.
    /// </summary>
    public class Kart
    {
        public string Code { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public string InterBegintime { get; set; }
        public string InterEndTime { get; set; }
        public int KartKindID { get; set; }
        public bool Enabled { get; set; }
        public bool Reserved { get; set; }
    }

    /// <summary>
    /// A card given to a customer for a period, with a tariff and a credit.
    /// </summary>
    public class KartDateRoll
    {
        public int Code { get; set; }
        public string KartId { get; set; }
        public string Begindate { get; set; }
        public string EndDate { get; set; }
        public int TotalValue { get; set; }
        public int RemainValue { get; set; }
        public int CustomerId { get; set; }
        public int RollId { get; set; }
        public bool Enabled { get; set; }
    }
}
