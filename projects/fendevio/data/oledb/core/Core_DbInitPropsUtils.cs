/*
 * Builds an OLE DB connection string from a data source's initialization properties.
 * BuildConnectionString writes a Provider element, using the ProgID or else the braced CLSID.
 * Helper__BuildProviderConnectionString then reads the DBINITALL property infos and the values of
 * every property set they name, and sorts and checks both lists. It pairs each non-null value with
 * its info by binary search, converts the value to text and keeps the pairs sorted by lower-case
 * name before appending them. Any exception raised inside is rethrown by BuildConnectionString as
 * an OleDbException carrying a rebuild-failed message, and the helper throwers attach the
 * provider's result code or the offending property's id and name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

using fendevio.data.oledb;
using fendevio.data.oledb.core.dbprops_cvts.utils;

namespace fendevio.data.oledb.core
    {
    internal static class Core_DbInitPropsUtils
        {
        //=====================================================================
        private const ErrSourceID c_ErrSrcID = ErrSourceID.Core_DbInitPropsUtils;

        //=====================================================================
        private struct tagCnStrElement
            {
            //=================================================================
            public TDBPropertyInfo PropInfo;
            /// <summary>
            /// Text form of the property value; only non-null results of
            /// Helper__ConvertPropValueToString are ever stored here.
            /// </summary>
            public string PropValue;

            //=================================================================
            public tagCnStrElement (
                TDBPropertyInfo propInfo,
                string propValue)
                {
                PropInfo = propInfo;
                PropValue = propValue;
                }
            }

        //=====================================================================
        private class tagCnStrElementComparer :
            fendevio.lib.structure.IComparer2<tagCnStrElement, string>
            {
            /// <summary>
            /// All four overloads compare ordinally on lower-case names, so comparing two elements
            /// and comparing an element with a string agree; this lets LowerSearch look up a plain
            /// lower-case name among stored elements.
            /// </summary>
            public int Compare (tagCnStrElement e1, tagCnStrElement e2)
                {
                return (Helper__Compare (
                    e1.PropInfo.name_lower_case,
                    e2.PropInfo.name_lower_case)
                    );
                }

            public int Compare (tagCnStrElement e, string s)
                {
                return (Helper__Compare (
                    e.PropInfo.name_lower_case,
                    s)
                    );
                }

            public int Compare (string s, tagCnStrElement e)
                {
                return (Helper__Compare (
                    s,
                    e.PropInfo.name_lower_case)
                    );
                }

            public int Compare (string s1, string s2)
                {
                return (Helper__Compare (s1, s2));
                }

            static private int Helper__Compare (string s1, string s2)
                {
                // Ordinal comparison ignores culture; because callers pass name_lower_case values,
                // names that differ only in case compare equal and are treated as duplicates.
                return (String.CompareOrdinal (s1, s2));
                }
            }

        //=====================================================================
        static private readonly tagCnStrElementComparer sm_CnStrElementComparer =
            new tagCnStrElementComparer ();

        //=====================================================================
        public static string BuildConnectionString (
            t_com_call_ctx_std call_ctx,
            ErrSourceID callerErrSrcID,
            OleDbConnection ownerConnection,
            Guid providerClassID,
            fendevio.lib.oledb.IDBProperties pIDBProperties)
            {
            // One builder receives both the Provider element and the provider properties; the
            // property loop relies on it already being non-empty to place its separators.
            StringBuilder sb = new StringBuilder ();
            try
                {
                // Falls back to the braced CLSID text when no ProgID is found, so a Provider
                // element is always written.
                string strProviderProgID =
                    Helper__ProgIDFromClassID (call_ctx, providerClassID);
                //-------------------------------------------------------------
                fendevio.lib.structure.ParameterList.CreateTextElement
                    (sb,
                    "Provider",
                    strProviderProgID);

                Helper__BuildProviderConnectionString (call_ctx,
                    sb,
                    ownerConnection,
                    pIDBProperties);
                }
            catch (Exception exc)
                {
                // Wraps whatever was thrown (provider result errors, validation or conversion
                // failures) so the caller gets one OleDbException with E_FAIL, the caller's error
                // source and the rebuild-failed message on top of the inner exception.
                OleDbException oleDbExc = new OleDbException (exc);
                //-------------------------------------------------------------
                oleDbExc.add_error (HResultCode.E_FAIL,
                    callerErrSrcID,
                    ErrMessageID.cn_err__failed_to_rebuild_connection_string_0);
                oleDbExc.raise ();
                }
            return (sb.ToString ());
            }

        //=====================================================================
        static private string Helper__ProgIDFromClassID (
            t_com_call_ctx_std call_ctx,
            Guid classid)
            {
            string progid = null;
            HResultCode hr_tmp = ClsidUtils.ProgIDFromCLSID (call_ctx,
                classid,
                out progid);
            // A failed lookup and an empty or null ProgID are handled the same way.
            if ((hr_tmp.failed ()) || string.IsNullOrEmpty (progid))
                {
                // Format "B" gives the 32 hex digits in braces with hyphens, as
                // {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}, and ToUpper makes the hex letters upper
                // case.
                return (classid.ToString ("B").ToUpper ());
                }
            return (progid);
            }

        //=====================================================================
        static private void Helper__BuildProviderConnectionString (
            t_com_call_ctx_std call_ctx,
            StringBuilder sb,
            OleDbConnection ownerConnection,
            fendevio.lib.oledb.IDBProperties pIDBProperties)
            {
            List<TDBPropertyInfo> propInfoList = null;
            // Starts empty so that, when the provider reports no init properties, the
            // value-reading block is skipped and the loops below run zero times, leaving only the
            // Provider element in sb.
            List<TDBProperty> propList = new List<TDBProperty> ();
            List<tagCnStrElement> cszList;

            // The ID set asks for every initialization property (DBINITALL); the info buffer is
            // created against IDBProperties with that set, and both buffers are disposed at the
            // end of the block.
            using (TDBPropIDSet_Buffer propInfoIDSet_Buffer = TDBPropIDSet_Buffer.Create (StdPropID.DBINITALL))
            using (TDBPropInfoSet_Buffer propInfoSet_Buffer = TDBPropInfoSet_Buffer.Create (call_ctx,
                pIDBProperties,
                propInfoIDSet_Buffer))
                {
                #region Read init property infos
                // Examines the result left in call_ctx by the buffer creation: a failure code
                // raises at once, while a result that did not fail but is still not OK is reported
                // only after the verification below.
                OleDbException opExc = OleDbConnection.Dangerous__ProcessResult (
                    call_ctx,
                    ownerConnection,
                    ErrSourceID.Core_DbInitPropsUtils,
                    ErrMessageID.cn_err__failed_to_read_data_source_init_prop_infos__by_reason_1);
                if ((opExc != null) && (opExc.ErrorCode.oledb_failed ()))
                    {
                    opExc.raise ();
                    }

                propInfoList = propInfoSet_Buffer.GetValues ();

                #region sorting
                // Sorting by ID serves two later steps: the duplicate check compares only
                // neighbours, and LowerSearch by property ID in the pairing loop needs a sorted
                // list.
                if (!fendevio.lib.structure.IsOrdered.Exec (propInfoList,
                    Core_PropertyComparer_ByID.Instance))
                    {
                    // Hope out will recieve small amounts of data
                    // moreove that collection probably 'is near to sorted'
                    // state. So, we can use simplest variant of sorting.
                    propInfoList.Sort (Core_PropertyComparer_ByID.Instance);
                    }
                #endregion

                #region verification
                TDBPropertyInfo pi_curr;
                TDBPropertyInfo pi_prev = null;
                for (int i = 0; i != propInfoList.Count; i++)
                    {
                    pi_curr = propInfoList[i];

                    // Exact equality: an info whose flags are only DBPROPFLAGS_NOTSUPPORTED is
                    // rejected.
                    if (pi_curr.flags == DBPROPFLAGS.DBPROPFLAGS_NOTSUPPORTED)
                        {
                        ThrowError.InterfaceMethodReturnTheNotSupportedProperty (
                            ErrSourceID.OleDbConnectionStringBuilder,
                            "IDBProperties",
                            "GetPropertyInfo",
                            pi_curr.name,
                            pi_curr.id);
                        }

                    // Every entry must carry the DBINIT bit, whatever other bits it also has.
                    if ((pi_curr.flags & DBPROPFLAGS.DBPROPFLAGS_DBINIT) != DBPROPFLAGS.DBPROPFLAGS_DBINIT)
                        {
                        ThrowError.GotInitPropertyWithUnexpectedFlags (
                            ErrSourceID.OleDbConnectionStringBuilder,
                            pi_curr.name,
                            pi_curr.id,
                            pi_curr.flags);
                        }

                    #region Check on equal IDs
                    // With the list sorted, equal IDs sit next to each other, so checking the
                    // previous entry catches every duplicate; for example, two infos with the same
                    // ID end up adjacent and fail here.
                    if (i != 0)
                        {
                        // It is not first element
                        if (pi_prev.id == pi_curr.id)
                            {
                            ThrowError.InterfaceMethodReturnEqualOleDbPropertyIDs (
                                ErrSourceID.Core_DbInitPropsUtils,
                                "IDBProperties",
                                "GetPropertyInfo",
                                pi_curr.id);
                            }
                        }
                    #endregion

                    // move pointers (i * elements is not valid)
                    pi_prev = pi_curr;
                    }

                //-------------------------------------------
                if (!call_ctx.ResultErrorCode.ok ())
                    {
                    // A result that is neither a failure nor OK still aborts the build, with that
                    // code pushed into the error.
                    Helper__ThrowErr__ReadingOfOleDbPropInfosWasFinishedWithNotOkCode
                        (opExc, call_ctx.ResultErrorCode);
                    }
                #endregion
                #endregion
                }

            // When the provider reports no init properties, no values are requested and propList
            // stays empty.
            if (propInfoList.Count > 0)
                {
                // Adds a GUID whenever it differs from the last one added; for example, infos with
                // set GUIDs A,A,B,B give [A,B], which becomes the set list for the value request.
                List<Guid> guidList = new List<Guid> ();
                for (int i = 0; i != propInfoList.Count; i++)
                    {
                    TDBPropertyInfo propInfo = propInfoList[i];
                    // The i == 0 test ensures Back is only called once guidList holds an entry.
                    if ((i == 0) ||
                        (fendevio.lib.structure.ArrayUtils.Back (guidList) != propInfo.id.guid)
                        )
                        {
                        // It is first element or we comparing different GUIDs
                        guidList.Add (propInfo.id.guid);
                        }
                    }
                #region Read init property values
                // The value request is built from the GUID list alone; any returned property that
                // has no matching info entry is rejected in the pairing loop below.
                using (TDBPropIDSet_Buffer propValIDSet_Buffer = TDBPropIDSet_Buffer.Create (guidList))
                using (TDBPropertySet_Buffer propValSet_Buffer = TDBPropertySet_Buffer.Create (call_ctx,
                    pIDBProperties,
                    propValIDSet_Buffer))
                    {
                    // Same two-stage handling as for the infos: a failure raises now, and a not-OK
                    // result is reported after verification.
                    OleDbException opExc = OleDbConnection.Dangerous__ProcessResult (
                        call_ctx,
                        ownerConnection,
                        ErrSourceID.Core_DbInitPropsUtils,
                        ErrMessageID.cn_err__failed_to_read_data_source_init_prop_values__by_reason_1);
                    if ((opExc != null) && (opExc.ErrorCode.oledb_failed ()))
                        {
                        opExc.raise ();
                        }

                    propList = propValSet_Buffer.GetValues ();

                    #region sorting
                    // Sorted so the duplicate check only has to compare neighbours; the pairing
                    // loop later walks propList in this order.
                    if (!fendevio.lib.structure.IsOrdered.Exec (propList,
                        Core_PropertyComparer_ByID.Instance))
                        {
                        // Hope out will recieve small amounts of data
                        // moreove that collection probably 'is near to sorted'
                        // state. So, we can use simplest variant of sorting.
                        propList.Sort (Core_PropertyComparer_ByID.Instance);
                        }
                    #endregion

                    #region verification
                    TDBProperty prop_curr;
                    TDBProperty prop_prev = null;
                    for (int i = 0; i != propList.Count; i++)
                        {
                        prop_curr = propList[i];

                        // Any status other than OK aborts the build, even for a property that
                        // would later be skipped for having a null value.
                        if (prop_curr.status != DBPROPSTATUS.DBPROPSTATUS_OK)
                            {
                            ThrowError.GotBadStatusOfInitPropValue (
                                ErrSourceID.Core_DbInitPropsUtils,
                                prop_curr.id,
                                prop_curr.status);
                            }

                        #region Check on equal IDs
                        if (i != 0)
                            {
                            // It is not first element
                            if (prop_prev.id == prop_curr.id)
                                {
                                ThrowError.InterfaceMethodReturnEqualOleDbPropertyIDs (
                                    ErrSourceID.Core_DbInitPropsUtils,
                                    "IDBProperties",
                                    "GetProperties",
                                    prop_curr.id);
                                }
                            }
                        #endregion

                        // move pointers (i * elements is not valid)
                        prop_prev = prop_curr;
                        }

                    //-------------------------------------------
                    if (!call_ctx.ResultErrorCode.ok ())
                        {
                        Helper__ThrowErr__ReadingOfOleDbPropValuesWasFinishedWithNotOkCode
                            (opExc, call_ctx.ResultErrorCode);
                        }
                    #endregion
                    }
                #endregion
                }
            // else ... empty connection string

            cszList = new List<tagCnStrElement> ();
            // Pairs each value with its info; the binary search over propInfoList is valid because
            // that list was sorted with the same ID comparer.
            for (int i = 0; i != propList.Count; i++)
                {
                TDBProperty prop = propList[i];
                #region Search source PropInfo (may be need to construct full conn string
                fendevio.lib.structure.SearchResult<int> idx_PropInfo_srch_rslt =
                    fendevio.lib.structure.LowerSearch.Exec (propInfoList,
                        prop.id,
                        Core_PropertyComparer_ByID.Instance
                        );
                // A value whose ID has no info entry throws, and because this lookup runs before
                // the null check, a null value with an unknown ID also throws.
                if (!idx_PropInfo_srch_rslt.result)
                    {
                    // Property Set contains PropertyID, that is not in Property Infos Set
                    ThrowError.InterfaceMethodReturnUnexpectedOleDbProperty
                        (ErrSourceID.Core_DbInitPropsUtils,
                        "IDBProperties", "GetProperties",
                        prop.id);
                    }
                #endregion

                // Null values add nothing to the connection string.
                if (prop.value == null)
                    {
                    // Skip properties with NULL values
                    }
                else
                    {
                    // position is the index of the match, since result was true.
                    TDBPropertyInfo propInfo = propInfoList[idx_PropInfo_srch_rslt.position];
                    #region Very naive verification
                    // An info with a null or empty name cannot form a keyword and aborts the
                    // build.
                    if (string.IsNullOrEmpty (propInfo.name))
                        {
                        Helper__ThrowErr__OleDbPropHasEmptyName (propInfo);
                        }
                    // Naive check
                    if (Core_ConnectionOptions.IsSystemProperty (propInfo.name))
                        {
                        // A name that Core_ConnectionOptions.IsSystemProperty reports as a system
                        // property is rejected, so provider properties cannot reuse it.
                        Helper__ThrowErr__OleDbPropUsesReservedName (propInfo);
                        }
                    #endregion

                    string strKeywordValue = null;
                    try
                        {
                        // A conversion failure is rewrapped with the property name, its id and the
                        // CLR type of the value, so the message identifies which property broke.
                        strKeywordValue = Helper__ConvertPropValueToString (prop.value);
                        }
                    catch (Exception exc)
                        {
                        Core_ExceptionRecord exr =
                            new Core_ExceptionRecord (HResultCode.E_FAIL,
                                ErrSourceID.Core_DbInitPropsUtils,
                                ErrMessageID.prop_err__failed_to_convert_property_value_to_string_4);
                        exr
                            .push (propInfo.name)
                            .push2 (propInfo.id)
                            .push (prop.value.GetType ())
                            ;

                        ThrowSysError.invalid_operation (
                            exr,
                            exc);
                        }
                    // Helper__ConvertPropValueToString returns null for a null input and, in its
                    // default branch, after the throw call; such a value is not inserted.
                    if (strKeywordValue != null)
                        {
                        #region Insertion -- ordering & check on dubplicates
                        // LowerSearch gives either the matching element or the insertion point
                        // that keeps cszList ordered by lower-case name.
                        fendevio.lib.structure.SearchResult<int> dict_srch_rslt =
                            fendevio.lib.structure.LowerSearch.Exec (cszList,
                            propInfo.name_lower_case,
                            sm_CnStrElementComparer
                            );
                        // Two infos whose lower-case names are equal, such as "Mode" and "MODE",
                        // cannot both be written, so this throws and names both infos.
                        if (dict_srch_rslt.result)
                            {
                            // Duplicate has been found
                            ThrowError.DuplicationOfInitPropName (
                                ErrSourceID.Core_DbInitPropsUtils,
                                propInfo, cszList[dict_srch_rslt.position].PropInfo);
                            }

                        // Inserting at the search position keeps cszList sorted, so properties are
                        // written in ordinal order of their lower-case names; for example, "data
                        // source" comes before "mode" whatever order the provider returned them
                        // in.
                        cszList.Insert (dict_srch_rslt.position, new tagCnStrElement (propInfo, strKeywordValue));
                        #endregion
                        }
                    }
                }

            // The Provider element is already in sb, so every property element, including the
            // first, is preceded by a semicolon.
            for (int i = 0; i != cszList.Count; i++)
                {
                #region Separator Processing
                if (sb.Length > 0)
                    {
                    // Not first
                    sb.Append (";");
                    }
                #endregion

                fendevio.lib.structure.ParameterList.CreateTextElement (
                    sb,
                    cszList[i].PropInfo.name,
                    cszList[i].PropValue);
                }
            }

        //=====================================================================
        static private string Helper__ConvertPropValueToString (object value)
            {
            // Checked before GetType so a null value returns null instead of throwing.
            if (value == null)
                {
                return (null);
                }
            // The switch is on TypeCode, so an enum value takes its underlying integer case and is
            // written as a number rather than a name; float, double, decimal, char and DateTime
            // values reach the default branch.
            switch (Type.GetTypeCode (value.GetType ()))
                {
                case TypeCode.String:
                    {
                    return ((string) value);
                    }

                case TypeCode.Boolean:
                    {
                    // Booleans go through the shared Boolean-to-string converter instead of
                    // bool.ToString.
                    return (Core_DBPropCvt__Utils__Boolean_to_String.Exec ((bool) value));
                    }

                case TypeCode.SByte:
                    {
                    // Integer types are written with their parameterless ToString.
                    return (((sbyte) value).ToString ());
                    }

                case TypeCode.Int16:
                    {
                    return (((Int16) value).ToString ());
                    }

                case TypeCode.Int32:
                    {
                    return (((Int32) value).ToString ());
                    }

                case TypeCode.Int64:
                    {
                    return (((Int64) value).ToString ());
                    }

                case TypeCode.Byte:
                    {
                    return (((byte) value).ToString ());
                    }

                case TypeCode.UInt16:
                    {
                    return (((ushort) value).ToString ());
                    }

                case TypeCode.UInt32:
                    {
                    return (((uint) value).ToString ());
                    }

                case TypeCode.UInt64:
                    {
                    return (((UInt64) value).ToString ());
                    }

                default:
                    {
                    // Неизвестный тип -- по умолчанию трактуем его как неправильный тип для текстового свойства.
                    // В реальности тип может быть очень "приятным", например Currency или Decimal -- в этом случае
                    // сообщение об ошибке будет не очень информативное, тем не менее. Но в данном коде эта функция
                    // вызывается ТОЛЬКО когда свойство воспринимается как текстовое. Так что это очевидная ошибка
                    ThrowSysError.cant_convert_value_between_types (ErrSourceID.Core_DbInitPropsUtils, value.GetType (), fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_String);
                    return (null);
                    }
                }
            }

        //=====================================================================
        static private void Helper__ThrowErr__ReadingOfOleDbPropInfosWasFinishedWithNotOkCode (OleDbException opExc, HResultCode opErrCode)
            {
            // Wraps the exception from ProcessResult, adds an E_FAIL entry with the info-read
            // message, pushes the not-OK result code as its argument and raises.
            OleDbException oleDbExc = new OleDbException (opExc);
            //-------------------------------------------------------------
            oleDbExc.add_error (HResultCode.E_FAIL,
                ErrSourceID.Core_DbInitPropsUtils,
                ErrMessageID.cn_err__reading_data_source_init_prop_infos_finished_with_no_ok_result_code_1);
            oleDbExc
                .push (opErrCode)
                .raise ();
            }

        //=====================================================================
        static private void Helper__ThrowErr__ReadingOfOleDbPropValuesWasFinishedWithNotOkCode (OleDbException opExc, HResultCode opErrCode)
            {
            // Same as the info variant, but with the message for reading property values.
            OleDbException oleDbExc = new OleDbException (opExc);
            //-------------------------------------------------------------
            oleDbExc.add_error (HResultCode.E_FAIL,
                ErrSourceID.Core_DbInitPropsUtils,
                ErrMessageID.cn_err__reading_data_source_init_prop_values_finished_with_no_ok_result_code_1);
            oleDbExc
                .push (opErrCode)
                .raise ();
            }

        //=====================================================================
        static private void Helper__ThrowErr__OleDbPropHasEmptyName (TDBPropertyInfo propInfo)
            {
            // Only the property id is recorded, since the name is the missing part.
            Core_ExceptionRecord exr =
                new Core_ExceptionRecord (HResultCode.E_FAIL,
                    ErrSourceID.Core_DbInitPropsUtils,
                    ErrMessageID.prop_err__oledb_prop_has_empty_name_2);
            exr
                .push2 (propInfo.id);

            ThrowSysError.invalid_operation (exr);
            }

        //=====================================================================
        static private void Helper__ThrowErr__OleDbPropUsesReservedName (TDBPropertyInfo propInfo)
            {
            // Records both the id and the reserved name for the message.
            Core_ExceptionRecord exr =
                new Core_ExceptionRecord (HResultCode.E_FAIL,
                    ErrSourceID.Core_DbInitPropsUtils,
                    ErrMessageID.prop_err__oledb_prop_has_reserved_name_3);
            exr
                .push2 (propInfo.id)
                .push (propInfo.name);

            ThrowSysError.invalid_operation (exr);
            }
        }
    }
