/*
 * Config item whose value is an encrypted string and which exposes that value as plain text
 * through DecryptedValue.
 */
using galvotor.Library.Encryption;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public class EncryptedStringConfigItem : ConfigItemBase<ContractEncryptedString>
    {
        public EncryptedStringConfigItem()
        {
        }

        public virtual string DecryptedValue
        {
            get
            {
                // Null when no value is stored.
                return this.Value?.GetDecryptedString();
            }
            set
            {
                // The first assignment creates the value through the Value setter. Later
                // assignments change the stored value, and raise OnValueChanged, only when the
                // decrypted text actually differs.
                if (this.Value == null)
                {
                    Value = new ContractEncryptedString(value);
                }
                else if (this.Value.GetDecryptedString() != value)
                {
                    this.Value.SetDecryptedString(value);
                    OnValueChanged();
                }
            }
        }
    }
}
