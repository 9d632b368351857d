/*
 * Result codes plus the contract for a store that looks up an object for a source value and a
 * target Type, reporting the outcome as a code and the object through the out parameter.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;

namespace galvotor.Library.Mapping.Processors.CodeMappingProcessors
{
    public enum CodeListResultEnum
    {
		Correct = 0,
		FoundButNotMapped = 1,
		NotFound = 2,

		// Other names the callers use for the values above.
		Valid = Correct,
		/// <summary>
		/// These aliases reuse the numbers above, so Valid, None and Correct compare equal and
		/// ToString may print any of them.
		/// </summary>
		None = Correct,
		MappedToNull = FoundButNotMapped,
		NotMappedYet = NotFound
    }

	public interface ICodeMappingStore
	{
		CodeListResultEnum AddMappingAndGetIfAutomapped(Object sourceValue, Object Description, Type codeListObjectType, out Object result);

		CodeListResultEnum GetMapping(Object sourceValue, Type codeListObjectType, out Object result);
	}
}
