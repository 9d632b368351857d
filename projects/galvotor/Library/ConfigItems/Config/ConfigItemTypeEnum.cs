/*
 * Lists the kinds of config item an editor can show. The names after Settings are aliases that
 * reuse the numeric value of an earlier member rather than adding new kinds.
 */
using System;

namespace galvotor.Library.ConfigItems.Config
{
    public enum ConfigItemTypeEnum
    {
        TextSingleLine,
        TextMultiLine,
        File,
        ComboBox,
        /// <summary>
        /// This member stays in place even though any reference to it fails to compile, because
        /// removing it would shift the numeric value of every later member.
        /// </summary>
        [Obsolete("ConnectionString is not used anymore, but because items need to be synchronized this enum value needs to be present to prevent CommunicationException in Portal.WCF ", true)]
        ConnectionString,
        CheckBox,
        Folder,
        Date,
        Button,
        Integer,
        TextPasswordSingleLine,
        Image,
        EntityFilter,
        [Obsolete("DbDataQueryMapping is not used anymore, but because items need to be synchronized this enum value needs to be present to prevent CommunicationException in Portal.WCF ", true)] 
        DbDataQueryMapping,
        Group,
        Custom,
        OrmTypeInfoSelection,
        DataConnection,
        Proxy,
        CodeEditor,
        SortedList,
        Settings,

        // Other names the callers use for the members above.
        String = TextSingleLine,
        /// <summary>
        /// Aliases share a value, so parsing any alias gives that member, and ToString on such a
        /// value may return either name.
        /// </summary>
        STRING = TextSingleLine,
        STANDARD = TextSingleLine,
        Bool = CheckBox,
        BOOL = CheckBox,
        Boolean = CheckBox,
        Int = Integer,
        NoneNegativeInt = Integer,
        EnumCombo = ComboBox
    }
}
