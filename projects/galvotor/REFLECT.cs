/*
 * Lazily fills the reflection caches kept on TypeClass and PropertyClass objects, and finds or
 * creates the TypeClass for a Type in a shared dictionary. Concurrent callers are coordinated
 * through busy flags and per-type markers. Where the lock is used, the test and set happen under
 * one static SyncRoot lock, and waiting callers sleep 10 ms and retry. GetCachedReflection builds
 * each TypeClass outside the lock, so the lock is held only for the dictionary and marker updates.
 */
using System;
using System.Reflection;


/// <summary>
/// Reflection (Caching) Functions
/// </summary>
internal static class REFLECT
{
    /// <summary>
    /// Single lock shared by the methods here. It guards the busy flags, IsBeingFilledType,
    /// CurrentlyCaching and the dictionary access in GetCachedReflection.
    /// </summary>
    private static readonly object SyncRoot = new object();
    /// <summary>
    /// The Sleep loops wait while another caller fills the same entry; the flag test and set are
    /// done together under a lock.
    /// </summary>
    internal static void FillProperties(ref galvotor.Library.Reflection.TypeClass c)
    {
        while (true)
        {
            lock (SyncRoot)
            {
                if (!c.IsBeingFilledProperties)
                {
                    c.IsBeingFilledProperties = true;
                    break;
                }
            }
            System.Threading.Thread.Sleep(10);
        }

        // GetProperties() returns the type's public properties; each is wrapped in a new
        // PropertyClass and added only if CachedProperties does not already contain it.
        PropertyInfo[] properties = c.TypeIndicator.GetProperties();
        galvotor.Library.Reflection.PropertyClass p = null;

        foreach (PropertyInfo property in properties)
        {
            p = new galvotor.Library.Reflection.PropertyClass();
            p.Property = property;
            // Building in RAM first
            if (!c.CachedProperties.Contains(p))
            {
                c.CachedProperties.Add(p);
            }
        }

        c.IsBeingFilledProperties = false;
    }

    /// <summary>
    /// Collects into allPropertiesOfAttribute every property of c that carries an attribute of type
    /// T or a subclass of it. The list is created when null and, being by ref, reaches the caller.
    /// The busy marker is kept per attribute type, so fills for different T can run at the same
    /// time, and the finally block removes the marker even when enumeration throws.
    /// </summary>
    internal static void FillPropertiesOfType<T>(ref galvotor.Library.Reflection.TypeClass c, ref System.Collections.Generic.List<galvotor.Library.Reflection.PropertyClass> allPropertiesOfAttribute) where T : Attribute
    {
        while (true)
        {
            lock (SyncRoot)
            {
                if (!c.IsBeingFilledType.Contains(typeof(T)))
                {
                    c.IsBeingFilledType.Add(typeof(T));
                    break;
                }
            }
            System.Threading.Thread.Sleep(10);
        }

        try
        {
            if (allPropertiesOfAttribute == null)
            {
                allPropertiesOfAttribute = new System.Collections.Generic.List<galvotor.Library.Reflection.PropertyClass>();
            }

            foreach (galvotor.Library.Reflection.PropertyClass well in c.Properties)
            {
                foreach (Attribute att in well.Attributes)
                {
                    if (att as T != null)
                    {
                        // Skips properties already in the list, and the break stops at the first
                        // matching attribute, so a property is added at most once.
                        if (!allPropertiesOfAttribute.Contains(well))
                        {
                            allPropertiesOfAttribute.Add(well);
                        }
                        break;
                    }
                }
            }
        }
        finally
        {
            lock (SyncRoot)
            {
                c.IsBeingFilledType.Remove(typeof(T));
            }
        }
    }

    /// <summary>
    /// Waits while another fill is running, then adds the public static and instance methods; once
    /// AreMethodsFilled is set, later calls skip the reflection work.
    /// </summary>
    internal static void FillMethods(ref galvotor.Library.Reflection.TypeClass c)
    {
        while (c.IsBeingFilledMethods)
        {
            System.Threading.Thread.Sleep(10);
        }

        if (!c.AreMethodsFilled)
        {
            c.IsBeingFilledMethods = true;

            foreach (MethodInfo method in c.TypeIndicator.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public))
            {
                // Building in RAM first
                if (!c.Methods.Contains(method))
                {
                    c.Methods.Add(method);
                }
            }
        }

        c.AreMethodsFilled = true;
        c.IsBeingFilledMethods = false;
    }

    /// <summary>
    /// Caches the property's custom attributes, including inherited ones
    /// (GetCustomAttributes(true)), and skips any already in CachedAttributes.
    /// </summary>
    public static void FillAttributesOfProperty(ref galvotor.Library.Reflection.PropertyClass c)
    {
        while (c.IsBeingFilledPropertyAttributes)
        {
            System.Threading.Thread.Sleep(10);
        }

        c.IsBeingFilledPropertyAttributes = true;
        // Building in RAM first

        foreach (Attribute att in c.Property.GetCustomAttributes(true))
        {
            if (!c.CachedAttributes.Contains(att))
            {
                c.CachedAttributes.Add(att);
            }
        }

        c.IsBeingFilledPropertyAttributes = false;
    }

    /// <summary>
    /// Works like FillAttributesOfProperty, for the attributes declared on or inherited by the type
    /// itself.
    /// </summary>
    public static void FillAttributesOfType(ref galvotor.Library.Reflection.TypeClass c)
    {
        while (c.IsBeingFilledAttributes)
        {
            System.Threading.Thread.Sleep(10);
        }

        c.IsBeingFilledAttributes = true;
        // Building in RAM first
        

        foreach (Attribute att in c.TypeIndicator.GetCustomAttributes(true))
        {
            if (!c.CachedAttributes.Contains(att))
            {
                c.CachedAttributes.Add(att);
            }
        }

        c.IsBeingFilledAttributes = false;
    }

    /// <summary>
    /// Returns the TypeClass for type from CachedReflection, creating and storing it on the first
    /// request. The first caller to miss marks the type in CurrentlyCaching; others asking for the
    /// same type sleep until the mark is removed and then find the stored entry.
    /// </summary>
    public static galvotor.Library.Reflection.TypeClass GetCachedReflection(ref System.Collections.Generic.Dictionary<Type, galvotor.Library.Reflection.TypeClass> CachedReflection, Type type)
    {
        galvotor.Library.Reflection.TypeClass cachedRef = null;

        bool isCached;

        while (true)
        {
            lock (SyncRoot)
            {
                if (!galvotor.Library.Reflection.CachedReflectionFunctions.CurrentlyCaching.Contains(type))
                {
                    isCached = CachedReflection.TryGetValue(type, out cachedRef);
                    if (!isCached)
                    {
                        galvotor.Library.Reflection.CachedReflectionFunctions.CurrentlyCaching.Add(type);
                    }
                    break;
                }
            }
            System.Threading.Thread.Sleep(10);
        }

        if (!isCached)
        {
            // Reflect and Create Cached Reflection of the type (only done once, afterwards it is found in the Dictionary)
            cachedRef = new galvotor.Library.Reflection.TypeClass(type);

            // Dictionary.Add throws ArgumentException when the key already exists. This caller
            // then drops its own TypeClass, clears the marker, waits 100 ms and returns the stored
            // entry.
            try
            {
                lock (SyncRoot)
                {
                    CachedReflection.Add(type, cachedRef);
                }
            }
            catch (ArgumentException)
            {
                lock (SyncRoot)
                {
                    galvotor.Library.Reflection.CachedReflectionFunctions.CurrentlyCaching.Remove(type);
                }
                System.Threading.Thread.Sleep(100);
                lock (SyncRoot)
                {
                    CachedReflection.TryGetValue(type, out cachedRef);
                }
                return cachedRef;
            }

            // Clearing the marker lets waiting callers check again, and they now find the entry.
            lock (SyncRoot)
            {
                galvotor.Library.Reflection.CachedReflectionFunctions.CurrentlyCaching.Remove(type);
            }
        }

        return cachedRef;
    }




}
