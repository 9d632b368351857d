/*
 * Show message carrying only form appearance settings. Its constructor sets the Show type, and the
 * settings object starts non-null but can be replaced.
 */
using galvotor.Library.UI.Style.FormAppearance;

namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public class MessageShow : BaseMessage
    {
        public MessageShow()
        {
            MessageType = MessageTypeEnum.Show;
        }

        private FormAppearanceParameters _formAppearanceParamters = new FormAppearanceParameters();
        public FormAppearanceParameters FormAppearanceParameters
        {
            get { return _formAppearanceParamters; }
            set { _formAppearanceParamters = value; }
        }
    }
}
