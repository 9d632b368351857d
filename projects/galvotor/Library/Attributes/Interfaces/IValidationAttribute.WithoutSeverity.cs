/*
 * Validation attributes check a SourceFieldDescription and return their outcome as a
 * BaseResultInfoWrapper.
 */
using galvotor.Library.BaseObjects;

namespace galvotor.Library.Attributes.Interfaces
{
	public interface IValidationAttribute : IAttribute
	{
		BaseResultInfoWrapper Execute(SourceFieldDescription source);
	}
}
