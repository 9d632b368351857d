/*
 * Loads localized error-source names and error messages from two embedded string resources of this
 * assembly and formats them with arguments. Two static MsgResourceBuilder instances, one keyed by
 * com_err_src_id and one by com_err_msg_id, share a single callback that turns each argument into
 * text. A source ID can appear as a message argument, so that callback resolves it through the
 * sources builder. In that way the messages builder depends on the sources builder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using fendevio.lib.resources;
using fendevio.lib.structure;

	namespace fendevio.lib.com
	{
	internal static class Internal_ErrResourceUtils
	{
		private const string c_ResName__sources = "fendevio.lib.resources.com.error_sources";
		private const string c_ResName__messages = "fendevio.lib.resources.com.error_messages";

		/// <summary>
		/// Source names are built through the sources builder with no argument list.
		/// </summary>
		public static string GetSourceName(CultureInfo culture_info, com_err_src_id src_id)
		{
			return sm_Src.BuildMessage(culture_info, src_id, null);
		}
		public static string BuildMessage(CultureInfo culture_info, com_err_msg_id msg_id, IList<object> args)
		{
			return sm_Msg.BuildMessage(culture_info, msg_id, args);
		}
		/// <summary>
		/// Does the same as BuildMessage but takes the arguments as a params array, so callers can
		/// list them inline.
		/// </summary>
		public static string FormatMessage(CultureInfo culture_info, com_err_msg_id msg_id, params object[] args)
		{
			return sm_Msg.BuildMessage(culture_info, msg_id, args);
		}
		public static StrResourceLoader<com_err_src_id> GetLoader_for_sources()
		{
			return sm_Src.GetLoader();
		}
		public static StrResourceLoader<com_err_msg_id> GetLoader_for_messages()
		{
			return sm_Msg.GetLoader();
		}
		/// <summary>
		/// Converts one message argument to text. Each type is matched by exact type equality, and
		/// the first match wins. Null becomes "#NULL", and a source ID becomes its localized name
		/// through sm_Src. An HResultCode becomes its readable name, and a Guid becomes its
		/// upper-case string form. Any value with no matching branch goes to PushObject.
		/// </summary>
		private static void Helper__MsgParamPusher(StringFormatter fmsg, CultureInfo ci, object param)
		{
			if (param == null)
			{
				fmsg.Push("#NULL");
				return;
			}
			Type par_type = param.GetType();
			if (par_type.Equals(typeof(com_err_src_id)))
			{
				fmsg.Push(sm_Src.FormatMessage(ci, (com_err_src_id)param));
				return;
			}
			if (par_type.Equals(TypeCache.TypeOf__ComLib_HResultCode))
			{
				fmsg.Push(HResultUtils.ToHumanName((HResultCode)param));
				return;
			}
			if (par_type.Equals(TypeCache.TypeOf__System_Type))
			{
				fmsg.Push(((Type)param).FullName);
				return;
			}
			if (par_type.Equals(TypeCache.TypeOf__System_Guid))
			{
				fmsg.Push(((Guid)param).ToString().ToUpper());
				return;
			}
			if (par_type.Equals(TypeCache.TypeOf__System_TimeSpan))
			{
				fmsg.Push(DateTimeUtils.SystemTimeSpanToString_G((TimeSpan)param));
				return;
			}
			if (par_type.Equals(TypeCache.TypeOf__OleAutoLib_VarTypeCode))
			{
				fmsg.Push(((fendevio.lib.ole_auto.VarTypeCode)param).ToString());
				return;
			}
			if (par_type.Equals(TypeCache.TypeOf__OleDbLib__DBKINDENUM))
			{
				fmsg.Push(((fendevio.lib.oledb.DBKINDENUM)param).ToString());
				return;
			}
			fmsg.PushObject(param);
		}
		/// <summary>
		/// Both builders read resources from the executing assembly and are given
		/// Helper__MsgParamPusher as their argument callback.
		/// </summary>
		private static readonly MsgResourceBuilder<com_err_src_id> sm_Src = new MsgResourceBuilder<com_err_src_id>(Assembly.GetExecutingAssembly(), c_ResName__sources, Helper__MsgParamPusher);
		private static readonly MsgResourceBuilder<com_err_msg_id> sm_Msg = new MsgResourceBuilder<com_err_msg_id>(Assembly.GetExecutingAssembly(), c_ResName__messages, Helper__MsgParamPusher);
	}
	}
