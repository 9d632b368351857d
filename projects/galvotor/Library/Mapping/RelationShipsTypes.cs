/*
 * Pairs a source and a destination TypeDescriptor in two settable properties; both stay null until
 * assigned, with no validation.
 */
namespace galvotor.Library.Mapping
{
	public class RelationShipsTypes
	{
		private TypeDescriptor _source;
		public TypeDescriptor Source
		{
			get
			{
				return _source;
			}
			set
			{
				_source = value;
			}
		}

		private TypeDescriptor _destination;
		public TypeDescriptor Destination
		{
			get
			{
				return _destination;
			}
			set
			{
				_destination = value;
			}
		}
	}
}
