/*
 * Produces parameter names and SQL placeholders for commands on this OLE DB provider, following
 * the named-parameter prefix and rule bits the data source reports. Both values are read once when
 * the instance is built, so each instance reflects one connection's settings. A null prefix means
 * parameters are positional: placeholders are "?" and names carry no prefix. With a prefix, bit 0
 * of the rules decides whether names from GetParameterName include it, while
 * GetParameterPlaceholder writes the prefix, "p" and the ordinal regardless of bit 0.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
using System.Globalization;
using System.Data.OleDb;
using System.Data.Common;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core.engines.oledb.ibprovider
{
   internal sealed class IBP_EngineSvc__CommandParameterNameBuilder:
      EngineSvc__CommandParameterNameBuilder,
      EngineSvc
   {
      public
      static
      EngineSvc__CommandParameterNameBuilder
      Create(Core_DataSourceInfo__IBP DataSourceInfo)
      {
         return new IBP_EngineSvc__CommandParameterNameBuilder(DataSourceInfo);
      } //method Create
      
     #region Internal methods
      /// <summary>
      /// Ordinal names are "p" plus the number formatted with the invariant culture. For example,
      /// ordinal 3 with prefix ":" gives ":p3" when bit 0 is set and "p3" otherwise.
      /// </summary>
      public
      string
      GetParameterName(int parameterOrdinal)
      {
         string parameterOrdinalN=parameterOrdinal.ToString(CultureInfo.InvariantCulture);
         
         if(m_ibp_named_param_prefix==null)
         {
            return "p"+parameterOrdinalN;
         } //if
         
         if(((uint)m_ibp_named_param_rules & (1<<0))==0)
         {
            return "p"+parameterOrdinalN;
         } //if
         
         // The capacity is exactly the final length, so the builder does not need to grow.
         StringBuilder tmpSB=new StringBuilder(
             m_ibp_named_param_prefix.Length+
             "p".Length+
             parameterOrdinalN.Length
         );
         tmpSB.Append(m_ibp_named_param_prefix);
         tmpSB.Append("p");
         tmpSB.Append(parameterOrdinalN);
         return tmpSB.ToString();
      } //method GetParameterName
      
      
      /// <summary>
      /// A nonempty name must match the complete pattern: an ASCII letter or underscore, followed
      /// by letters, digits, underscores or dollar signs. For example, "a$1" passes and "1a" is
      /// rejected. The empty string skips the check and is returned, with the prefix added when bit
      /// 0 is set.
      /// </summary>
      public
      string
      GetParameterName(string parameterName)
      {
         if((parameterName.Length>0)&&(! Regex.IsMatch(parameterName,IBP__Const.c_cmd_named_param_pattern__complete)))
         {
            Helper__ThrowArgError__WrongParameterNameFormat(parameterName);
         } //if
         if(m_ibp_named_param_prefix==null)
         {
            return parameterName;
         } //if
         
         if(((uint)m_ibp_named_param_rules & (1<<0))==0)
         {
            return parameterName;
         } //if
         
         return m_ibp_named_param_prefix+parameterName;
      } //method GetParameterName
      
      
      /// <summary>
      /// The prefix is included whenever one exists, whatever bit 0 says. For example, prefix ":"
      /// and ordinal 2 give ":p2".
      /// </summary>
      public
      string
      GetParameterPlaceholder(int parameterOrdinal)
      {
         if(m_ibp_named_param_prefix==null)
         {
            return "?";
         } //if
         
         string parameterOrdinalN=parameterOrdinal.ToString(CultureInfo.InvariantCulture);
         
         StringBuilder tmpSB=new StringBuilder(
             m_ibp_named_param_prefix.Length+
             "p".Length+
             parameterOrdinalN.Length
         );
         tmpSB.Append(m_ibp_named_param_prefix);
         tmpSB.Append("p");
         tmpSB.Append(parameterOrdinalN);
         return tmpSB.ToString();
      } //method GetParameterPlaceholder
      #endregion Internal methods
     #region Private service fields
      /// <summary>
      /// Null when the data source reports no named-parameter prefix. Every method checks this
      /// before looking at the rule bits.
      /// </summary>
      private
      readonly
      string
      m_ibp_named_param_prefix;
      
      /// <summary>
      /// Only bit 0 of this value is tested in this class.
      /// </summary>
      private
      readonly
      int
      m_ibp_named_param_rules;
     #endregion
     #region Private service methods
      private IBP_EngineSvc__CommandParameterNameBuilder(Core_DataSourceInfo__IBP DataSourceInfo)
      {
         m_ibp_named_param_prefix=DataSourceInfo.Get2__IBP_NamedParamPrefix();
         m_ibp_named_param_rules=DataSourceInfo.Get2__IBP_NamedParamRules();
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
   } //class IBP_EngineSvc__CommandParameterNameBuilder
} //namespace
