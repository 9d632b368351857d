// Stand-in for Laan.Sql.Parser, written from its callers in this project (not the original library).
using System.Collections.Generic;
using Laan.Sql.Parser.Expressions;

namespace Laan.Sql.Parser.Entities
{
    /// <summary>A parsed statement.</summary>
    public interface IStatement
    {
    }

    /// <summary>SELECT [DISTINCT] [TOP n] fields FROM table [alias] [WHERE ...] [ORDER BY ...].</summary>
    public class SelectStatement : IStatement
    {
        public bool Distinct { get; set; }
        /// <summary>Null without TOP.</summary>
        public Top Top { get; set; }
        public List<Field> Fields { get; } = new List<Field>();
        public List<Table> From { get; } = new List<Table>();
        /// <summary>The condition as written; null without WHERE.</summary>
        public Expression Where { get; set; }
        /// <summary>Null without ORDER BY.</summary>
        public List<SortedField> OrderBy { get; set; }
    }

    public class Top
    {
        public Top(Expression expression)
        {
            Expression = expression;
        }

        public Expression Expression { get; }
    }

    /// <summary>One entry of the select list.</summary>
    public class Field
    {
        public Field(string raw, string value)
        {
            Raw = raw;
            Value = value;
        }

        /// <summary>The entry as written, e.g. "MATNR AS Material".</summary>
        public string Raw { get; }

        /// <summary>The selected expression, e.g. "MATNR" (brackets kept as written).</summary>
        public virtual string Value { get; }

        /// <summary>1 for a plain field, 2 for a field with an alias (then the field is an <see cref="Alias"/>).</summary>
        public virtual int PartCount => 1;
    }

    /// <summary>A select list entry with a name of its own ("expression AS name" or "expression name").</summary>
    public class Alias : Field
    {
        public Alias(string raw, Field parent, string name) : base(raw, parent.Value)
        {
            Parent = parent;
            Name = name;
        }

        /// <summary>The aliased field.</summary>
        public Field Parent { get; }

        /// <summary>The alias.</summary>
        public string Name { get; }

        public override int PartCount => 2;
    }

    public class Table
    {
        public Table(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }

        /// <summary>The table as written, brackets kept.</summary>
        public string Name { get; }

        public string Alias { get; }
    }

    public enum SortOrder
    {
        Implicit,
        Asc,
        Desc
    }

    public class SortedField
    {
        public SortedField(Expression expression, SortOrder sortOrder)
        {
            Expression = expression;
            SortOrder = sortOrder;
        }

        public Expression Expression { get; }
        public SortOrder SortOrder { get; }
    }
}

namespace Laan.Sql.Parser.Expressions
{
    /// <summary>An expression kept as its text.</summary>
    public class Expression
    {
        public Expression(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }
}
