/*
 * Empty class with no members; instances carry no data or behavior.
 */
namespace galvotor.Library.Mapping
{
	public class ValueClass
	{
		
	}
}
