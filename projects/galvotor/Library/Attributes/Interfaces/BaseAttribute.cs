/*
 * Base class for every attribute here, holding its Order, its fill flags and its change tracking.
 * Setters in derived classes call OnPropertyChanged before they store a new value. That method
 * raises PropertyChanged and, unless IsBeingFilled is true, keeps each changed property's original
 * value in OriginalProperty and its name in UpdateProperty. Formatters read UpdateProperty to tell
 * whether an optional setting such as NullValue was assigned.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives

  using BaseObjects;
  using Generics;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq.Expressions;

  #endregion

  public class BaseAttribute : Attribute, IAttribute
  {
    #region Fields

    internal int _Order;
    private readonly AttributeTypeEnum fAttributeType;
    private bool fIsBeingFilled;
    private bool fWasFilled;

    #endregion

    #region Constructors

    /// <summary>
    /// The order comes from CallerLineNumber, so an attribute applied without an explicit order
    /// gets the line number of its usage.
    /// </summary>
    public BaseAttribute([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      IsBeingFilled = false;
      _Order = order;
    }

    public BaseAttribute(bool isBeingFilled, [System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      IsBeingFilled = isBeingFilled;
      _Order = order;
    }

    /// <summary>
    /// Unless it is overridden, this returns the default AttributeTypeEnum value, because
    /// fAttributeType is never assigned.
    /// </summary>
    public virtual AttributeTypeEnum AttributeType => fAttributeType;

    public int Order
    {
      get { return _Order; }
      set { _Order = value; }
    }

    public bool IsBeingFilled
    {
      get { return fIsBeingFilled; }
      set { fIsBeingFilled = value; }
    }

    public bool WasFilled
    {
      get { return fWasFilled; }
      set { fWasFilled = value; }
    }

    #endregion

    #region Properties

    public event PropertyChangedEventHandler PropertyChanged;

    public List<string> UpdateProperty
    {
      get
      {
        if (UpdateListInternal == null)
        {
          UpdateListInternal = new List<string>();
        }

        return UpdateListInternal;
      }
      set { UpdateListInternal = value; }
    }

    public List<IDictionaryObject> OriginalProperty
    {
      get
      {
        if (OriginalValuesInternal == null)
        {
          OriginalValuesInternal = new List<IDictionaryObject>();
        }

        return OriginalValuesInternal;
      }
      set { OriginalValuesInternal = value; }
    }

    private List<string> UpdateListInternal = new List<string>();
    private List<IDictionaryObject> OriginalValuesInternal = new List<IDictionaryObject>();

    #endregion

    #region Methods

    protected void OnPropertyChanged<T>(string name,
      T originalValue,
      bool isEqual,
      T newValue)
    {
      var handler = PropertyChanged;
      if (handler != null)
      {
        handler(this,
          new PropertyChangedEventArgs(name));
      }

      // While IsBeingFilled is true, changes still raise the event but are not tracked.
      if (!IsBeingFilled)
      {
        if (name != null)
        {
          var res = OriginalProperty.Find(delegate(IDictionaryObject o)
          {
            return o.Key == name;
          });

          // Example: changing Severity from Validation to Error adds an entry holding Validation.
          // Setting it back to Validation later finds that entry and removes it.
          if (res == null)
          {
            if (!isEqual)
            {
              OriginalProperty.Add(new DictionaryObject(name, originalValue));
            }
          }
          else
          {
            if (EqualityComparer<T>.Default.Equals((T)res.Value, newValue))
            {
              OriginalProperty.Remove(res);
            }
          }
        }

        // A name is added once and is not removed here, even when the value returns to its
        // original. Assigning the same value still records the name.
        if (!UpdateProperty.Contains(name))
        {
          UpdateProperty.Add(name);
        }
      }
    }

    protected void OnPropertyChanged<T>(Expression<Func<T>> name,
      T originalValue,
      bool isEqual,
      T newValue)
    {
      OnPropertyChanged(ReflectionHelper.GetPropertyNameWithPath<T>(name), originalValue, isEqual, newValue);
    }

    /// <summary>
    /// Removes a name, so checks such as UpdateProperty.Contains treat that property as not set.
    /// </summary>
    protected void RemoveFromUpdateList(string name)
    {
      if (UpdateProperty == null)
      {
        UpdateProperty = new List<string>();
      }

      if (UpdateProperty.Contains(name))
      {
        UpdateProperty.Remove(name);
      }
    }

    /// <summary>
    /// Adds a name at most once, without touching OriginalProperty and without raising
    /// PropertyChanged.
    /// </summary>
    protected void AddToUpdateList(string name)
    {
      if (UpdateProperty == null)
      {
        UpdateProperty = new List<string>();
      }

      if (!UpdateProperty.Contains(name))
      {
        UpdateProperty.Add(name);
      }
    }

    #endregion
  }
}
