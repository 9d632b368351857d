/*
 * Builds the service set for connections made through this OLE DB provider. It first requires the
 * provider to report a version no lower than IBP__Const.MinimumSupportProviderVersion. It then
 * builds the engine-level services through DBMS__Initializer and layers a new provider over them
 * that registers its own schema row filler and parameter name builder. The filler wraps the
 * engine-level filler, so the engine-level set must exist before these registrations.
 */
using System;
using System.Data.OleDb;
using System.Data.Common;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.engines.std_impl;
using fendevio.data.oledb.core.engines.dbms;
namespace fendevio.data.oledb.core.engines.oledb.ibprovider
{
   internal
   static
   class IBP__Initializer
   {
      public
      static
      EngineSvcProvider
      Init(ref tagEngineSvcCtx ctx)
      {
         #region Part 1: Version checks
         Core_DataSourceInfo DataSourceInfo=ctx.CoreConnection.Dangerous__GetDataSourceInfo(ctx.Connection);
         // A missing version is treated as an error rather than a pass, so the comparison below
         // never runs on a null value.
         if(DataSourceInfo.Get__OLEDB_Provider_Version_N().IsNull)
         {
            Helper__ThrowError__IBProvider_Version_Not_Avail(DataSourceInfo);
         } //if
         // Only a negative CompareTo result fails, so a version equal to the minimum is accepted.
         if(new fendevio.lib.structure.Version(DataSourceInfo.Get__OLEDB_Provider_Version_N().Value).CompareTo(IBP__Const.MinimumSupportProviderVersion)<0)
         {
            Helper__ThrowError__IBProvider_Version_Is_Old(DataSourceInfo);
         } //if
         #endregion Part 1
         
         // Engine services are built only after the version checks, so a rejected provider never
         // reaches engine detection.
         EngineSvcProvider my_DBMS_Svcs=DBMS__Initializer.Init(ref ctx);
         // The new provider receives the same engine-level provider that the filler below wraps.
         StdImpl_EngineSvcProvider my_NewSvcs=new StdImpl_EngineSvcProvider(my_DBMS_Svcs);
         
          #region Regiser Service: EngineSvc__FillSchemaRow__DataSourceInformation
         my_NewSvcs.RegSvc(
            EngineSvcID.EngineSvc__FillSchemaRow__DataSourceInformation,
            IBP_EngineSvc__FillSchemaRow__DataSourceInformation.Create(my_DBMS_Svcs)
         );
          #endregion
          #region Regiser Service: EngineSvc__CommandParameterNameBuilder
         // The provider-specific data source info supplies the prefix and rules, which the name
         // builder copies at creation.
         Core_DataSourceInfo__IBP DataSourceInfo__IBP=ctx.CoreConnection.Dangerous__GetDataSourceInfo__IBP(ctx.Connection);
         my_NewSvcs.RegSvc(
            EngineSvcID.EngineSvc__CommandParameterNameBuilder,
            IBP_EngineSvc__CommandParameterNameBuilder.Create(DataSourceInfo__IBP)
         );
          #endregion
         return my_NewSvcs;
      } //method Init
      
     #region Private service methods
      /// <summary>
      /// Raises an E_FAIL invalid-operation error for the connection. The record carries the
      /// provider's friendly name through push_iif, together with
      /// ErrMessageID.text__not_avail__tag_style.
      /// </summary>
      private
      static
      void
      Helper__ThrowError__IBProvider_Version_Not_Avail(Core_DataSourceInfo DataSourceInfo)
      {
         Core_ExceptionRecord errRecord=new Core_ExceptionRecord(HResultCode.E_FAIL,ErrSourceID.OleDbConnection,ErrMessageID.cn_err__oledb_provider_version_not_avail_1);
         errRecord.
            push_iif(DataSourceInfo.Get__OLEDB_Provider_FriendlyName_N(),ErrMessageID.text__not_avail__tag_style);
         ThrowSysError.invalid_operation(errRecord);
      } //method Helper__ThrowError__IBProvider_Version_Not_Avail
      
      
      /// <summary>
      /// Uses the same error source as the missing-version error, but the record also carries the
      /// reported version and the required minimum as text.
      /// </summary>
      private
      static
      void
      Helper__ThrowError__IBProvider_Version_Is_Old(Core_DataSourceInfo DataSourceInfo)
      {
         Core_ExceptionRecord errRecord=new Core_ExceptionRecord(HResultCode.E_FAIL,ErrSourceID.OleDbConnection,ErrMessageID.cn_err__oledb_provider_version_is_old_3);
         errRecord.
            push_iif(DataSourceInfo.Get__OLEDB_Provider_FriendlyName_N(),ErrMessageID.text__not_avail__tag_style).
            push(DataSourceInfo.Get__OLEDB_Provider_Version_N().Value).
            push(IBP__Const.MinimumSupportProviderVersion.ToString())
         ;
         ThrowSysError.invalid_operation(errRecord);
      } //method Helper__ThrowError__IBProvider_Version_Is_Old
     #endregion
   } //class IBP__Initializer
} //namespace
