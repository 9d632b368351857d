namespace galvotor.Common.UI.Mapping.Editor
{
	public partial class FilterPickerForm
	{
		private sealed partial class ChildAwareFilterColumn
		{
			public void SetIsList(bool value)
			{
				_IsList = value;
			}

			public void SetIsAggregate(bool value)
			{
				_IsAggregate = value;
			}

			/// <summary>
			/// A column shown as one single column has no expandable children, whatever the base
			/// class says.
			/// </summary>
			public void SetRepresentAsSingleColumn(bool value)
			{
				_HasChildren = value ? false : null;
			}
		}
	}
}
