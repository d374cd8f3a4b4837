namespace EosClocks
{
    /// <summary>
    /// The protocol a clock speaks; stored as its int code.
    /// </summary>
    public enum ProtocolType { }
}
