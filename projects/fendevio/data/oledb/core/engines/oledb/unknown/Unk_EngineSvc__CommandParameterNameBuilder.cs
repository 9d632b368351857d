/*
 * Produces parameter names and placeholders for OLE DB providers that have no specific handling,
 * where parameters are positional. The class keeps no state, so one shared instance serves every
 * connection. Placeholders are always "?", ordinal names are "p" plus the number, and explicit
 * names are only validated and then returned unchanged.
 */
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Data.Common;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core.engines.oledb.unknown
{
   internal sealed class Unk_EngineSvc__CommandParameterNameBuilder:
      EngineSvc__CommandParameterNameBuilder,
      EngineSvc
   {
      public
      static
      EngineSvc__CommandParameterNameBuilder
      Create()
      {
         return sm_Instance;
      } //method Create
      
     #region Internal methods
      public
      string
      GetParameterName(int parameterOrdinal)
      {
         // Formatting with the invariant culture keeps the text independent of the current
         // culture. For example, 12 gives "p12".
         string parameterOrdinalN=parameterOrdinal.ToString(CultureInfo.InvariantCulture);
         return "p"+parameterOrdinalN;
      } //method GetParameterName
      
      
      public
      string
      GetParameterName(string parameterName)
      {
         // A nonempty name must start with a letter from the Lo, Lu or Ll categories or an
         // underscore, followed by such letters, decimal digits or underscores. For example, "_x9"
         // passes, while "9x" and "a$" are rejected. The empty string passes unchecked.
         if((parameterName.Length>0)&&(! Regex.IsMatch(parameterName,@"^[\p{Lo}\p{Lu}\p{Ll}_][\p{Lo}\p{Lu}\p{Ll}\p{Nd}_]*$")))
         {
            Helper__ThrowArgError__WrongParameterNameFormat(parameterName);
         } //if
         return parameterName;
      } //method GetParameterName
      
      
      public
      string
      GetParameterPlaceholder(int parameterOrdinal)
      {
         // The placeholder carries no name, so the ordinal plays no part in the result.
         return "?";
      } //method GetParameterPlaceholder
      #endregion Internal methods
     #region Private service methods
      private Unk_EngineSvc__CommandParameterNameBuilder()
      {
      } //ctor
      
      
      private
      static
      void
      Helper__ThrowArgError__WrongParameterNameFormat(string parameterName)
      {
         Core_ExceptionRecord record=new Core_ExceptionRecord(HResultCode.E_INVALIDARG,ErrSourceID.OleDbCommandBuilder,ErrMessageID.cmd_builder_err__bad_param_name_format__1);
         record.push(parameterName);
         ThrowSysError.invalid_arg(record,"parameterName");
      } //method Helper__ThrowArgError__WrongParameterNameFormat
     #endregion
      /// <summary>
      /// Created once through the private constructor and handed out by Create.
      /// </summary>
      private
      static
      readonly
      EngineSvc__CommandParameterNameBuilder
      sm_Instance=new Unk_EngineSvc__CommandParameterNameBuilder();
   } //class Unk_EngineSvc__CommandParameterNameBuilder
} //namespace
