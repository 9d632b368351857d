/*
 * Stores a Simplicate download's operation name as a settable property, with no serialization,
 * filter or file-extension logic of its own.
 */
using System.Security.Cryptography.X509Certificates;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using IO = System.IO;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Simplicate
{
    /// <summary>
    /// Simplicate settings hold only an operation name.
    /// </summary>
    public class SimplicateDownloadDefinition
    {
        /// <summary>
        /// Stays null until Operation is set, because the constructor assigns nothing.
        /// </summary>
        private string operation;

        // Methods

        public SimplicateDownloadDefinition()
        {
        }

        public string Operation
        {
            get { return operation; }
            set { operation = value; }
        }

    }

}
