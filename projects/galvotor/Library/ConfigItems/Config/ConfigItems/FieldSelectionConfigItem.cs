/*
 * Config item that holds a single string value and adds no behaviour beyond the base class.
 */
namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public class FieldSelectionConfigItem : ConfigItemBase<string>
    {
        public FieldSelectionConfigItem() : base()
        {

        }
    }
}
