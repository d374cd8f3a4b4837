/*
 * A customer: person name fields, phone, two addresses, parking position, kind and number of
 * reserved places, keyed by Code.
 */
namespace CommonLayer.Classes.Customer
{
    public class Customer
    {
        public int Code { get; set; }
        public string PresonName { get; set; }
        public string PersonFalimy { get; set; }
        public string PersonTell { get; set; }
        public string PersonAddress { get; set; }
        public string Address2 { get; set; }
        public string ParkingPos { get; set; }
        public int KindCust { get; set; }
        public int ReservedPlace { get; set; }
    }
}
