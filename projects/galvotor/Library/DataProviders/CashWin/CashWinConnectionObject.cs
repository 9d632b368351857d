using System.ComponentModel;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.CashWin
{
    /// <summary>
    /// Settings of a CashWin connection, shown in a property grid: the data file and how its
    /// texts are read.
    /// </summary>
    public class CashWinConnectionObject
    {
        public CashWinConnectionObject()
        {
        }

        [DataMember(Name = "DatabaseFile")]
        [DisplayName("01. Database file")]
        [Category("1. File")]
        [Description("The CashWin data file to read.")]
        public string DatabaseFile { get; set; }

        [DataMember(Name = "Encoding")]
        [DisplayName("02. Encoding")]
        [Category("1. File")]
        [Description("Name of the encoding of the texts in the file (for example windows-1252); empty reads them as ASCII.")]
        public string Encoding { get; set; }

        [DataMember(Name = "BufferSize")]
        [DisplayName("03. Buffer size")]
        [Category("1. File")]
        [Description("Size in bytes of the read buffer of the file.")]
        public int BufferSize { get; set; } = 65536;
    }
}
