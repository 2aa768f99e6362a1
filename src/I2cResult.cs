namespace SolveVia.Branevio.Velreza
{
    /// <summary>
    /// The outcome of a module's last I2C transfer, as the driver reports it. It crosses P/Invoke
    /// as its underlying 4-byte integer, so the values must match the driver's.
    /// </summary>
    public enum I2cResult
    {
        Success = 0,
        
        /// <summary>
        /// The module did not answer on the bus.
        /// </summary>
        NotAcknowledged = 1
    }
}
