/*
 * Resolves localized error-source names and error-message texts from two embedded string
 * resources, one keyed by ErrSourceID and one by ErrMessageID. Both builders share
 * Helper__MsgParamPusher, which turns each message argument into text. It recurses into the
 * builders for nested source or message IDs, so one message can embed another's localized text in
 * the same culture. The two loader accessors expose the resource loaders of those same builders.
 */
using System;
using System.Reflection;
using System.Globalization;

using fendevio.lib.com;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using System.Collections.Generic;
using fendevio.lib.resources;
using fendevio.lib.structure;
using System.Data.Common;

using fendevio.data.oledb.structure;

using ComLib = fendevio.lib.com;

namespace fendevio.data.oledb
{
    internal static class ErrResourceUtils
    {
        /// <summary>
        /// Each builder is created once with the executing assembly and a manifest resource name.
        /// Both are given the same pusher as a method group, and that pusher reads sm_Src and
        /// sm_Msg, so both fields must be assigned before any argument is formatted.
        /// </summary>
        private static readonly MsgResourceBuilder<ErrSourceID> sm_Src = new MsgResourceBuilder<ErrSourceID>(Assembly.GetExecutingAssembly(), "fendevio.data.oledb.source.error_services.ErrSourceID", Helper__MsgParamPusher);
        private static readonly MsgResourceBuilder<ErrMessageID> sm_Msg = new MsgResourceBuilder<ErrMessageID>(Assembly.GetExecutingAssembly(), "fendevio.data.oledb.source.error_services.ErrMessageID", Helper__MsgParamPusher);

        /// <summary>
        /// Source names take no arguments, so null is passed as the argument list.
        /// </summary>
        public static string GetSourceName(CultureInfo culture_info, ErrSourceID src_id)
        {
            return sm_Src.BuildMessage(culture_info, src_id, null);
        }

        /// <summary>
        /// This is the list form, for callers that already hold the arguments collected;
        /// FormatMessage below is the params form of the same lookup on sm_Msg.
        /// </summary>
        public static string BuildMessage(CultureInfo culture_info, ErrMessageID msg_id, IList<object> args)
        {
            return sm_Msg.BuildMessage(culture_info, msg_id, args);
        }
        public static string FormatMessage(CultureInfo culture_info, ErrMessageID msg_id, params object[] args)
        {
            return sm_Msg.FormatMessage(culture_info, msg_id, args);
        }

        public static StrResourceLoader<ErrSourceID> GetLoader_for_sources()
        {
            return sm_Src.GetLoader();
        }
        public static StrResourceLoader<ErrMessageID> GetLoader_for_messages()
        {
            return sm_Msg.GetLoader();
        }

        /// <summary>
        /// Converts one message argument to text and pushes it onto fmsg, choosing by the
        /// argument's runtime type. Most checks compare the exact type, so a derived type matches
        /// only the two IsAssignableFrom checks (Type and IErrorText) or falls through to
        /// PushObject. Every branch returns right after its push, so each argument yields exactly
        /// one pushed value.
        /// </summary>
        private static void Helper__MsgParamPusher(StringFormatter fmsg, CultureInfo ci, Object param)
        {
            // A null argument becomes the marker #NULL instead of reaching GetType, which would
            // throw on null.
            if (param == null)
            {
                fmsg.Push("#NULL");
                return;
            }

            Type type = param.GetType();

#region src_and_msg
            // A nested source or message ID is formatted in the same culture with no arguments of
            // its own; an ErrSourceID inside an error message is thus replaced by that source's
            // localized name.
            if (type.Equals(Structure_TypeCache.TypeOf__ErrSourceID))
            {
                fmsg.Push(sm_Src.FormatMessage(ci, (ErrSourceID)param));
                return;
            }
            if (type.Equals(Structure_TypeCache.TypeOf__ErrMessageID))
            {
                fmsg.Push(sm_Msg.FormatMessage(ci, (ErrMessageID)param));
                return;
            }

#endregion src_and_msg
#region system_objs
            if (type.Equals(Structure_TypeCache.TypeOf__ComLib_HResultCode))
            {
                fmsg.Push(ComLib.HResultUtils.ToHumanName((HResultCode)param));
                return;
            }

            // Guids are pushed in their default form (32 hex digits in hyphen-separated groups)
            // converted to upper case.
            if (type.Equals(Structure_TypeCache.TypeOf__System_Guid))
            {
                fmsg.Push(param.ToString().ToUpper());
                return;
            }

            // IsAssignableFrom is needed because the runtime type of a Type argument is a Type
            // subclass, so an Equals check against typeof(Type) would not match. The type's full
            // name is pushed.
            if (Structure_TypeCache.TypeOf__System_Type.IsAssignableFrom(type))
            {
                fmsg.Push(((Type)param).FullName);
                return;
            }
            #endregion system_objs
            #region oledb_lib_objs

            // This enum and the ones after it are pushed through ToString, which gives the member
            // name, or the number when the value has no named member.
            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib__DBPROPVAL__CONNECTIONSTATUS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBPROPSTATUS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBPROPOPTIONS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBPROPFLAGS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBSTATUS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBBINDSTATUS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBPARAMIO))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBPARAMFLAGS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBCOLUMNFLAGS))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBTypeCode))
            {
                fmsg.Push(param.ToString());
                return;
            }

#endregion
#region data_service__system_types

            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_IsolationLevel))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__OleDbLib_DBLITERAL))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_ParameterDirection))
            {
                fmsg.Push(param.ToString());
                return;
            }
            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_DbType))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_CommandBehavior))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_CommandType))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_DataRowVersion))
            {
                fmsg.Push(param.ToString());
                return;
            }

            if (type.Equals(Structure_TypeCache.TypeOf__SystemData_UpdateRowSource))
            {
                fmsg.Push(param.ToString());
                return;
            }

            // oledb_definitions
            if (type.Equals(Structure_TypeCache.TypeOf__OleDbType))
            {
                fmsg.Push(param.ToString());
                return;
            }

            // OleAuto
            if (type.Equals(Structure_TypeCache.TypeOf__OleAutoLib_VarTypeCode))
            {
                fmsg.Push(param.ToString());
                return;
            }

            // DBNull.Value becomes #DBNULL, kept distinct from #NULL for a null reference.
            if (type.Equals(Structure_TypeCache.TypeOf__System_DBNull))
            {
                fmsg.Push("#DBNULL");
                return;
            }
#endregion
#region structure_lib
            // Objects that supply their own text are asked for it in the requested culture; this
            // interface check runs only after all exact-type checks fail.
            if (Structure_TypeCache.TypeOf__StructureLib_IErrorText.IsAssignableFrom(type))
            {
                fmsg.Push(((IErrorText)param).GetText(ci));
                return;
            }
#endregion
            // Any other argument is left to the formatter's generic object handling.
            fmsg.PushObject(param);
        }
    }
}
