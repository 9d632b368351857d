using System;
using System.Collections.Generic;

namespace galvotor.CommandRelayer.Objects
{
    /// <summary>
    /// The saved command list: the root that CommandManager reads from and writes to the XML file.
    /// </summary>
    [Serializable]
    public class CommandListHolder
    {
        public List<CommandTypeHolder> Commands { get; set; } = new List<CommandTypeHolder>();
    }
}
