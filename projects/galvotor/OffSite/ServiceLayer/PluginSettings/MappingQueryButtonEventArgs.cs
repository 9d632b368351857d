/*
 * Carries four identifying strings for a mapping query: the contract product, the config item
 * container, the query property and the mapping container. The values are fixed at construction
 * and exposed through read-only properties with no checks, so null or empty strings pass through
 * unchanged.
 */
using System;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
	public class MappingQueryButtonEventArgs : EventArgs
	{
		public MappingQueryButtonEventArgs(string contractProductId, string configItemContainerId, string queryPropertyName, string mappingContainerName)
        {
	        this.contractProductId = contractProductId;
	        this.configItemContainerId = configItemContainerId;
	        this.queryPropertyName = queryPropertyName;
	        this.mappingContainerName = mappingContainerName;
        }

		private string queryPropertyName;
		private string mappingContainerName;
		private string contractProductId;
		private string configItemContainerId;

		public string ContractProductId { get => contractProductId;
		                                  
		}

		public string ConfigItemContainerId { get => configItemContainerId;
		                                      
		}

		public string QueryPropertyName { get => queryPropertyName;
		                                  
		}

		public string MappingContainerName { get => mappingContainerName;
		                                     
		}
	}
}
