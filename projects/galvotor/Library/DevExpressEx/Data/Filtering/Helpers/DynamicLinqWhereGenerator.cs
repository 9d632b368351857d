using DevExpress.Data.Filtering;
using System;
using System.Globalization;
using System.Linq;

namespace galvotor.Library.DevExpressEx.Data.Filtering.Helpers {
	/// <summary>
	/// Translates a filter criteria tree into a where clause of dynamic LINQ
	/// (System.Linq.Dynamic.Core), e.g. [Name] = 'x' And [Amount] &gt; 5 becomes
	/// ((Name == "x") &amp;&amp; (Amount &gt; 5)). Aggregates over collections are left to
	/// derived generators; here they throw.
	/// </summary>
	public class DynamicLinqWhereGenerator : IClientCriteriaVisitor<string> {
		/// <summary>
		/// The text of a tree; a missing part (null), such as an aggregate without a condition,
		/// gives an empty text.
		/// </summary>
		public string Process(CriteriaOperator op) {
			if (ReferenceEquals(op, null))
				return string.Empty;
			return op.Accept(this);
		}

		public virtual string Visit(BetweenOperator theOperator) {
			string test = Process(theOperator.TestExpression);
			return string.Format("({0} >= {1} && {0} <= {2})", test, Process(theOperator.BeginExpression), Process(theOperator.EndExpression));
		}

		public virtual string Visit(BinaryOperator theOperator) {
			string left = Process(theOperator.LeftOperand);
			if (theOperator.OperatorType == BinaryOperatorType.Like)
				return Like(left, theOperator.RightOperand);

			return string.Format("({0} {1} {2})", left, BinaryOperatorText(theOperator.OperatorType), Process(theOperator.RightOperand));
		}

		public virtual string Visit(UnaryOperator theOperator) {
			string operand = Process(theOperator.Operand);
			switch (theOperator.OperatorType) {
				case UnaryOperatorType.Not:
					return string.Format("!({0})", operand);
				case UnaryOperatorType.IsNull:
					return string.Format("({0} == null)", operand);
				case UnaryOperatorType.Minus:
					return string.Format("-{0}", operand);
				default:
					return operand;
			}
		}

		public virtual string Visit(GroupOperator theOperator) {
			var operands = theOperator.Operands.Where(o => !ReferenceEquals(o, null)).Select(Process).ToList();
			if (operands.Count == 0)
				return "true";
			string separator = theOperator.OperatorType == GroupOperatorType.And ? " && " : " || ";
			return "(" + string.Join(separator, operands) + ")";
		}

		public virtual string Visit(OperandValue theOperand) {
			return ValueText(theOperand.Value);
		}

		public virtual string Visit(FunctionOperator theOperator) {
			var args = theOperator.Operands.Select(Process).ToList();
			switch (theOperator.OperatorType) {
				case FunctionOperatorType.Iif:
					return string.Format("iif({0})", string.Join(", ", args));
				case FunctionOperatorType.IsNull:
					// IsNull(x) tests for null, IsNull(x, y) gives y for a null x.
					return args.Count == 1 ? string.Format("({0} == null)", args[0]) : string.Format("({0} ?? {1})", args[0], args[1]);
				case FunctionOperatorType.IsNullOrEmpty:
					return string.Format("String.IsNullOrEmpty({0})", args[0]);
				case FunctionOperatorType.Contains:
					return string.Format("{0}.Contains({1})", args[0], args[1]);
				case FunctionOperatorType.StartsWith:
					return string.Format("{0}.StartsWith({1})", args[0], args[1]);
				case FunctionOperatorType.EndsWith:
					return string.Format("{0}.EndsWith({1})", args[0], args[1]);
				case FunctionOperatorType.Upper:
					return string.Format("{0}.ToUpper()", args[0]);
				case FunctionOperatorType.Lower:
					return string.Format("{0}.ToLower()", args[0]);
				case FunctionOperatorType.Trim:
					return string.Format("{0}.Trim()", args[0]);
				case FunctionOperatorType.Len:
					return string.Format("{0}.Length", args[0]);
				case FunctionOperatorType.Substring:
					return string.Format("{0}.Substring({1})", args[0], string.Join(", ", args.Skip(1)));
				case FunctionOperatorType.Concat:
					return "(" + string.Join(" + ", args) + ")";
				case FunctionOperatorType.ToStr:
					return string.Format("{0}.ToString()", args[0]);
				case FunctionOperatorType.Abs:
					return string.Format("Math.Abs({0})", args[0]);
				case FunctionOperatorType.Round:
					return string.Format("Math.Round({0})", string.Join(", ", args));
				case FunctionOperatorType.Now:
					return "DateTime.Now";
				case FunctionOperatorType.Today:
					return "DateTime.Today";
				default:
					// A custom function keeps its name, which is the first operand.
					string name = Convert.ToString(((OperandValue)theOperator.Operands[0]).Value, CultureInfo.InvariantCulture);
					return string.Format("{0}({1})", name, string.Join(", ", args.Skip(1)));
			}
		}

		public virtual string Visit(OperandProperty theOperand) {
			return theOperand.PropertyName;
		}

		public virtual string Visit(AggregateOperand theOperand) {
			throw new NotSupportedException(string.Format("Aggregate '{0}' of '{1}' is not translated.", theOperand.AggregateType, theOperand.CollectionProperty?.PropertyName));
		}

		private static string BinaryOperatorText(BinaryOperatorType operatorType) {
			switch (operatorType) {
				case BinaryOperatorType.Equal: return "==";
				case BinaryOperatorType.NotEqual: return "!=";
				case BinaryOperatorType.Greater: return ">";
				case BinaryOperatorType.Less: return "<";
				case BinaryOperatorType.LessOrEqual: return "<=";
				case BinaryOperatorType.GreaterOrEqual: return ">=";
				case BinaryOperatorType.Plus: return "+";
				case BinaryOperatorType.Minus: return "-";
				case BinaryOperatorType.Multiply: return "*";
				case BinaryOperatorType.Divide: return "/";
				default: return "%";
			}
		}

		/// <summary>
		/// Like with a text pattern: 'ab%' is StartsWith, '%ab' EndsWith, '%ab%' Contains, a pattern
		/// without % is equality. Any other right side is compared for equality.
		/// </summary>
		private string Like(string left, CriteriaOperator right) {
			var value = right as OperandValue;
			var pattern = value?.Value as string;
			if (pattern == null)
				return string.Format("({0} == {1})", left, Process(right));

			bool starts = pattern.EndsWith("%"), ends = pattern.StartsWith("%");
			string text = ValueText(pattern.Trim('%'));
			if (starts && ends)
				return string.Format("{0}.Contains({1})", left, text);
			if (starts)
				return string.Format("{0}.StartsWith({1})", left, text);
			if (ends)
				return string.Format("{0}.EndsWith({1})", left, text);
			return string.Format("({0} == {1})", left, text);
		}

		/// <summary>
		/// A literal: null, true/false, "text" with \ and " escaped, DateTime(y, M, d, h, m, s),
		/// numbers in invariant format (decimals with the M suffix).
		/// </summary>
		private static string ValueText(object value) {
			switch (value) {
				case null:
					return "null";
				case string text:
					return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
				case bool flag:
					return flag ? "true" : "false";
				case DateTime date:
					return string.Format(CultureInfo.InvariantCulture, "DateTime({0}, {1}, {2}, {3}, {4}, {5})", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
				case Guid guid:
					return "Guid(\"" + guid + "\")";
				case decimal number:
					return number.ToString(CultureInfo.InvariantCulture) + "M";
				case Enum enumValue:
					return Convert.ToInt64(enumValue).ToString(CultureInfo.InvariantCulture);
				case IFormattable formattable:
					return formattable.ToString(null, CultureInfo.InvariantCulture);
				default:
					return ValueText(value.ToString());
			}
		}
	}
}
