/*
 * An exception type that carries only a message, which is passed to the base Exception.
 */
using System;

namespace galvotor.OffSite.Objects.OffSite.Enums
{
    public class CommunicationTypeEnumConversionException : Exception
    {
        #region Constructors
 

        public CommunicationTypeEnumConversionException(string message) : base(message)
        {
        }

        #endregion
    }
}
