namespace CommonLayer.Classes.CarLoad
{
    /// <summary>
    /// Unit of a load; stored as its int code.
    /// </summary>
    public enum CarLoadUnit { }

    /// <summary>
    /// One car's load.
    /// </summary>
    public class CarLoad
    {
        public int CarprinfoID { get; set; }
        public int LoadTypeID { get; set; }
        public int LoadSourceID { get; set; }
        public int LoadDestID { get; set; }
        public CarLoadUnit LoadUnit { get; set; }
        public int Capacity { get; set; }
    }
}
