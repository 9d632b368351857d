/*
 * A plain holder for a button's text, visibility and click handler.
 */
using System;
using galvotor.Library.Language.Objects;

namespace galvotor.OffSite.Objects.Containers
{
    public class ButtonDefinitionHolder
    {
        public string Text { get; set; }
        public bool Visible { get; set; }

        public EventHandler ClickEvent { get; set; }
    }
}
