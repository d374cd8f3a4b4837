namespace CommonLayer.Classes.Clock
{
    /// <summary>
    /// One tag read by a clock.
    /// </summary>
    public class TagRecord
    {
        public string TagId { get; set; }
        public string Plate { get; set; }
        public string TagDate { get; set; }
        public string TagTime { get; set; }
    }
}
