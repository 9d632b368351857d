namespace fendevio.lib.structure
{
/////////////////////////////////////////////////////////////////////////
//
public interface IErrorText
{
    // actually the 'culture_id' parameter accepts only null or integer values
    // if it is defined as object instead of int value - it is a workaround for MOT
    string GetText( object culture_id );
} // interface IErrorText
/////////////////////////////////////////////////////////////////////////
} // namespace
