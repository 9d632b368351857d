/*
 * Holds well-known COM interface IDs as GUID fields, together with bug-check helpers. Each helper
 * builds a t_com_error_record with a fixed code and message ID, pushes the source ID and the
 * caller's strings as message arguments, and hands the record to a throw helper.
 */
using System;
using fendevio.lib.structure.exceptions;
using fendevio.lib.structure;

namespace fendevio.lib.com
{
public static class StdComIID
{
	public static readonly Guid IID_NULL = Guid.Empty; //!< IID of NULL interface. {00000000-0000-0000-0000-000000000000}
	//
	// interface\
	//
	public static readonly Guid IID_IUnknown = new Guid(0,0,0,0xC0,0x00,0x00,0x00,0x00,0x00,0x00,0x46); //!< IID of IUnknown. {00000000-0000-0000-c000-000000000046}
	public static readonly Guid IID_IErrorInfo = new Guid(0x1CF2B120,0x547D,0x101B,0x8E,0x65,0x08,0x00,0x2B,0x2B,0xD1,0x19); //!< IID of IErrorInfo. {1CF2B120-547D-101B-8E65-08002B2BD119}
	public static readonly Guid IID_IPersist = new Guid(268,0,0,0xC0,0x00,0x00,0x00,0x00,0x00,0x00,0x46); //!< IID of IPersist. {0000010c-0000-0000-c000-000000000046}
	public static readonly Guid IID_IPersistFile = new Guid(267,0,0,0xC0,0x00,0x00,0x00,0x00,0x00,0x00,0x46); //!< IID of IPersistFile. {0000010b-0000-0000-c000-000000000046}
}

// --------------------
//  throw_bug_check
// --------------------
internal static class throw_bug_check
{
	/// <summary>
	/// Builds an E_FAIL record and pushes four arguments in the chained order source ID, place,
	/// point, reason. That order sets the argument order of the message.
	/// </summary>
	public static void generic(com_err_src_id src_id, string place, string point, string reason)
	{
		t_com_error_record err_rec = new t_com_error_record(HResultCode.E_FAIL, src_id, com_err_msg_id.bug_check__generic__4);
		err_rec.push(src_id).push(place).push(point).push(reason);
		throw_sys_error.invalid_operation(err_rec);
	}
	/// <summary>
	/// Both deserialization checks use COR_E_SERIALIZATION and push the source ID first, then the
	/// check point or property name, before handing the record to the structure library's
	/// serialization throw helper.
	/// </summary>
	public static void deserialization__wrong_state(com_err_src_id src_id, string check_point)
	{
		t_com_error_record err_rec = new t_com_error_record(HResultCode.COR_E_SERIALIZATION, src_id, com_err_msg_id.bug_check__deserialization__wrong_state_2);
		err_rec.push(src_id).push(check_point);
		fendevio.lib.structure.exceptions.throw_error.serialization(err_rec);
	}
	public static void deserialization__null_obj_ptr(com_err_src_id src_id, string prop_name)
	{
		t_com_error_record err_rec = new t_com_error_record(HResultCode.COR_E_SERIALIZATION, src_id, com_err_msg_id.bug_check__deserialization__null_obj_ptr_2);
		err_rec.push(src_id).push(prop_name);
		fendevio.lib.structure.exceptions.throw_error.serialization(err_rec);
	}
}
	}
