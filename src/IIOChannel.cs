namespace SolveVia.Branevio.Velreza
{
    /// <summary>
    /// What every channel of a module has in common, whatever its kind.
    /// </summary>
    public interface IIOChannel
    {
        IIOModule Module { get; }
    }
}
