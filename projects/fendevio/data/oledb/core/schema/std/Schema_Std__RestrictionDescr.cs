/*
 * Describes one restriction of a metadata collection: its name and an optional default value held
 * in Structure_ValueWithNull. After construction it is only read, through its two properties.
 */
namespace fendevio.data.oledb.core.schema.std
{
    #region Вспомогательная структура Schema_Std__RestrictionDescr для описания ограничений (restriction) для МД-коллекции
    using fendevio.data.oledb.structure;
    /// <summary>
    /// Because this is a struct, default(Schema_Std__RestrictionDescr) has a null Name and a
    /// default DefaultValue without running either constructor.
    /// </summary>
    internal struct Schema_Std__RestrictionDescr
    {
        private readonly string m_Name;
        private readonly Structure_ValueWithNull<string> m_DefaultValue;

        #region [Ctor]
        public Schema_Std__RestrictionDescr(
            string/*                   */Name,
            Structure_ValueWithNull<string> DefaultValue)
        {
            this.m_Name = Name;
            this.m_DefaultValue = DefaultValue;
        }
        /// <summary>
        /// Name-only form. The default value is left at
        /// default(Structure_ValueWithNull&lt;string&gt;).
        /// </summary>
        public Schema_Std__RestrictionDescr(
            string/*                   */Name)
        {
            this.m_Name = Name;
            this.m_DefaultValue = default(Structure_ValueWithNull<string>);
        }
        #endregion--------------------------------------------------------------

        #region [Properties]
        public string Name { get { return this.m_Name; } }
        public Structure_ValueWithNull<string> DefaultValue_N { get { return this.m_DefaultValue; } }
        #endregion--------------------------------------------------------------
    }
    #endregion------------------------------------------------------------------
}//                                                                                                                 namespace_fendevio.data.oledb.core.schema.std ---
