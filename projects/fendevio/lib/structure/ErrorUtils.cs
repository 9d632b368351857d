using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Helpers for exceptions that carry error records (IErrorRecords).
public static class ErrorUtils
{
    /// <summary>
    /// What an exception that wraps another one takes over from it.
    /// </summary>
    public struct tag_unpack_ExceptionData
    {
        public Exception innerException;
        public List<IErrorRecord> err_records;
    }

    /// <summary>
    /// An exception with error records is unpacked: its records are taken over and its own inner
    /// exception becomes the inner exception. Any other exception becomes the inner exception
    /// itself, with no records.
    /// </summary>
    public static tag_unpack_ExceptionData UnpackException( Exception exc )
    {
        tag_unpack_ExceptionData result = new tag_unpack_ExceptionData();

        IErrorRecords records = exc as IErrorRecords;
        int count = (records == null) ? 0 : records.GetRecordCount();

        if ( count == 0 )
        {
            result.innerException = exc;
            return result;
        }

        result.err_records = new List<IErrorRecord>( count );
        for ( int i = 0; i != count; ++i )
            result.err_records.Add( records.GetRecord( i ) );

        result.innerException = exc.InnerException;
        return result;
    }

    /// <summary>
    /// The messages of the records, one after another, separated by an empty line. With a source
    /// name getter each message is preceded by its source name on a line of its own.
    /// </summary>
    public static string BuildMessageList( IList<IErrorRecord> records,
                                           object culture_id,
                                           Func<IErrorRecord, object, string> get_source_name )
    {
        if ( records == null )
            return string.Empty;

        StringBuilder sb = new StringBuilder();

        for ( int i = 0, n = records.Count; i != n; ++i )
        {
            IErrorRecord rec = records[i];
            if ( rec == null )
                continue;

            if ( sb.Length != 0 )
            {
                sb.Append( Environment.NewLine );
                sb.Append( Environment.NewLine );
            }

            if ( get_source_name != null )
            {
                sb.Append( get_source_name( rec, culture_id ) );
                sb.Append( Environment.NewLine );
            }

            sb.Append( rec.GetMessage( culture_id ) );
        }

        return sb.ToString();
    }

    /// <summary>
    /// True when all records name the same source (also for no records or one).
    /// </summary>
    public static bool ErrorsFromOneSource( IList<IErrorRecord> records, object culture_id )
    {
        if ( records == null || records.Count < 2 )
            return true;

        string first = records[0] == null ? null : records[0].GetSource( culture_id );

        for ( int i = 1, n = records.Count; i != n; ++i )
        {
            string src = records[i] == null ? null : records[i].GetSource( culture_id );

            if ( !string.Equals( first, src, StringComparison.Ordinal ) )
                return false;
        }

        return true;
    }

    /// <summary>
    /// culture_id is null (the current UI culture), a CultureInfo, an LCID or a culture name.
    /// </summary>
    public static CultureInfo GetCultureInfoFromID( object culture_id )
    {
        if ( culture_id == null )
            return CultureInfo.CurrentUICulture;

        CultureInfo ci = culture_id as CultureInfo;
        if ( ci != null )
            return ci;

        if ( culture_id is int )
            return CultureInfo.GetCultureInfo( (int)culture_id );

        if ( culture_id is uint )
            return CultureInfo.GetCultureInfo( unchecked((int)(uint)culture_id) );

        string name = culture_id as string;
        if ( name != null )
            return CultureInfo.GetCultureInfo( name );

        return CultureInfo.CurrentUICulture;
    }

    /// <summary>
    /// Turns an exception caught inside a method called from native code into the HRESULT that the
    /// method returns. clsid and iid name the object and the interface that failed.
    /// </summary>
    public static HResultCode RouteException( Exception exc, Guid clsid, Guid iid )
    {
        return fendevio.lib.com.ErrorUtils.MapExceptionToHResultCode( exc );
    }
} // class ErrorUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
