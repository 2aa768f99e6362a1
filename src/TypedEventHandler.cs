namespace SolveVia.Branevio.Velreza
{
    /// <summary>
    /// The sender is contravariant, so a handler for IIOModule can be added to the event of any
    /// module class.
    /// </summary>
    public delegate void TypedEventHandler<in TSender>(TSender sender);
    
    public delegate void TypedEventHandler<in TSender, in TResult>(TSender sender, TResult result);
}
