/*
 * Streams the data query containers whose holders' ConfigItemContainerId matches any given action
 * id, reading holders from the contract service's mapping registration service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.IoC;
using galvotor.Library.ConfigItems;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.OffSite.Objects.ConfigItems;

namespace galvotor.OffSite.ServiceLayer.PluginManager
{
    public partial class   PluginManager :   BaseService ,   IPluginManager ,   IIoC  
    {
        private IEnumerable< IDataQueryContainer >   GetDataQueryContainers( IEnumerable< string >   actionIds )
        {
            // A null id list gives an empty sequence; because this is an iterator, the check runs
            // at first enumeration, not at the call.
            if  ( actionIds == null )
            {
                yield   break;
            }
            // Holders keep their registry order, and a repeated action id adds no duplicate
            // results.
            var   holders = this.contractService.MappingRegistrationService.DataQueryContainerHolders.Where(holder =>   actionIds.Contains( holder.ConfigItemContainerId ) );
            foreach  ( var  holder in  holders )
            {
                yield   return  holder.DataQueryContainer;
            }
        }
    }
}
