/*
 * Adds a parent/child tree on top of the stored action-data record. Children are held in
 * ActionDataHolders and the parent in ParentDataHolder, and nothing here links the two, so a
 * caller building the tree sets both sides. GetChildren walks downward, while GetParents and
 * GetRootNode walk upward. HasError and HasWarning use the downward walk to report a flag raised
 * anywhere below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Orm.Interfaces;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
	public abstract class ActionDataHolderBase : OffSite.OffSiteActionData, IActionDataHolder, IDoNotUpdateOrmType
	{
		private List<IActionDataHolder> _actionDataHolders = new List<IActionDataHolder>();
		private IActionDataHolder parentDataHolder;

		#region Constructors and Initializers

		protected ActionDataHolderBase()
		{
		}

		/// <summary>
		/// Copies each public property of OffSiteActionData from the source onto this instance by
		/// reflection. The setters are invoked virtually, so overrides such as Value in a derived
		/// holder run.
		/// </summary>
		public virtual void Initialize(OffSite.OffSiteActionData offSiteActionData)
		{
			foreach (var propOrField in typeof(OffSite.OffSiteActionData).GetProperties())
			{
				propOrField.SetValue(this, propOrField.GetValue(offSiteActionData, null), null);
			}
		}

		#endregion Constructors and Initializers

		#region Public Methods

		#region IDataHolder Members

		#region IHierarchical Members

		public List<IActionDataHolder> ActionDataHolders
		{
			// A null list, such as one assigned through the setter, is swapped for a new empty
			// one, so reads never return null.
			get => _actionDataHolders=
			       _actionDataHolders ??
			       new List<IActionDataHolder>();
			set => _actionDataHolders = value;
		}

		public IActionDataHolder ParentDataHolder
		{
			get => parentDataHolder;
			set => parentDataHolder = value;
		}

		#endregion IHierarchical Members

		/// <summary>
		/// Depth-first, with each child before its descendants: if the children are B and C and D
		/// sits under B, the order is B, D, C.
		/// </summary>
		public IEnumerable<IActionDataHolder> GetChildren()
		{
			foreach (var parent in ActionDataHolders)
			{
				yield return parent;

				if (parent.ActionDataHolders.Count <= 0)
				{
					continue;
				}

				foreach (var child in parent.GetChildren())
				{
					yield return child;
				}
			}
		}

		public IEnumerable<IActionDataHolder> GetParents()
		{
			var parent = ParentDataHolder;

			while (parent != null)
			{
				yield return parent;
				parent = parent.ParentDataHolder;
			}
		}

		public IActionDataHolder GetRootNode()
		{
			var currentNodee = (IActionDataHolder)this;
			while (currentNodee.ParentDataHolder != null)
			{
				currentNodee = currentNodee.ParentDataHolder;
			}

			return currentNodee;
		}

		public abstract object GetDataObject();

		public abstract Type GetDataType();

		/// <summary>
		/// With no children this is false. Deep nodes are asked more than once, because each child
		/// also checks its own descendants.
		/// </summary>
		public virtual bool HasError()
		{
			return GetChildren().Any(child => child.HasError());
		}

		public virtual bool HasWarning()
		{
			return GetChildren().Any(child => child.HasWarning());
		}

		#endregion IDataHolder Members

		#endregion Public Methods
	}
}
