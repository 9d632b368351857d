namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Bounds of one array dimension, both inclusive; Upper below Lower means an empty dimension.
public struct DimensionBounds
{
    public int Lower;
    public int Upper;

    public DimensionBounds( int lower, int upper )
    {
        Lower = lower;
        Upper = upper;
    }
} // struct DimensionBounds
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
