/*
 * Holds one field's layout; GetQuerySelect writes name, startPos and length into each ddf(...)
 * entry and turns fldType into a type name, while decimals is not used there.
 */
namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    // Holds field specifications as read out of the BUTTON file (DDF)

    public class FieldDefinition
    {
        public string name ;
        public int startPos;
        public int length;
        public sbyte decimals;
        public FieldDataTypeEnum fldType;
        
        public FieldDefinition(string name, int startPos, int length, sbyte decimals, FieldDataTypeEnum fldType)
        {
            this.name = name;
            this.startPos = startPos;
            this.length = length;
            this.decimals = decimals;
            this.fldType = fldType;
        }
    }
}
