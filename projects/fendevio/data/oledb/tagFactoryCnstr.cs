namespace fendevio.data.oledb
{
    /// <summary>
    /// Empty tag that selects the private constructor used by a CreateWithComApiProvider factory
    /// method (passed as default(tagFactoryCnstr)).
    /// </summary>
    internal struct tagFactoryCnstr
    {
    }

    /// <summary>
    /// Empty tag that selects the private base constructor the public constructors chain to.
    /// </summary>
    internal struct tagBaseCnstr
    {
    }
}
