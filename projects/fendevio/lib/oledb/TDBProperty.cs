/*
 * Mutable managed form of an OLE DB DBPROP record, holding a property identifier, its options, its
 * status and its value as an object. A new property is REQUIRED with status OK; Clone makes a
 * shallow copy in which the value reference is shared.
 */
namespace fendevio.lib.oledb
{
    // Свойство источника данных. Аналог структуры DBPROP.

    public sealed class TDBProperty    
    {
        public  TDBPropertyID   id;
        public  DBPROPOPTIONS   options;
        public  DBPROPSTATUS    status;
        public  object?         value;
        //
        public TDBProperty()
        {
            // These defaults give an unset id, a REQUIRED option, an OK status and no value.
            options = DBPROPOPTIONS.REQUIRED;
            status = DBPROPSTATUS.OK;
            value = null;
            //
            // --------
        }
        private TDBProperty(TDBProperty x)
        {
            id = x.id;
            options = x.options;
            status  = x.status;
            value   = x.value;
            //
            // --------
        }
        public TDBProperty(TDBPropertyID id, DBPROPOPTIONS options, object? value)
        {
            this.id = id;
            this.options = options;
            this.status = DBPROPSTATUS.OK;
            this.value = value;
            //
            // --------

        }
        /// <summary>
        /// The copy shares the same value object; only the fields are duplicated.
        /// </summary>
        public TDBProperty  Clone()
        {
            return  new TDBProperty(this);
        }
    } // class
}
