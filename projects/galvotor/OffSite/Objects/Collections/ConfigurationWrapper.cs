/*
 * Data contract that carries configuration trees and items together. Field initializers give new
 * instances empty lists, but DataContractSerializer skips constructors and initializers, so a
 * member missing from the input stays null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.Objects.Collections
{
	[DataContract]
	public class ConfigurationWrapper
	{
		List<OffSiteConfigTree> _ConfigTrees = new List<OffSiteConfigTree>();
		List<OffSiteConfigItem> _ConfigItems = new List<OffSiteConfigItem>();

		[DataMember]
		public List<OffSiteConfigTree> ConfigTrees
		{
			get => _ConfigTrees;
			set => _ConfigTrees = value;
		}

		[DataMember]
		public List<OffSiteConfigItem> ConfigItems
		{
			get => _ConfigItems;
			set => _ConfigItems = value;
		}
	}
}
