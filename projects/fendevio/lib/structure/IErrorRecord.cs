using System;

namespace fendevio.lib.structure
{
///////////////////////////////////////////////////////////////
/// вроде как аналог постгресовского ErrorRecord
public interface IErrorRecords
{
	int GetRecordCount();
	/// <summary>
	/// Index is expected within 0 .. GetRecordCount() - 1.
	/// </summary>
	IErrorRecord GetRecord( int index );

} // interface IErrorRecords
/////////////////////////////////////////////////////////////////////////
//
public interface IErrorRecord
{
    // actually the 'culture_id' parameter accepts only null or integer values
    // if it is defined as object instead of int value - it is a workaround for MOT
    string GetSystemID();
	string GetSubSystemID();
	int GetErrorCode();
	/// <summary>
	/// culture_id is passed as object so that null can mean no particular culture.
	/// </summary>
	string GetSource( object culture_id );
	string GetDescription( object culture_id );
	string GetMessage( object culture_id );
	string GetHelpFile( object culture_id );
	/// <summary>
	/// Null means the record carries no help context.
	/// </summary>
	Nullable<int> GetHelpContextID( object culture_id );

} // interface IErrorRecord
/////////////////////////////////////////////////////////////////////////
} // namespace
