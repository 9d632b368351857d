/*
 * Formatting attributes turn a value, given with its field name, into a string.
 */
namespace galvotor.Library.Attributes.Interfaces {
	public interface IFormattingAttribute : IAttribute {
		string Execute(object value, string fieldName);
	}
}
