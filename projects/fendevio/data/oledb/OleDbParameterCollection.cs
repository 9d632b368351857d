using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;


namespace fendevio.data.oledb
{
    /// <summary>
    /// Represents a collection of parameters relevant to a  OleDbCommand  as well as their respective mappings to columns in a  DataSet . This class cannot be inherited.
    /// </summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private const ErrSourceID c_src_id = ErrSourceID.OleDbParameterCollection;
        /// <summary>
        /// Method and argument names below are used only as text in error messages. Keep them in
        /// step with the public signatures they describe.
        /// </summary>
        private const string c_method_name__get_Item__index = "get_Item(index)";
        private const string c_method_name__set_Item__index_parameter = "set_Item(index,parameter)";
        private const string c_method_name__get_Item__parameterName = "get_Item(parameterName)";
        private const string c_method_name__set_Item__parameterName_parameter = "set_Item(parameterName,parameter)";
        private const string c_method_name__GetParameter__index = "GetParameter(index)";
        private const string c_method_name__GetParameter__parameterName = "GetParameter(parameterName)";
        private const string c_method_name__SetParameter__index_parameter = "SetParameter(index,parameter)";
        private const string c_method_name__SetParameter__parameterName_parameter = "SetParameter(parameterName,parameter)";
        private const string c_method_name__Add__parameter = "Add(parameter)";
        private const string c_method_name__Add__value = "Add(value)";
        private const string c_method_name__Add__name_type = "Add(parameterName,dataType)";
        private const string c_method_name__Add__name_type_size = "Add(parameterName,dataType,size)";
        private const string c_method_name__Add__name_type_size_srcColumn = "Add(parameterName,dataType,size,srcColumn)";
        private const string c_method_name__Add__name_type_size_direction = "Add(parameterName,dataType,size,direction)";
        private const string c_method_name__AddWithValue = "AddWithValue";
        private const string c_method_name__AddRange__parameters = "AddRange(parameters)";
        private const string c_method_name__AddRange__values = "AddRange(values)";
        private const string c_method_name__Insert__index_parameter = "Insert(index,parameter)";
        private const string c_method_name__Insert__index_value = "Insert(index,value)";
        private const string c_method_name__Remove__parameter = "Remove(parameter)";
        private const string c_method_name__Remove__value = "Remove(value)";
        private const string c_method_name__RemoveAt__index = "RemoveAt(index)";
        private const string c_method_name__RemoveAt__parameterName = "RemoveAt(parameterName)";
        private const string c_method_name__IndexOf__value = "IndexOf(value)";
        private const string c_method_name__IndexOf__parameterName = "IndexOf(parameterName)";
        private const string c_method_name__IndexOf__parameter = "IndexOf(parameter)";
        private const string c_method_name__Contains__value = "Contains(value)";
        private const string c_method_name__Contains__parameterName = "Contains(parameterName)";
        private const string c_method_name__Contains__parameter = "Contains(parameter)";
        private const string c_method_name__CopyTo__array_index = "CopyTo(array,index)";
        private const string c_method_name__CopyTo__parameters_index = "CopyTo(parameters,index)";
        private const string c_method_name__Refresh = "Refresh";
        private const string c_method_name__Clear = "Clear";
        private const string c_method_name__GetEnumerator = "GetEnumerator";
        /// <summary>
        /// Argument names reported in error messages. Each must match the real parameter name of
        /// the public method that uses it.
        /// </summary>
        private const string c_arg_name__parameter = "parameter";
        private const string c_arg_name__parameters = "parameters";
        private const string c_arg_name__value = "value";
        private const string c_arg_name__values = "values";
        private const string c_arg_name__array = "array";
        /// <summary>
        /// The owning command. Every operation delegates to its core command, and every lifetime
        /// check and lock goes through it.
        /// </summary>
        private readonly OleDbCommand m_Command;
        /// <summary>
        /// The collection is created by its command and keeps a reference to it for its whole life.
        /// It has no state of its own beyond that reference.
        /// </summary>
        internal OleDbParameterCollection(OleDbCommand Command) { m_Command = Command; }
        /// <summary>
        /// Gets the  OleDbParameter  at the specified index.
        /// </summary>
        /// <returns>
        /// The  OleDbParameter  at the specified index.
        /// </returns>
        /// <param name="index">
        /// The zero-based index of the  OleDbParameter .
        /// </param>
        public new OleDbParameter this[int index]
        {
            get
            {
                OleDbParameter result;
                // The flag starts false and is set only inside the try. If locking fails or
                // throws, the finally block sees false and does not release a hold that was never
                // taken.
                bool lock_flag = false;
                // Called just before the try so the runtime prepares the following finally block
                // ahead of time. Do not move it or put other statements between it and the try, or
                // the unlock may not run under stress.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, c_method_name__get_Item__index);
                    result = Implementation__GetParameter(index);
                }
                finally
                {
                    // Unlocks only when the lock was actually acquired. The same guard is repeated
                    // in every member below.
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
            set
            {
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, c_method_name__set_Item__index_parameter);
                    Implementation__SetParameter(index, value);
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return;
            }//set
        }//indexer

        /// <summary>
        /// Gets the  OleDbParameter  with the specified name.
        /// </summary>
        /// <returns>
        /// The  OleDbParameter  with the specified name.
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter . The parameter name is not case-sensitive.
        /// </param>
        public new OleDbParameter this[string parameterName]
        {
            get
            {
                OleDbParameter result;
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, c_method_name__get_Item__parameterName);
                    result = Implementation__GetParameter(parameterName);
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
            set
            {
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, c_method_name__set_Item__parameterName_parameter);
                    Implementation__SetParameter(parameterName, value);
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return;
            }//set
        }//indexer
        /// <summary>
        /// Adds the specified  OleDbParameter  object to the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// A  OleDbParameter .
        /// </returns>
        /// <param name="parameter">
        /// A  OleDbParameter  to add to the collection.
        /// </param>
        public OleDbParameter Add(OleDbParameter parameter)
        {
            OleDbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Add__parameter);
                result = Implementation__Add(parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Adds the specified  OleDbParameter  object to the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// A  OleDbParameter  object.
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter .
        /// </param>
        /// <param name="dataType">
        /// One of the  OleDbType values.
        /// </param>
        public OleDbParameter Add(string parameterName, OleDbType dataType)
        {
            OleDbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Add__name_type);
                result = Implementation__Add(parameterName, dataType);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Adds the specified  OleDbParameter  object to the  OleDbParameterCollection . This overload also gives both the parameter name and the parameter type.
        /// </summary>
        /// <returns>
        /// A  OleDbParameter .
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter .
        /// </param>
        /// <param name="dataType">
        /// One of the  OleDbType values.
        /// </param>
        /// <param name="size">
        /// The length of the parameter.
        /// </param>
        public OleDbParameter Add(string parameterName, OleDbType dataType, int size)
        {
            OleDbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Add__name_type_size);
                result = Implementation__Add(parameterName, dataType, size);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Adds the specified  OleDbParameter  object to the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// A  OleDbParameter .
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter .
        /// </param>
        /// <param name="dataType">
        /// One of the  OleDbType values.
        /// </param>
        /// <param name="size">
        /// The length of the parameter.
        /// </param>
        /// <param name="srcColumn">
        /// The name of the source column.
        /// </param>
        public OleDbParameter Add(string parameterName, OleDbType dataType, int size, string srcColumn)
        {
            OleDbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Add__name_type_size_srcColumn);
                result = Implementation__Add(parameterName, dataType, size, srcColumn);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method


        /// <summary>
        /// Adds the specified  OleDbParameter  object to the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// A  OleDbParameter .
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter .
        /// </param>
        /// <param name="dataType">
        /// One of the  OleDbType values.
        /// </param>
        /// <param name="size">
        /// The length of the parameter.
        /// </param>
        /// <param name="direction">
        /// One of the  ParameterDirection  values.
        /// </param>
        public OleDbParameter Add(string parameterName, OleDbType dataType, int size, ParameterDirection direction)
        {
            OleDbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Add__name_type_size_direction);
                result = Implementation__Add(parameterName, dataType, size, direction);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method



        /// <summary>
        /// Adds a value to the end of the  OleDbParameterCollection .
        /// </summary>
        /// <param name="parameterName">
        /// The name of the parameter.
        /// </param>
        /// <param name="value">
        /// The  Value  of the  OleDbParameter  to add to the collection.
        /// </param>
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__AddWithValue);
                result = Implementation__AddWithValue(parameterName, value);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method
        /// <summary>
        /// Adds an array of items with the specified values to the end of the  OleDbParameterCollection .
        /// </summary>
        /// <param name="parameters">
        /// An array of  OleDbParameter  objects to add to the collection.
        /// </param>
        public void AddRange(OleDbParameter[] parameters)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__AddRange__parameters);
                // Adds all the parameters or none. See the validation loop in
                // Implementation__AddRange.
                Implementation__AddRange(parameters);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method
        /// <summary>
        /// Inserts the specified  OleDbParameter  object into the  OleDbParameterCollection .
        /// </summary>
        /// <param name="index">
        /// The zero-based index where the  OleDbParameter  should be inserted.
        /// </param>
        /// <param name="parameter">
        /// A  OleDbParameter  object.
        /// </param>
        public void Insert(int index, OleDbParameter parameter)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Insert__index_parameter);
                Implementation__Insert(index, parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method

        /// <summary>
        /// Removes the specified  OleDbParameter  from the collection.
        /// </summary>
        /// <param name="parameter">
        /// The  OleDbParameter  to remove from the collection.
        /// </param>
        public void Remove(OleDbParameter parameter)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Remove__parameter);
                Implementation__Remove(parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method

        /// <summary>
        /// Gets a value that indicates whether a  OleDbParameter  object exists in the collection.
        /// </summary>
        /// <returns>
        /// true if the collection contains the specified object; otherwise false.
        /// </returns>
        /// <param name="parameter">
        /// A  OleDbParameter  value.
        /// </param>
        public bool Contains(OleDbParameter parameter)
        {
            bool result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Contains__parameter);
                result = Implementation__Contains(parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Gets the location of a  OleDbParameter  in the collection with a specific value.
        /// </summary>
        /// <returns>
        /// The zero-based location of the  OleDbParameter  in the collection.
        /// </returns>
        /// <param name="parameter">
        /// The  OleDbParameter  object to find.
        /// </param>
        public int IndexOf(OleDbParameter parameter)
        {
            int result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__IndexOf__parameter);
                result = Implementation__IndexOf(parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Copies  OleDbParameter  objects from the  OleDbParameterCollection  to the specified array.
        /// </summary>
        /// <param name="parameters">
        /// An array of  OleDbParameter  objects to copy to.
        /// </param>
        /// <param name="index">
        /// The starting index of the  OleDbParameter  objects in the  OleDbParameterCollection .
        /// </param>
        public void CopyTo(OleDbParameter[] parameters, int index)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__CopyTo__parameters_index);
                Implementation__CopyTo(parameters, index);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method
        /// <summary>
        /// Every public member calls this first. ComponentLife__TryLock sets lock_flag only when
        /// the owning command can still be used. If the flag stays false, this throws an error that
        /// names ExecMethodName. Because the flag stays false, the caller's finally block skips the
        /// unlock.
        /// </summary>
        private void ComponentLife__Lock(ref bool lock_flag, string ExecMethodName)
        {
            m_Command.ComponentLife__TryLock(ref lock_flag);
            if (!lock_flag) { ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.OleDbParameterCollection, ExecMethodName); }
            return;
        }//method
        /// <summary>
        /// Releases the hold taken by ComponentLife__Lock on the owning command. Call it only when
        /// lock_flag came back true, or the command's lock count goes wrong.
        /// </summary>
        private void ComponentLife__UnLock()
        {
            m_Command.ComponentLife__UnLock();
            return;
        }//method
        /// <summary>
        /// Clears the cached information regarding derived parameters for the  OleDbCommand .
        /// </summary>
        public void Refresh()
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Refresh);
                Implementation__Refresh();
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method




        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        /// <returns>
        /// The number of the items in the collection.
        /// </returns>
        public override int Count
        {
            get
            {
                int result;
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, "get_Count");
                    result = Implementation__get_Count();
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
        }//property
        /// <summary>
        /// Gets a value that indicates whether the  OleDbParameterCollection  has a fixed size.
        /// </summary>
        /// <returns>
        /// true if the  OleDbParameterCollection  has a fixed size; otherwise false.
        /// </returns>
        public override bool IsFixedSize
        {
            get
            {
                bool result;
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, "get_IsFixedSize");
                    result = Implementation__get_IsFixedSize();
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
        }//property
        /// <summary>
        /// Gets a value that indicates whether the  OleDbParameterCollection  is read-only.
        /// </summary>
        /// <returns>
        /// true if the  OleDbParameterCollection  is read-only; otherwise false.
        /// </returns>
        public override bool IsReadOnly
        {
            get
            {
                bool result;
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, "get_IsReadOnly");
                    result = Implementation__get_IsFixedSize();
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
        }//property
        /// <summary>
        /// Gets a value that indicates whether the  OleDbParameterCollection  is synchronized.
        /// </summary>
        /// <returns>
        /// true if the  OleDbParameterCollection  is synchronized; otherwise false.
        /// </returns>
        public override bool IsSynchronized
        {
            get
            {
                bool result;
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, "get_IsSynchronized");
                    result = Implementation__get_IsSynchronized();
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
        }//property
        /// <summary>
        /// Gets an object that can be used to synchronize access to the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// An object that can be used to synchronize access to the collection.
        /// </returns>
        public override object SyncRoot
        {
            get
            {
                object result;
                bool lock_flag = false;
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    ComponentLife__Lock(ref lock_flag, "get_SyncRoot");
                    result = Implementation__get_SyncRoot();
                }
                finally
                {
                    if (lock_flag) { ComponentLife__UnLock(); }
                }
                return result;
            }
        }//property


        /// <summary>
        /// Adds an array of items with the specified values to the end of the  OleDbParameterCollection .
        /// </summary>
        /// <param name="values">
        /// An array of values of type  OleDbParameter  to add to the collection.
        /// </param>
        public override void AddRange(System.Array values)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__AddRange__values);
                // Accepts any System.Array, but each element must be a non-null OleDbParameter, or
                // nothing is added.
                Implementation__AddRange(values);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method
        /// <summary>
        /// Adds the specified  OleDbParameter  object to the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// The index of the specified  OleDbParameter .
        /// </returns>
        /// <param name="value">
        /// The parameter to add to the  OleDbParameterCollection .
        /// </param>
        public override int Add(object value)
        {
            int result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The untyped Add used by IList and DbParameterCollection. It returns the position
                // instead of the parameter.
                ComponentLife__Lock(ref lock_flag, c_method_name__Add__value);
                result = Implementation__Add(value);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Gets a value indicating whether a  OleDbParameter  exists in the collection.
        /// </summary>
        /// <returns>
        /// true if the collection contains the value; otherwise false.
        /// </returns>
        /// <param name="value">
        /// The  OleDbParameter  object to find.
        /// </param>
        public override bool Contains(object value)
        {
            bool result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Contains__value);
                result = Implementation__Contains(value);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Gets a value that indicates whether a  OleDbParameter  with the specified name exists in the collection.
        /// </summary>
        /// <returns>
        /// true if the collection contains the parameter; otherwise false.
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter  object to find.
        /// </param>
        public override bool Contains(string parameterName)
        {
            bool result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Contains__parameterName);
                result = Implementation__Contains(parameterName);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Gets the location of a  OleDbParameter  in the collection with a specific value.
        /// </summary>
        /// <returns>
        /// The zero-based location of the  OleDbParameter  in the collection.
        /// </returns>
        /// <param name="value">
        /// The  OleDbParameter  object to find.
        /// </param>
        public override int IndexOf(object value)
        {
            int result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__IndexOf__value);
                result = Implementation__IndexOf(value);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method
        /// <summary>
        /// Gets the location of the  OleDbParameter  with the specified name.
        /// </summary>
        /// <returns>
        /// The zero-based location of the  OleDbParameter  with the specified name.
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter  to find.
        /// </param>
        public override int IndexOf(string parameterName)
        {
            int result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__IndexOf__parameterName);
                result = Implementation__IndexOf(parameterName);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method

        /// <summary>
        /// Inserts the specified  OleDbParameter  object into the  OleDbParameterCollection  at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index at which the  OleDbParameter  should be inserted.
        /// </param>
        /// <param name="value">
        /// The  OleDbParameter  to insert into the  OleDbParameterCollection .
        /// </param>
        public override void Insert(int index, object value)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Insert__index_value);
                Implementation__Insert(index, value);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method
        /// <summary>
        /// Removes the specified OleDbParameter object from the collection.
        /// </summary>
        /// <param name="value">
        /// The  OleDbParameter  object to remove.
        /// </param>
        public override void Remove(object value)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Remove__value);
                Implementation__Remove(value);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method

        /// <summary>
        /// Removes the specified  OleDbParameter  from the collection using a specific index.
        /// </summary>
        /// <param name="index">
        /// The index of the  OleDbParameter  object to remove.
        /// </param>
        public override void RemoveAt(int index)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__RemoveAt__index);
                Implementation__RemoveAt(index);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method

        /// <summary>
        /// Removes the specified  OleDbParameter  from the collection using the parameter name.
        /// </summary>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter  object to remove.
        /// </param>
        public override void RemoveAt(string parameterName)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__RemoveAt__parameterName);
                Implementation__RemoveAt(parameterName);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method


        /// <summary>
        /// Copies an array of items to the collection starting at the specified index.
        /// </summary>
        /// <param name="array">
        /// The array of items to copy to the collection.
        /// </param>
        /// <param name="index">
        /// The index in the collection to copy the items.
        /// </param>
        public override void CopyTo(System.Array array, int index)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__CopyTo__array_index);
                Implementation__CopyTo(array, index);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method


        /// <summary>
        /// Removes all the  OleDbParameter  objects from the  OleDbParameterCollection .
        /// </summary>
        public override void Clear()
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__Clear);
                Implementation__Clear();
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method

        /// <summary>
        /// Returns an enumerator that iterates through the  OleDbParameterCollection .
        /// </summary>
        /// <returns>
        /// An  IEnumerator  object that can be used to iterate through the  OleDbParameterCollection .
        /// </returns>
        public override IEnumerator GetEnumerator()
        {
            IEnumerator result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__GetEnumerator);
                // The enumerator is obtained while the lock is held, but the hold is released
                // before the caller starts iterating. Iteration itself runs outside
                // ComponentLife__Lock.
                result = Implementation__GetEnumerator();
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method
        /// <summary>
        /// Gets the OleDbParameter object at the specified index.
        /// </summary>
        /// <param name="index">
        /// The 0-based index of the OleDbParameter to retrieve from the collection.
        /// </param>
        /// <returns>
        /// The  DbParameter  object at the specified index in the collection.
        /// </returns>
        protected override DbParameter GetParameter(int index)
        {
            DbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // This protected override is what the DbParameterCollection indexer calls. It
                // shares the lifetime check and lookup of the typed indexer.
                ComponentLife__Lock(ref lock_flag, c_method_name__GetParameter__index);
                result = Implementation__GetParameter(index);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method
        /// <summary>
        /// Gets the  OleDbParameter  object with the specified name.
        /// </summary>
        /// <returns>
        /// The  OleDbParameter  object with the specified name.
        /// </returns>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter  to retrieve from the collection.
        /// </param>
        protected override DbParameter GetParameter(string parameterName)
        {
            DbParameter result;
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, c_method_name__GetParameter__parameterName);
                result = Implementation__GetParameter(parameterName);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return result;
        }//method
        /// <summary>
        /// Sets the  OleDbParameter  object at the specified index to a new value.
        /// </summary>
        /// <param name="index">
        /// The index where the  OleDbParameter  object is located.
        /// </param>
        /// <param name="parameter">
        /// The new  OleDbParameter  value.
        /// </param>
        protected override void SetParameter(int index, DbParameter parameter)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The base class routes its indexer setter here with a DbParameter. The
                // implementation filters out other parameter types.
                ComponentLife__Lock(ref lock_flag, c_method_name__SetParameter__index_parameter);
                Implementation__SetParameter(index, parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method

        /// <summary>
        /// Sets the  OleDbParameter  object with the specified name to a new value.
        /// </summary>
        /// <param name="parameterName">
        /// The name of the  OleDbParameter  object in the collection.
        /// </param>
        /// <param name="parameter">
        /// The new  OleDbParameter  value.
        /// </param>
        protected override void SetParameter(string parameterName, DbParameter parameter)
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Like the index form, this takes a DbParameter from the base class and rejects
                // anything that is not an OleDbParameter.
                ComponentLife__Lock(ref lock_flag, c_method_name__SetParameter__parameterName_parameter);
                Implementation__SetParameter(parameterName, parameter);
            }
            finally
            {
                if (lock_flag) { ComponentLife__UnLock(); }
            }
            return;
        }//method
        private OleDbParameter Implementation__Add(OleDbParameter parameter)
        {
            // The args structure carries the error source, method name and argument name, so any
            // failure inside the core command reports it as this collection's Add(parameter).
            core.Core_Command.tag_args__Parameters__Add    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__Add__parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.parameter                  = parameter;
            m_Command.Dangerous__GetCoreCommand().Parameters__Add(ref args);
            // Returns the same instance the caller passed in. Nothing is copied or wrapped here,
            // so the caller can keep configuring the parameter it already holds.
            return parameter;
        }//method
        private OleDbParameter Implementation__Add(string parameterName, OleDbType dataType)
        {
            OleDbParameter oleDbParameter;
            oleDbParameter = new OleDbParameter(parameterName, dataType);
            // The parameter is created here and handed straight to the core command, so the caller
            // receives the exact object that now sits in the collection.
            m_Command.Dangerous__GetCoreCommand().Parameters__AddNew(oleDbParameter);
            return oleDbParameter;
        }//method
        private OleDbParameter Implementation__Add(string parameterName, OleDbType dataType, int size)
        {
            OleDbParameter oleDbParameter;
            oleDbParameter = new OleDbParameter(parameterName, dataType, size);
            m_Command.Dangerous__GetCoreCommand().Parameters__AddNew(oleDbParameter);
            return oleDbParameter;
        }//method
        private OleDbParameter Implementation__Add(string parameterName, OleDbType dataType, int size, string srcColumn)
        {
            OleDbParameter oleDbParameter;
            oleDbParameter = new OleDbParameter(parameterName, dataType, size, srcColumn);
            m_Command.Dangerous__GetCoreCommand().Parameters__AddNew(oleDbParameter);
            return oleDbParameter;
        }//method
        private OleDbParameter Implementation__Add(string parameterName, OleDbType dataType, int size, ParameterDirection direction)
        {
            OleDbParameter oleDbParameter;
            oleDbParameter = new OleDbParameter(parameterName, dataType, size, direction);
            m_Command.Dangerous__GetCoreCommand().Parameters__AddNew(oleDbParameter);
            return oleDbParameter;
        }//method
        private OleDbParameter Implementation__AddWithValue(string parameterName, object value)
        {
            OleDbParameter oleDbParameter;
            oleDbParameter = new OleDbParameter(parameterName, value);
            m_Command.Dangerous__GetCoreCommand().Parameters__AddNew(oleDbParameter);
            return oleDbParameter;
        }//method
        private void Implementation__AddRange(OleDbParameter[] parameters)
        {
            // The element loop below dereferences the array, so this null check must stay ahead of
            // it.
            if (parameters == null)
            {
                // A null array is rejected up front, before any element is examined, with the
                // argument named "parameters".
                ThrowSysError.argument_is_null(ErrSourceID.OleDbParameterCollection, c_method_name__AddRange__parameters, c_arg_name__parameters);
            }
            core.Core_Command.tag_args__Parameters__AddRange    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__AddRange__parameters;
            args.arg_name__parameters       = c_arg_name__parameters;
            // Every element goes into a new list first, and the core command is called only after
            // the loop. So a null or wrongly typed element anywhere in the array aborts the whole
            // call before any parameter is added.
            args.parameters                 = new  List<OleDbParameter>();
            foreach (OleDbParameter oleDbParameter in parameters)
            {
                if (oleDbParameter == null)
                {
                    // The index reported is args.parameters.Count. That equals the position of the
                    // null element, because every earlier element has already been appended. For
                    // example, with [p0, p1, null] it reports 2.
                    Helper__ThrowError__NullPtrInParamArray(c_arg_name__parameters, args.parameters.Count);
                }
                args.parameters.Add(oleDbParameter);
            }//loop
            // Reached only after every element has passed validation, so the core command receives
            // a list with no nulls.
            m_Command.Dangerous__GetCoreCommand().Parameters__AddRange(ref args);
            return;
        }//method
        private void Implementation__Insert(int index, OleDbParameter parameter)
        {
            // Insert hands the index unchecked to the core command, which validates it and reports
            // errors under Insert(index,parameter).
            core.Core_Command.tag_args__Parameters__Insert    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__Insert__index_parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.index                      = index;
            args.parameter                  = parameter;
            m_Command.Dangerous__GetCoreCommand().Parameters__Insert(ref args);
            return;
        }//method
        private void Implementation__Remove(OleDbParameter parameter)
        {
            // The removal is reported under Remove(parameter). The core command decides what
            // happens when the parameter is not in the collection.
            core.Core_Command.tag_args__Parameters__Remove    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__Remove__parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.parameter                  = parameter;
            m_Command.Dangerous__GetCoreCommand().Parameters__Remove(ref args);
            return;
        }//method
        private bool Implementation__Contains(OleDbParameter parameter)
        {
            // Reference lookup with no type check. The typed signature already guarantees an
            // OleDbParameter or null.
            return m_Command.Dangerous__GetCoreCommand().Parameters__Contains_ByRef(parameter);
        }//method
        private int Implementation__IndexOf(OleDbParameter parameter)
        {
            return m_Command.Dangerous__GetCoreCommand().Parameters__IndexOf_ByRef(parameter);
        }//method
        /// <summary>
        /// Copies into a typed target array. Bounds and size checks on the target are left to the
        /// core command, which receives the argument name for its errors.
        /// </summary>
        private void Implementation__CopyTo(OleDbParameter[] parameters, int index)
        {
            core.Core_Command.tag_args__CopyTo__typed_target    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__CopyTo__parameters_index;
            args.arg_name__target           = c_arg_name__parameters;
            args.index                      = index;
            args.target                     = parameters;
            m_Command.Dangerous__GetCoreCommand().Parameters__CopyTo(ref args);
            return;
        }//method
        private void Implementation__Refresh()
        {
            // Delegates to the core command, which drops its cached parameter information.
            m_Command.Dangerous__GetCoreCommand().Parameters__Refresh();
            return;
        }//method
        private int Implementation__get_Count()
        {
            // The count always comes from the core command, so it reflects changes made through
            // any path.
            return m_Command.Dangerous__GetCoreCommand().Parameters__get_Count();
        }//method
        /// <summary>
        /// The collection grows and shrinks through Add, Insert and Remove, so it never has a fixed
        /// size.
        /// </summary>
        private bool Implementation__get_IsFixedSize()
        {
            return false;
        }//method
        private bool Implementation__get_IsReadOnly()
        {
            return false;
        }//method
        private bool Implementation__get_IsSynchronized()
        {
            // Reports true, so callers may treat access as coordinated. SyncRoot returns the core
            // command's own synchronization object.
            return true;
        }//method
        private object Implementation__get_SyncRoot()
        {
            // The object comes from the core command, not from this wrapper, so locking on it
            // coordinates with the command's own parameter storage.
            return m_Command.Dangerous__GetCoreCommand().Parameters__get_SyncRoot();
        }//method
        private void Implementation__AddRange(Array values)
        {
            if (values == null)
            {
                // A null array is rejected before the loop, with the argument named "values".
                ThrowSysError.argument_is_null(ErrSourceID.OleDbParameterCollection, c_method_name__AddRange__values, c_arg_name__values);
            }
            core.Core_Command.tag_args__Parameters__AddRange    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__AddRange__parameters;
            // Element errors from this overload name the "values" argument, so messages point at
            // what the caller actually passed.
            args.arg_name__parameters       = c_arg_name__values;
            args.parameters                 = new List<OleDbParameter>();
            // A foreach over System.Array visits every element in storage order, even for
            // multidimensional arrays. The position passed to the error helpers counts those
            // elements from zero, not per dimension.
            foreach (object oValue in values)
            {
                if (oValue == null)
                {
                    // The null check comes before the type check, so a null element gets its own
                    // error instead of being reported as a wrong type.
                    Helper__ThrowError__NullPtrInParamArray(c_arg_name__values, args.parameters.Count);
                }
                OleDbParameter oleDbParameter = oValue as OleDbParameter;
                if (oleDbParameter == null)
                {
                    // args.parameters.Count is the position of the offending element, because all
                    // earlier elements were accepted. For example, with [p0, "x"] it reports 1.
                    Helper__ThrowError__WrongElementTypeInParamArray(c_arg_name__values, oValue, args.parameters.Count);
                }
                args.parameters.Add(oleDbParameter);
            }//loop
            // By this point every element is a non-null OleDbParameter.
            m_Command.Dangerous__GetCoreCommand().Parameters__AddRange(ref args);
            return;
        }//method
        private int Implementation__Add(object value)
        {
            core.Core_Command.tag_args__Parameters__Add    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__Add__value;
            args.arg_name__parameter        = c_arg_name__value;
            args.parameter                  = value as OleDbParameter;
            // A null value is passed on to the core command unchanged. Only a non-null object of
            // another type is rejected here, so handling of null is left to Parameters__Add.
            if ((args.parameter == null) && (value != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__value, value);
            }
            // Unlike the typed Add, this overload returns whatever index the core command reports,
            // as the IList-style contract of DbParameterCollection requires.
            return m_Command.Dangerous__GetCoreCommand().Parameters__Add(ref args);
        }//method
        private bool Implementation__Contains(object value)
        {
            OleDbParameter oleDbParameter = value as OleDbParameter;
            // As in Add(object), a null argument is not rejected here. It reaches the core lookup
            // as a null reference.
            if ((oleDbParameter == null) && (value != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__value, value);
            }
            // The lookup is by reference: it finds this exact parameter object, not one with an
            // equal name or value.
            return m_Command.Dangerous__GetCoreCommand().Parameters__Contains_ByRef(oleDbParameter);
        }//method
        private bool Implementation__Contains(string parameterName)
        {
            // Lookup by name. How names are compared is decided by the core command.
            return m_Command.Dangerous__GetCoreCommand().Parameters__Contains_ByName(parameterName);
        }//method
        private int Implementation__IndexOf(object value)
        {
            OleDbParameter oleDbParameter = value as OleDbParameter;
            // A non-null argument that is not an OleDbParameter raises an invalid-argument error
            // rather than returning -1.
            if ((oleDbParameter == null) && (value != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__value, value);
            }
            // Matches by object reference. Use IndexOf(string) to search by name.
            return m_Command.Dangerous__GetCoreCommand().Parameters__IndexOf_ByRef(oleDbParameter);
        }//method
        private int Implementation__IndexOf(string parameterName)
        {
            // Name lookup is delegated to the core command, which decides the result when no
            // parameter has that name.
            return m_Command.Dangerous__GetCoreCommand().Parameters__IndexOf_ByName(parameterName);
        }//method
        private void Implementation__Insert(int index, object value)
        {
            core.Core_Command.tag_args__Parameters__Insert    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__Insert__index_value;
            args.arg_name__parameter        = c_arg_name__value;
            args.index                      = index;
            args.parameter                  = value as OleDbParameter;
            // Only a non-null object of another type is rejected. A null value is passed to the
            // core command as is.
            if ((args.parameter == null) && (value != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__value, value);
            }
            m_Command.Dangerous__GetCoreCommand().Parameters__Insert(ref args);
            return;
        }//method
        private void Implementation__Remove(object value)
        {
            core.Core_Command.tag_args__Parameters__Remove    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__Remove__value;
            args.arg_name__parameter        = c_arg_name__value;
            args.parameter                  = value as OleDbParameter;
            // The same type rule as in Insert(object): a wrong type throws, and null is left to
            // the core command.
            if ((args.parameter == null) && (value != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__value, value);
            }
            m_Command.Dangerous__GetCoreCommand().Parameters__Remove(ref args);
            return;
        }//method
        private void Implementation__RemoveAt(int index)
        {
            // Range checking of index is left to the core command.
            m_Command.Dangerous__GetCoreCommand().Parameters__RemoveAt(index);
            return;
        }//method
        private void Implementation__RemoveAt(string parameterName)
        {
            // A missing name is handled by the core command. This wrapper adds no check of its
            // own.
            m_Command.Dangerous__GetCoreCommand().Parameters__RemoveAt(parameterName);
            return;
        }//method
        /// <summary>
        /// Copies into an untyped System.Array. Errors from the core command refer to the argument
        /// as "array".
        /// </summary>
        private void Implementation__CopyTo(Array array, int index)
        {
            core.Core_Command.tag_args__CopyTo__untyped_target    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__CopyTo__array_index;
            args.arg_name__target           = c_arg_name__array;
            args.index                      = index;
            args.target                     = array;
            m_Command.Dangerous__GetCoreCommand().Parameters__CopyTo(ref args);
            return;
        }//method
        private void Implementation__Clear()
        {
            // Removes every parameter from the command's core storage. The wrapper holds nothing
            // to reset.
            m_Command.Dangerous__GetCoreCommand().Parameters__Clear();
            return;
        }//method
        private IEnumerator Implementation__GetEnumerator()
        {
            return m_Command.Dangerous__GetCoreCommand().Parameters__GetEnumerator();
        }//method
        private OleDbParameter Implementation__GetParameter(int index)
        {
            // The method name recorded here is get_Item(index) even when reached through
            // GetParameter(int). Errors then name the indexer.
            core.Core_Command.tag_args__Parameters__get_Item__by_index    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__get_Item__index;
            args.index                      = index;
            // Item lookups by index never ask the core command to generate the parameter list.
            // They only read what is already in the collection.
            args.can_generate_param_list    = false;
            return m_Command.Dangerous__GetCoreCommand().Parameters__get_Item(ref args);
        }//method
        private OleDbParameter Implementation__GetParameter(string parameterName)
        {
            // The method name recorded here is get_Item(parameterName) for both the indexer and
            // GetParameter(string).
            core.Core_Command.tag_args__Parameters__get_Item__by_name    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__get_Item__parameterName;
            args.parameterName              = parameterName;
            // Item lookups by name do not generate the parameter list either. A name that is not
            // present is reported by the core command, not derived.
            args.can_generate_param_list    = false;
            return m_Command.Dangerous__GetCoreCommand().Parameters__get_Item(ref args);
        }//method
        private void Implementation__SetParameter(int index, OleDbParameter parameter)
        {
            // Replaces an item by position. The typed overload needs no type check, and null is
            // passed through to the core command.
            core.Core_Command.tag_args__Parameters__set_Item__by_index    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__set_Item__index_parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.index                      = index;
            args.parameter                  = parameter;
            m_Command.Dangerous__GetCoreCommand().Parameters__set_Item(ref args);
            return;
        }//method
        private void Implementation__SetParameter(int index, DbParameter parameter)
        {
            core.Core_Command.tag_args__Parameters__set_Item__by_index    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__SetParameter__index_parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.index                      = index;
            // DbParameterCollection hands in a DbParameter. Anything other than an OleDbParameter
            // is refused with a type error before the core command is called.
            args.parameter                  = parameter as OleDbParameter;
            if ((args.parameter == null) && (parameter != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__parameter, parameter);
            }
            m_Command.Dangerous__GetCoreCommand().Parameters__set_Item(ref args);
            return;
        }//method
        private void Implementation__SetParameter(string parameterName, OleDbParameter parameter)
        {
            // Replaces an item by name, and any failure is reported under
            // set_Item(parameterName,parameter).
            core.Core_Command.tag_args__Parameters__set_Item__by_name    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__set_Item__parameterName_parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.parameterName              = parameterName;
            args.parameter                  = parameter;
            m_Command.Dangerous__GetCoreCommand().Parameters__set_Item(ref args);
            return;
        }//method
        private void Implementation__SetParameter(string parameterName, DbParameter parameter)
        {
            core.Core_Command.tag_args__Parameters__set_Item__by_name    args;
            args.src_id                     = ErrSourceID.OleDbParameterCollection;
            args.method_name                = c_method_name__SetParameter__parameterName_parameter;
            args.arg_name__parameter        = c_arg_name__parameter;
            args.parameterName              = parameterName;
            // The same type filter as the index-based overload. A null parameter passes through to
            // the core command.
            args.parameter                  = parameter as OleDbParameter;
            if ((args.parameter == null) && (parameter != null))
            {
                Helper__ThrowError__WrongParamObjectType(c_arg_name__parameter, parameter);
            }
            m_Command.Dangerous__GetCoreCommand().Parameters__set_Item(ref args);
            return;
        }//method


        //s:class helper
        private static void Helper__ThrowError__WrongParamObjectType(string arg_name, object parameter)
        {
            // The message id ends in __2, so exactly two values must be pushed, in the order
            // below.
            core.Core_ExceptionRecord my_err
                                = new core.Core_ExceptionRecord
                                            (lib.com.HResultCode.E__invalid_arg, ErrSourceID.OleDbParameterCollection
                                            , ErrMessageID.common_err__wrong_cmd_parameter_obj_type__2
                                            );
            // The pushes go in this order: first the actual runtime type of the argument, then the
            // expected OleDbParameter type. This order must match the placeholders of the message.
            // parameter must not be null here; the callers guarantee that by checking value !=
            // null first.
            my_err
                .push(parameter.GetType().FullName)
                .push(data.oledb.structure.Structure_TypeCache.TypeOf__OleDbParameter.FullName)
                ;
            ThrowSysError.invalid_arg(my_err, arg_name);
            return;
        }//method
        private static void Helper__ThrowError__NullPtrInParamArray(string arg_name, int index)
        {
            // The message id ends in __1 and takes one value: the zero-based position of the null
            // element.
            core.Core_ExceptionRecord my_err
                                = new core.Core_ExceptionRecord
                                            (lib.com.HResultCode.E__invalid_arg, ErrSourceID.OleDbParameterCollection
                                            , ErrMessageID.common_err__null_ptr_in_param_array__1
                                            );
            my_err.push(index);
            ThrowSysError.invalid_arg(my_err, arg_name);
            return;
        }//method
        private static void Helper__ThrowError__WrongElementTypeInParamArray(string arg_name, object parameter, int index)
        {
            // The message id ends in __3 and takes three values. The pushes that follow must keep
            // the order of actual type, expected type, then element position.
            core.Core_ExceptionRecord my_err
                                = new core.Core_ExceptionRecord
                                            (lib.com.HResultCode.E__invalid_arg, ErrSourceID.OleDbParameterCollection
                                            , ErrMessageID.common_err__cmd_param_array_has_element_with_wrong_obj_type__3
                                            );
            // The pushes go in this order: the actual type of the element, the expected
            // OleDbParameter type, then the element position. The element is never null here,
            // because the null check runs first in the loop.
            my_err
                .push(parameter.GetType().FullName)
                .push(data.oledb.structure.Structure_TypeCache.TypeOf__OleDbParameter.FullName)
                .push(index)
                ;
            ThrowSysError.invalid_arg(my_err, arg_name);
            return;
        }//method
    }//class
}//namespace
