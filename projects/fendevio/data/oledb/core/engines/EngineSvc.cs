namespace fendevio.data.oledb.core.engines
{
    /// <summary>
    /// Common base of the engine services that an EngineSvcProvider hands out by GUID.
    /// </summary>
    interface EngineSvc
    {
    }
}
