namespace SolveVia.Branevio.Velreza
{
    /// <summary>
    /// What every module of a board has in common, whatever its kind.
    /// </summary>
    public interface IIOModule
    {
        event TypedEventHandler<IIOModule> I2cFailed;
    }
}
