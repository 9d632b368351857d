/*
 * Attaches an Excel number format string to a class or property; when no format is passed,
 * CallerMemberName supplies the annotated member's name instead.
 */
using System;
using System.Runtime.CompilerServices;
// ReSharper disable UnusedMember.Global

namespace galvotor.Library.Attributes.Excel
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ExcelNumberFormatAttribute : Attribute
    {
        private readonly string m_Value;

        public ExcelNumberFormatAttribute([CallerMemberName] string value = "")
        {
            m_Value = value;
        }

        public string Value => m_Value;
    }
}
