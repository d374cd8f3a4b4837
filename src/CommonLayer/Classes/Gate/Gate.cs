namespace CommonLayer.Classes.Gate
{
    /// <summary>
    /// A station: a computer, known by its MAC.
    /// </summary>
    public class Gate
    {
        public int ID { get; set; }
        public string GateName { get; set; }
        public string ComputerName { get; set; }
        public string ComputerMAC { get; set; }
        public bool IsInUse { get; set; }
    }
}
