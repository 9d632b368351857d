/*
 * A generic designer property descriptor that maps a property to a builder keyword. Reads, writes
 * and resets go through the builder's TryGetValue, indexer and Remove, using the descriptor's
 * DisplayName as the keyword. For any component that is not an OleDbConnectionStringBuilder, reads
 * give null, writes and resets do nothing, and serialization and reset report false.
 */
using System;
using System.ComponentModel;

using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb
{
partial class OleDbConnectionStringBuilder
{
private sealed class tag_property_descriptor : 
    PropertyDescriptor
{
	readonly Type m_ComponentType;
	readonly Type m_PropertyType;
	readonly bool m_IsReadOnly;
	readonly bool m_RefreshOnChange;

	/// <summary>
	/// RefreshOnChange is false with this overload.
	/// </summary>
	public tag_property_descriptor(string PropertyName, Type ComponentType, Type PropertyType, bool IsReadOnly, Attribute[] Attributes)
        : base(PropertyName, Attributes)
	{
		m_ComponentType = ComponentType;
		m_PropertyType = PropertyType;
		m_IsReadOnly = IsReadOnly;
        m_RefreshOnChange = false;
	}

	public tag_property_descriptor(string PropertyName, Type ComponentType, Type PropertyType, bool IsReadOnly, Attribute[] Attributes, bool RefreshOnChange)
        : base(PropertyName, Attributes)
	{
		m_ComponentType = ComponentType;
		m_PropertyType = PropertyType;
		m_IsReadOnly = IsReadOnly;
        m_RefreshOnChange = RefreshOnChange;
	}

	public override Type ComponentType
	{
		get { return m_ComponentType; }
	}

	public override Type PropertyType
	{
		get	{ return m_PropertyType; }
	}

	public override bool IsReadOnly
	{
		get	{ return m_IsReadOnly; }
	}

	public override bool ShouldSerializeValue(object component)
	{
        OleDbConnectionStringBuilder cnsb = component as OleDbConnectionStringBuilder;
        if (cnsb == null)
        {
            return false;
        }

        // The keyword is DisplayName, which is the DisplayNameAttribute text when one is given and
        // the property name otherwise.
        return cnsb.ShouldSerialize(DisplayName);
	}

	public override void SetValue(object component, object value)
    {
        OleDbConnectionStringBuilder cnsb = component as OleDbConnectionStringBuilder;
        if (cnsb == null)
        {
            return;
        }

        // An empty string for a string-typed property becomes null, which the indexer treats as
        // removal.
        if(m_PropertyType == Structure_TypeCache.TypeOf__System_String && string.Empty.Equals(value))
        {
            value = null;
        }

        cnsb[DisplayName] = value;
        // A refresh drops cached descriptors and known keywords, so properties that depend on this
        // one are rebuilt.
        if (m_RefreshOnChange)
        {
            cnsb.ClearPropertyDescriptors();
        }
    }

	public override object GetValue(object component)
    {
        OleDbConnectionStringBuilder cnsb = component as OleDbConnectionStringBuilder;
        if (cnsb == null)
        {
            return null;
        }

        object value = null;
        // An unknown keyword gives null here rather than the indexer's error.
        if (cnsb.TryGetValue(DisplayName, out value))
        {
            return value;
        }

        return null;
    }

	public override void ResetValue(object component)
    {
        OleDbConnectionStringBuilder cnsb = component as OleDbConnectionStringBuilder;
        if (cnsb == null)
        {
            return;
        }

        cnsb.Remove(DisplayName);

        if (m_RefreshOnChange)
        {
            cnsb.ClearPropertyDescriptors();
        }
    }

    /// <summary>
    /// Reset is a Remove, so any builder can reset a value.
    /// </summary>
    public override bool CanResetValue(object component)
    {
        if (!(component is OleDbConnectionStringBuilder))
        {
            return false;
        }

        return true;
    }
}
}
}
