/*
 * Defines the typed value holders the connection-string builder uses for keywords it manages
 * itself, plus a name comparer for them. sys_property_flags tunes each holder. tag_sys_property
 * declares the shared contract: name, active, visibility, restart flags, boxed value and reset.
 * The bool, int, string and nested-transaction-rules subclasses each keep a default and a current
 * value. Their setters convert the input, fall back to the default on a null result (the enum
 * holder on null input, the string holder also on a disallowed empty string), and report failures
 * under the keyword name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.lib.oledb;

using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core_ui;
using fendevio.data.oledb.core.dbprops_cvts;
using fendevio.data.oledb.core.dbprops_svcs.NetProvider;


namespace fendevio.data.oledb
{
public sealed partial class OleDbConnectionStringBuilder
{
#region general

/// <summary>
/// Flags that decide cache reset on change, whether an empty string is kept, and whether the
/// keyword is always listed.
/// </summary>
[Flags]
private enum sys_property_flags
{
    /// <summary>
    /// Distinct bits, so flags combine with |; for example, can_be_empty | always_visible is
    /// 0x000C. The two restart flags are read separately for a set and for a reset.
    /// </summary>
    need_restart_provider__on_set = 0x0001,
    need_restart_provider__on_reset = 0x0002,
    /// <summary>
    /// Read only by the string holder. The other holders always report themselves active.
    /// </summary>
    can_be_empty = 0x0004,
    always_visible = 0x0008
}

/// <summary>
/// A typed store for a keyword the builder handles itself. Each value setter converts its input and
/// throws a failed-to-set error for the keyword when conversion fails.
/// </summary>
private abstract class tag_sys_property
{
    /// <summary>
    /// Fixed at construction; the comparer orders holders by it.
    /// </summary>
    private readonly string m_name;

    /// <summary>
    /// Whether the holder currently carries a value. Only the string holder can report false.
    /// </summary>
    public abstract bool active
    {
        get;
    }

    public abstract bool always_visible
    {
        get;
    }

    public abstract bool need_restart_provider__on_set
    {
        get;
    }

    public abstract bool need_restart_provider__on_reset
    {
        get;
    }

    /// <summary>
    /// The getter boxes the typed field on every read. Each setter converts its input to the
    /// holder's type.
    /// </summary>
    public abstract object value
    {
        get; set;
    }

    /// <summary>
    /// Restores the default given at construction, or the fixed None constant for the enum holder.
    /// </summary>
    public abstract void reset_value();

    public tag_sys_property(string name)
    {
        m_name = name;
    }

    public string name
    {
        get { return m_name; }
    }
}

sealed class tag_sys_property__bool : tag_sys_property
{
    /// <summary>
    /// Both the initial value and what reset_value restores.
    /// </summary>
    private readonly bool m_def_value;
    private readonly sys_property_flags m_flags;

    private bool m_value; 

    public tag_sys_property__bool(string name, sys_property_flags flags, bool def_value) : base(name)
    {
        m_def_value = def_value;
        m_flags = flags;
        m_value = def_value;
    }

    /// <summary>
    /// Bool, int and enum properties always hold a value, so they are never removed after a set.
    /// </summary>
    public override bool active
    {
        get 
        { 
            return true; 
        }
    }

    public override bool always_visible 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.always_visible) != 0; 
        }
    }

    public override bool need_restart_provider__on_set 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.need_restart_provider__on_set) != 0; 
        }
    }

    public override bool need_restart_provider__on_reset 
    { 
        get 
        {
            return (m_flags & sys_property_flags.need_restart_provider__on_reset) != 0;
        }
    }

    public override object value
    { 
        get 
        {
            return m_value;
        }
        set
        {
            // Initialized for definite assignment. If conversion throws, the failure helper runs
            // while this is still null.
            bool? knownValue = null;
            try
            {
                knownValue = Core_DBPropCvt__ToBoolean.Exec(value);
            }
            catch (Exception e)
            {
                Helper__ThrowError__FailedToSetNewValue(name, e);
            }

            // A null conversion result resets the property to its default instead of storing
            // false.
            if (!knownValue.HasValue)
            {
                reset_value();
            }
            else
            {
                m_value = knownValue.Value;
            }
        }
    }

    public override void reset_value()
    {
        m_value = m_def_value;
    }

    /// <summary>
    /// Unboxed read for callers that know the holder's type.
    /// </summary>
    public bool typed_value
    {
        get { return m_value; }
    }
}

/// <summary>
/// Same contract as the bool holder, converting through the Int32 converter.
/// </summary>
sealed class tag_sys_property__int : tag_sys_property
{
    private readonly int m_def_value;
    private readonly sys_property_flags m_flags;

    private int m_value; 

    public tag_sys_property__int(string name, sys_property_flags flags, int def_value) : base(name)
    {
        m_def_value = def_value;
        m_flags = flags;
        m_value = def_value;
    }

    public override bool active
    {
        get 
        { 
            return true; 
        }
    }

    public override bool always_visible 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.always_visible) != 0; 
        }
    }

    public override bool need_restart_provider__on_set 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.need_restart_provider__on_set) != 0; 
        }
    }

    public override bool need_restart_provider__on_reset 
    { 
        get 
        {
            return (m_flags & sys_property_flags.need_restart_provider__on_reset) != 0;
        }
    }

    public override object value
    { 
        get 
        {
            return m_value;
        }
        set
        {
            int? knownValue = null;
            try
            {
                knownValue = Core_DBPropCvt__ToInt32.Exec(value);
            }
            catch (Exception e)
            {
                Helper__ThrowError__FailedToSetNewValue(name, e);
            }

            // A null conversion result restores the default, -13 for OLE DB Services.
            if (!knownValue.HasValue)
            {
                reset_value();
            }
            else
            {
                m_value = knownValue.Value;
            }
        }
    }

    public override void reset_value()
    {
        m_value = m_def_value;
    }

    public int typed_value
    {
        get { return m_value; }
    }
}


sealed class tag_sys_property__NetProvider_NestedTransRules : tag_sys_property
{
    /// <summary>
    /// A constant name, so every instance of this holder manages the same keyword.
    /// </summary>
    private const string c_name = "NetProv:NestedTransRules";
    /// <summary>
    /// None is both the initial value and what reset restores.
    /// </summary>
    private const OleDbPropertiesValues.NetProvider.NestedTransRules c_def_value = OleDbPropertiesValues.NetProvider.NestedTransRules.None;

    private readonly sys_property_flags m_flags;

    private OleDbPropertiesValues.NetProvider.NestedTransRules m_value; 

    public tag_sys_property__NetProvider_NestedTransRules(sys_property_flags flags) : base(c_name)
    {
        m_flags = flags;
        m_value = c_def_value;
    }

    public override bool active
    {
        get 
        { 
            return true; 
        }
    }

    public override bool always_visible 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.always_visible) != 0; 
        }
    }

    public override bool need_restart_provider__on_set 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.need_restart_provider__on_set) != 0; 
        }
    }

    public override bool need_restart_provider__on_reset 
    { 
        get 
        {
            return (m_flags & sys_property_flags.need_restart_provider__on_reset) != 0;
        }
    }

    public override object value
    { 
        get 
        {
            return m_value;
        }
        set
        {
            // Null means reset here; other values go through the enum service conversion.
            if (value == null)
            {
                reset_value();
                return;
            }

            try
            {
                // m_value changes only if ConvertValue returns. On an exception the previous value
                // stays, and the failure is reported against this keyword.
                m_value = Core_DBPropSvc__NetProvider__NestedTransRules.ConvertValue(value);
            }
            catch (Exception e)
            {
                Helper__ThrowError__FailedToSetNewValue(name, e);
            }
        }
    }

    public override void reset_value()
    {
        m_value = c_def_value;
    }

    public OleDbPropertiesValues.NetProvider.NestedTransRules typed_value 
    { 
        get 
        {
            return m_value;
        }
    }
}


sealed class tag_sys_property__string : tag_sys_property
{
    /// <summary>
    /// May be null. With a null default, a reset leaves the holder inactive.
    /// </summary>
    private readonly string m_def_value;
    private readonly sys_property_flags m_flags;

    private string m_value; 

    public tag_sys_property__string(string name, sys_property_flags flags, string def_value) : base(name)
    {
        m_def_value = def_value;
        m_flags = flags;
        m_value = def_value;
    }

    /// <summary>
    /// Inactive means unset: the value is null, or empty when empty is not allowed. The indexer
    /// setter uses this to turn the assignment into a removal.
    /// </summary>
    public override bool active
    { 
        get 
        { 
            if(m_value == null)
            {
                return false;
            }

            // Example: "" counts as inactive unless can_be_empty is set, in which case it is a
            // real value.
            if(m_value.Length == 0 && (m_flags & sys_property_flags.can_be_empty) == 0)
            {
                return false;
            }

            return true; 
        }
    }

    public override bool always_visible 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.always_visible) != 0; 
        }
    }

    public override bool need_restart_provider__on_set 
    { 
        get 
        { 
            return (m_flags & sys_property_flags.need_restart_provider__on_set) != 0; 
        }
    }

    public override bool need_restart_provider__on_reset 
    { 
        get 
        {
            return (m_flags & sys_property_flags.need_restart_provider__on_reset) != 0;
        }
    }

    public override object value
    { 
        get 
        {
            return m_value;
        }
        set
        {
            string str = null;
            try
            {
                str = Core_DBPropCvt__ToString.Exec(value);
            }
            catch (Exception e)
            {
                Helper__ThrowError__FailedToSetNewValue(name, e);
            }

            // A null conversion result always resets, with or without can_be_empty.
            if (str == null)
            {
                reset_value();
                return;
            }

            // Without can_be_empty, an empty string means unset; with it, an empty Password or
            // Integrated Security is kept as an explicit value.
            if (str.Length == 0 && (m_flags & sys_property_flags.can_be_empty) == 0)
            {
                reset_value();
                return;
            }

            // Example: without can_be_empty and with a null default, setting "" resets the value
            // to null and active turns false. With can_be_empty, "" is stored here and active
            // stays true.
            m_value = str;
        }
    }

    public override void reset_value()
    {
        m_value = m_def_value;
    }

    public string typed_value
    {
        get 
        {
            return m_value;
        }
    }
}

/// <summary>
/// Uses the base name comparison so that system properties, provider properties and keyword lists
/// all sort and search in the same order.
/// </summary>
sealed class tag_comparer_by_name : Core_PropertyComparer_ByName, 
    IComparer2<tag_sys_property, string>,
    IComparer2<string, string>,
    IComparer<tag_sys_property>
{
    public int Compare(tag_sys_property x1, tag_sys_property x2)
    {
        // Reference equality is a shortcut that skips the name comparison.
        if(x1 == x2)
        {
            return 0;
        }

        // Uses the inherited string comparison, so holders order exactly as their names do. A null
        // holder paired with a non-null one throws when its name is read.
        return Compare(x1.name, x2.name);
    }

    /// <summary>
    /// These mixed overloads let a holder be compared with a bare keyword, whichever side the
    /// keyword is on.
    /// </summary>
    public int Compare(tag_sys_property x, string name)
    {
        return Compare(x.name, name);
    }

    public int Compare(string name, tag_sys_property x)
    {
        return Compare(name, x.name);
    }
}

#endregion
}
}
