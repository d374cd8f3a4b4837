/*
 * A customer's car: its plate parts and city, car name, kind and colour ids, its owner, and
 * enabled, default and plate-validity flags.
 */
namespace CommonLayer.Classes.Car
{
    /// <summary>
    /// A customer's car with its plate.
    /// </summary>
    public class CarPrInfo
    {
        public int Code { get; set; }
        /// <summary>
        /// Check_StolenCar sends PelakNo together with PelakSerial and CityId to look a car up.
        /// </summary>
        public string PelakNo { get; set; }
        public int CityId { get; set; }
        public string PelakSerial { get; set; }
        public int CarNameId { get; set; }
        public int CarKindId { get; set; }
        public int CarColorId { get; set; }
        public int CustomerId { get; set; }
        public bool Enabled { get; set; }
        public bool Default { get; set; }
        public int InCus { get; set; }
        public string NewPelakPattern { get; set; }
        public bool ValidPlate { get; set; }
    }
}
