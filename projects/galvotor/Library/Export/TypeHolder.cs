/*
 * Pairs a type with its ordered export definitions, as built and cached per type by
 * AttributeHandler.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Attributes.Containers;

namespace galvotor.Library.Export
{
    public class TypeHolder
    {

        Type _TypeClass;
        /// <summary>
        /// Starts empty rather than null, so definitions can be added right away.
        /// </summary>
        List<AttributeOperationsDefinition> _AttributeOperations = new List<AttributeOperationsDefinition>();
        public TypeHolder()
        {
        }

        public Type TypeClass { get => _TypeClass; set => _TypeClass = value; }
        public List<AttributeOperationsDefinition> AttributeOperations { get => _AttributeOperations; set => _AttributeOperations = value; }
    }
}
