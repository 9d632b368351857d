/*
 * Collects OleDbError objects that are added internally and exposes them read-only by index, by
 * copying into arrays and by enumeration, and supports serialization through ISerializable. The
 * backing list is created lazily: the parameterless constructor leaves it null, and Count, the
 * indexer and Add treat null as an empty collection. GetObjectData stores the list under a single
 * key that the private deserialization constructor reads back, after which an OnDeserialized check
 * rejects any null entry. All three GetEnumerator forms return the struct Enumerator, which walks
 * the live collection through Count and the indexer.
 */
using System                       ;
using System.Collections           ;
using System.Collections.Generic   ;
using System.Runtime.Serialization ;
//
using fendevio.data.oledb.core ;
using fendevio.data.oledb.structure ;
using fendevio.lib.structure ;


namespace fendevio.data.oledb
{
    /// <summary>
    /// Holds one or more errors that occurred while accessing the data source.
    /// </summary>
    [Serializable]
    public sealed class OleDbErrorCollection : ICollection, IEnumerable, IEnumerable<OleDbError>, ISerializable
    {
        // *****************************************************************************************
        //    CONST  
        // *****************************************************************************************
        private const ErrSourceID c_src_id = ErrSourceID.OleDbErrorCollection;
        /// <summary>
        /// Key of the list in SerializationInfo; GetObjectData and the deserialization constructor
        /// must use the same string, and changing it stops earlier serialized data from being read
        /// back.
        /// </summary>
        private const string      c_prop_name__m_Items                      = "OleDbErrorCollection.m_Items" ;
        /// <summary>
        /// Method and argument names passed to the error helpers, so exception messages name the
        /// public member that failed.
        /// </summary>
        private const string      c_method_name__CopyTo__errors_index       = "CopyTo(errors,index)";
        private const string      c_method_name__CopyTo__array_index        = "CopyTo(array,index)";
        private const string      c_arg_name__index                         = "index";
        private const string      c_arg_name__array                         = "array";
        private const string      c_arg_name__errors                        = "errors";

        // *****************************************************************************************
        //    FIELDS   
        // *****************************************************************************************

        private List<OleDbError>     m_Items;

        // *****************************************************************************************
        //    CONSTRUCTORS 
        // *****************************************************************************************

        internal OleDbErrorCollection()
        {
        }

        /// <summary>
        /// Pre-sizes the list's capacity; a negative nReserve makes the List constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal OleDbErrorCollection(int nReserve)
        {
            m_Items = new List<OleDbError>(nReserve);
        }
        
        /// <summary>
        /// Called by the formatter during deserialization; it reads the list stored by
        /// GetObjectData under the same key.
        /// </summary>
        private OleDbErrorCollection(SerializationInfo si, StreamingContext sc) 
        {
            if(si == null)      ThrowSysError.argument_is_null(ErrSourceID.OleDbErrorCollection, "constructor", "si");

            SerializationUtils.ReadValue(si, c_prop_name__m_Items, out m_Items) ;
        }

        /// <summary>
        /// Runs after deserialization completes and raises a bug check if the list holds a null
        /// item, reporting its position; for items [a, null, b] FindIndex returns 1. A null list
        /// counts as empty and passes.
        /// </summary>
        [OnDeserialized]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void CheckDeserializedData(StreamingContext sc) 
        {
            int null_item_index = (m_Items == null ? -1 : m_Items.FindIndex(x => x == null));
            if(null_item_index != -1)
            {
                ThrowBugCheck.deserialization__null_item_ptr(ErrSourceID.OleDbErrorCollection, c_prop_name__m_Items, null_item_index);
            }
        }
    
        // *****************************************************************************************
        //    INTERNAL METHODS 
        // *****************************************************************************************

        internal void Add(OleDbError pOleDbError)
        {
            // Creates the list on first use when the collection was built with the parameterless
            // constructor.
            if(m_Items == null)
            {
                m_Items = new List<OleDbError>();
            }

            m_Items.Add(pOleDbError);
        }

        // *****************************************************************************************
        //    PUBLIC API 
        // *****************************************************************************************

        /// <summary>
        /// Gets the OleDbError object with the given index from the collection.
        /// </summary>
        /// <param name="index">The index value into the collection of errors. </param>
        public OleDbError this[int index]
        {
            get
            {
                // For a null or empty list the count is 0, so every index fails and the reported
                // range is 0 to -1; with three errors, 0 to 2 is valid and 3 throws.
                int iCount = (m_Items == null) ? 0 : m_Items.Count;
                if((index < 0) || (index >= iCount))   
                {
                    ThrowSysError.argument_out_of_range(ErrSourceID.OleDbErrorCollection, "get_Item", c_arg_name__index, index, 0, iCount-1);
                }

                return m_Items[index];
            }
        }

        /// <summary>
        /// Returning the struct type lets foreach over an OleDbErrorCollection variable enumerate
        /// without boxing.
        /// </summary>
        public Enumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Copies the complete <see cref="OleDbErrorCollection"/> into an existing
        /// one-dimensional array, starting at the specified target array index.
        /// </summary>
        /// <param name="errors">A one-dimensional Array that is the destination of the OleDbError objects copied from OleDbErrorCollection. The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(OleDbError[] errors, int index)
        {
            // m_Items is passed through even when null; the helper receives the method and
            // argument names for its error messages.
            Structure_ArrayUtils.CopyTo(m_Items, errors, index, ErrSourceID.OleDbErrorCollection, c_method_name__CopyTo__errors_index, c_arg_name__errors);
        }

        /// <summary>
        /// Copies the complete <see cref="OleDbErrorCollection"/> into an existing
        /// one-dimensional array, starting at the specified target array index.
        /// </summary>
        /// <param name="array">A one-dimensional Array that is the destination of the OleDbError objects copied from OleDbErrorCollection. The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        /// <exception cref="ArgumentNullException">The array parameter is a null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="ArrayTypeMismatchException">The array specified is not not an array of type OleDbError.</exception>
        /// <exception cref="ArgumentOutOfRangeException">the array parameter is not large enough to copy to, or index is out of range.</exception>
        public void CopyTo(Array array, int index)
        {
            Structure_ArrayUtils.CopyTo( m_Items, array, index, ErrSourceID.OleDbErrorCollection, c_method_name__CopyTo__array_index, c_arg_name__array );
        }

        public int Count
        {
            get
            {
                if(m_Items == null)  return 0; 
                return m_Items.Count;
            }
        }

        // ICollection inplementation 
        bool ICollection.IsSynchronized
        {
            // The collection does no locking of its own; SyncRoot returns the collection itself
            // for callers that lock externally.
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        // implements IEnumerable 
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The interface forms return the same enumerator, boxed.
            return new Enumerator(this);
        }
        
        // implements generic IEnumerable<OleDbError>
        IEnumerator<OleDbError> IEnumerable<OleDbError>.GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Writes m_Items as it stands under the key that the deserialization constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo si, StreamingContext sc) 
        {
            if(si == null)      ThrowSysError.argument_is_null(ErrSourceID.OleDbErrorCollection, "GetObjectData", "si");

            SerializationUtils.WriteValue(si, c_prop_name__m_Items, m_Items) ;
        }

        // *****************************************************************************************
        //    NESTED TYPES
        // *****************************************************************************************
    	
        public struct Enumerator : IEnumerator<OleDbError>
        {
            // *****************************************************************************************
            //    CONST  
            // *****************************************************************************************
        	private const ErrSourceID  c_src_id = ErrSourceID.OleDbErrorCollection_Enumerator;

            // *****************************************************************************************
            //    FIELDS  
            // *****************************************************************************************
            private OleDbErrorCollection m_collection   ;
            /// <summary>
            /// -1 before the first MoveNext, then the position of m_current, and held at the
            /// collection's Count once the end is reached.
            /// </summary>
            private int                  m_index        ;
            /// <summary>
            /// Null before the first item and after the end.
            /// </summary>
            private OleDbError           m_current      ;
        

            // *****************************************************************************************
            //    CONSTRUCTION  
            // *****************************************************************************************
            internal Enumerator(OleDbErrorCollection collection)
            {
                // The enumerator holds the live collection, not a snapshot, and reads Count on
                // each call, so items added during enumeration are still visited.
                m_collection    = collection    ;
                m_index         = -1            ;
                m_current       = null          ;
            }

            // *****************************************************************************************
            //    IEnumerator<OleDbError>   
            // *****************************************************************************************
            public OleDbError Current
            {
                // Unlike the non-generic Current, this getter does not check the position and
                // returns null before the first item and after the end.
                get
                {
                    check_no_disposed();
                    return m_current;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    check_no_disposed();

                    // The position before the first MoveNext or after Reset.
                    if(m_index < 0)               
                    {
                        ThrowSysError.invalid_operation(ErrSourceID.OleDbErrorCollection_Enumerator, ErrMessageID.enum_err__invalid_op__cant_return_current__pos_in_bof_0);
                    }

                    // The position after MoveNext has returned false at the end.
                    if(m_index == m_collection.Count) 
                    {
                        ThrowSysError.invalid_operation(ErrSourceID.OleDbErrorCollection_Enumerator, ErrMessageID.enum_err__invalid_op__cant_return_current__pos_in_eof_0);
                    }

                    return m_current;
                }
            }

            public bool MoveNext()
            {
                check_no_disposed();

                // The index never passes Count, so calling MoveNext again after the end keeps
                // returning false; with two items the index goes -1, 0, 1, 2 and the results are
                // true, true, false, then false again.
                if(m_index < m_collection.Count) 
                {
                    m_index += 1; // advance
                }

                if(m_index == m_collection.Count) // EOF 
                {
                    m_current = null;
                    return false; 
                }


                // Reads through the collection indexer, which checks the index bounds again.
                m_current =  m_collection[m_index];
                return true;
            }

            /// <summary>
            /// Returns to the position before the first item.
            /// </summary>
            public void Reset()
            {
                check_no_disposed();

                m_index    = -1;
                m_current  = null ;
            }

            // *****************************************************************************************
            //    IDisposable     
            // *****************************************************************************************
            public void Dispose()
            {
                // Clearing the collection marks the enumerator as disposed, so later Current,
                // MoveNext or Reset calls go to check_no_disposed and fail; calling Dispose again
                // is harmless.
                m_collection    = null;
                m_current       = null;
                m_index         = -1;
            }

            // *****************************************************************************************
            //    HELPERS 
            // *****************************************************************************************
            private void check_no_disposed()
            {
                // A null collection means Dispose has run or the enumerator was made with default
                // rather than by GetEnumerator.
                if(m_collection == null)
                {
                    ThrowSysError.object_was_disposed(ErrSourceID.OleDbErrorCollection_Enumerator);
                }
            }
        }
    }
}
