/*
 * Contract for turning an XML node into a typed column value and reporting that value's type.
 */
using System;
using System.Xml;

namespace galvotor.Library.DataReaders.Xml.Generic.Interfaces
{
  public interface IXmlNodeValueConverter
  {
    object GetValue(XmlNode node);
    Type Type { get; }
  }
}
