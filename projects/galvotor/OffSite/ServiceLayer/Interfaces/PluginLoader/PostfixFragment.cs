using System.Collections.Generic;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;

namespace galvotor.OffSite.ServiceLayer.Interfaces.PluginLoader
{
    /// <summary>
    /// The forward reference fields of one outer action, one list per query.
    /// </summary>
    public class PostfixFragment
    {
        private string? _outerId;
        private List<List<IForwardReference>> _forwardReferenceFields = new List<List<IForwardReference>>();

        public string? OuterId { get => _outerId; set => _outerId = value; }

        public List<List<IForwardReference>> ForwardReferenceFields { get => _forwardReferenceFields; set => _forwardReferenceFields = value; }
    }
}
