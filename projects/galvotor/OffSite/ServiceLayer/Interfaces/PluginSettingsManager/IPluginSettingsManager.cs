/*
 * Holds the product settings and their configuration, lets callers refresh and save them, and
 * exposes a Refreshed event for listeners.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using galvotor.Library.ConfigItems.Config;

namespace galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager
{
    public interface IPluginSettingsManager
    {
        event EventHandler Refreshed;
        
        IConfigItemContainer ProductSettings { get; }

        IConfiguration Configuration { get; }

        void Refresh();

        void Save();

        void Save(IConfigItemContainer settings);        
        
        /// <summary>
        /// Only the first three arguments are required; sortorder defaults to int.MinValue and
        /// every other optional argument to null.
        /// </summary>
        ISortable ParseConfigItemContainer(IConfiguration config, IConfigItemContainer configItemContainer, IConfigItemContainer parentConfigItemContainer,
                                                  ISortable parent = null, int sortorder = int.MinValue, PropertyInfo myProperty = null,
                                                  int? myPropertyListIndexPlusOne = null, IEnumerable<IPluginConfigItemContainer> parentlist = null);        
    }
}
