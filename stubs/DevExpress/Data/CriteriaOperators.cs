// Stand-in for DevExpress (DevExpress.Data.Filtering criteria operators), written from the project's callers.
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Data.Filtering
{
    /// <summary>Node of a filter expression tree, as the filter control builds it from its filter text.</summary>
    public abstract class CriteriaOperator
    {
        /// <summary>Builds the tree of a filter text such as <c>[Name] = 'x' And [Orders][[Amount] &gt; 5].Count() &gt; 1</c>; null for empty text.</summary>
        public static CriteriaOperator Parse(string criteria)
        {
            return CriteriaParser.Parse(criteria);
        }

        /// <summary>Hands this node to the visitor's Visit overload for its type.</summary>
        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);
    }

    public sealed class CriteriaOperatorCollection : List<CriteriaOperator>
    {
    }

    /// <summary>A field of the filtered object, by name; nested fields are written with dots.</summary>
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }

        /// <summary>The field's CLR type; the filter control fills it in from its source type (null when the field is unknown).</summary>
        public Type PropertyType { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return ClientVisitor(visitor).Visit(this);
        }

        internal static IClientCriteriaVisitor<T> ClientVisitor<T>(ICriteriaVisitor<T> visitor)
        {
            if (visitor is IClientCriteriaVisitor<T> client) return client;
            throw new InvalidOperationException("Fields and aggregates need an IClientCriteriaVisitor.");
        }
    }

    /// <summary>A value in the expression; a bare OperandValue is a parameter (?) whose value is set later.</summary>
    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>A literal written in the expression (text, number, date, true/false, null).</summary>
    public class ConstantValue : OperandValue
    {
        public ConstantValue(object value) : base(value)
        {
        }
    }

    public enum BinaryOperatorType
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        LessOrEqual,
        GreaterOrEqual,
        Like,
        Plus,
        Minus,
        Multiply,
        Divide,
        Modulo
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType operatorType)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = operatorType;
        }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    public enum UnaryOperatorType
    {
        Not,
        IsNull,
        Minus,
        Plus
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand)
        {
            OperatorType = operatorType;
            Operand = operand;
        }

        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    /// <summary>Conditions joined by one And or Or.</summary>
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType operatorType, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = operatorType;
            Operands.AddRange(operands);
        }

        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>The functions of the filter language; any other name is Custom with the name as its first operand.</summary>
    public enum FunctionOperatorType
    {
        Custom,
        Iif,
        IsNull,
        IsNullOrEmpty,
        Contains,
        StartsWith,
        EndsWith,
        Upper,
        Lower,
        Trim,
        Len,
        Substring,
        Concat,
        ToStr,
        Abs,
        Round,
        Now,
        Today
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType operatorType, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = operatorType;
            Operands.AddRange(operands);
        }

        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary><c>test Between(begin, end)</c>, both ends included.</summary>
    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }

        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary><c>left In (value, ...)</c>, as the filter control's "is any of" condition builds it; the stand-in's parser and visitors do not read it.</summary>
    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands.AddRange(operands);
        }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            throw new NotSupportedException("The stand-in's visitors have no In operator.");
        }
    }

    public enum Aggregate
    {
        Exists,
        Count,
        Max,
        Min,
        Avg,
        Sum,
        Single
    }

    /// <summary>
    /// An aggregate over a collection field: <c>[Collection][condition].Kind(expression)</c>; the condition and the
    /// expression refer to the fields of the collection's items.
    /// </summary>
    public class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression, Aggregate aggregateType, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty;
            AggregatedExpression = aggregatedExpression;
            AggregateType = aggregateType;
            Condition = condition;
        }

        public OperandProperty CollectionProperty { get; set; }
        public CriteriaOperator AggregatedExpression { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator Condition { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return OperandProperty.ClientVisitor(visitor).Visit(this);
        }
    }

    /// <summary>Visitor over the operators that need no knowledge of the filtered object.</summary>
    public interface ICriteriaVisitor<T>
    {
        T Visit(BetweenOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(GroupOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(FunctionOperator theOperator);
    }

    /// <summary>Visitor that also handles fields and aggregates of the filtered object.</summary>
    public interface IClientCriteriaVisitor<T> : ICriteriaVisitor<T>
    {
        T Visit(AggregateOperand theOperand);
        T Visit(OperandProperty theOperand);
    }
}
