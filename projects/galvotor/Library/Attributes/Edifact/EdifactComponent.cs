/*
 * Marks a property as an EDIFACT component whose Order defaults, through CallerLineNumber, to the
 * source line where the attribute is written.
 */
using System;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;

namespace galvotor.Library.Attributes.Edifact
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class EdifactComponent : BaseEdifactAttribute
    {
        public EdifactComponent([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
    }
}
