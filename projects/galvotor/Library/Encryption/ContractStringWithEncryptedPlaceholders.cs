using System.Collections.Generic;

namespace galvotor.Library.Encryption
{
    /// <summary>
    /// A text (for example a connection string) whose secret parts are placeholders in Template;
    /// each placeholder's value is kept encrypted with the contract key.
    /// </summary>
    public class ContractStringWithEncryptedPlaceholders
    {
        public string Template { get; set; }

        public List<Placeholder> Placeholders { get; set; }

        /// <summary>
        /// The template with every placeholder name replaced by its decrypted value; null when no
        /// template is stored.
        /// </summary>
        public string GetDecryptedString()
        {
            string result = Template;
            if (result != null && Placeholders != null)
            {
                foreach (Placeholder placeholder in Placeholders)
                {
                    if (!string.IsNullOrEmpty(placeholder.Name))
                    {
                        result = result.Replace(placeholder.Name, placeholder.GetDecryptedString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// One named placeholder of the template and its encrypted value.
        /// </summary>
        public class Placeholder : ContractEncryptedString
        {
            public string Name { get; set; }
        }
    }
}
