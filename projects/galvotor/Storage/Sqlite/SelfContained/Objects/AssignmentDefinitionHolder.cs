/*
 * Pairs a source type with a target type; holds no logic.
 */
using System;

namespace galvotor.Storage.Sqlite.SelfContained.Objects
{
    public class AssignmentDefinitionHolder
    {
        public Type FromType { get; set; }
        public Type ToType { get; set; }
    }
}
