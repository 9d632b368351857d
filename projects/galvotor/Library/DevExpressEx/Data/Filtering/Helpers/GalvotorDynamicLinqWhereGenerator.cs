/*
 * Turns DevExpress aggregate criteria into Dynamic LINQ query text for the base where-generator.
 * Each aggregate type maps to a method call written after the collection text, and the helper
 * below supplies the value aggregates' collection text. Aggregate types without a case throw.
 */
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using System;

namespace galvotor.Library.DevExpressEx.Data.Filtering.Helpers {
	public class GalvotorDynamicLinqWhereGenerator : DynamicLinqWhereGenerator, IClientCriteriaVisitor<string>, ICriteriaVisitor<string> {
		/// <summary>
		/// As an explicit interface implementation, this runs only when the generator is visited
		/// through IClientCriteriaVisitor&lt;string&gt;.
		/// </summary>
		string IClientCriteriaVisitor<string>.Visit(AggregateOperand operand)
		{
			string res = string.Empty;
			switch (operand.AggregateType)
			{
				case Aggregate.Exists:
					// Exists ignores AggregatedExpression and passes the condition straight to Any
					// as its predicate.
					res = string.Format("{0}.Any({1})", Process(operand.CollectionProperty), Process(operand.Condition));
					break;
				case Aggregate.Count:
					// For the value aggregates, the condition filters the child items through Where
					// before the call is applied.
					res = string.Format("{0}.Count({1})", ProcessCollection(operand), Process(operand.AggregatedExpression));
					break;
				case Aggregate.Max:
					res = string.Format("{0}.Max({1})", ProcessCollection(operand), Process(operand.AggregatedExpression));
					break;
				case Aggregate.Min:
					res = string.Format("{0}.Min({1})", ProcessCollection(operand), Process(operand.AggregatedExpression));
					break;
				case Aggregate.Avg:
					res = string.Format("{0}.Average({1})", ProcessCollection(operand), Process(operand.AggregatedExpression));
					break;
				case Aggregate.Single:
					res = string.Format("{0}.Single({1})", ProcessCollection(operand), Process(operand.AggregatedExpression));
					break;
				case Aggregate.Sum:
					res = string.Format("{0}.Sum({1})", ProcessCollection(operand), Process(operand.AggregatedExpression));
					break;
				default:
					// The message names the aggregate type that has no mapping.
					throw new NotImplementedException(string.Format("Method '{0}' is not implemented", operand.AggregateType));
			}
			return res;
		}

		private string ProcessCollection(AggregateOperand operand)
		{
			string collection = Process(operand.CollectionProperty);
			// With no condition, the aggregate applies to every item of the collection.
			if (ReferenceEquals(operand.Condition, null))
				return collection;
			return string.Format("{0}.Where({1})", collection, Process(operand.Condition));
		}
	}
}
