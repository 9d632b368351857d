using System;

namespace galvotor.Library.ResultMessages
{
    /// <summary>
    /// An information, success or warning message carried in a result message.
    /// </summary>
    [Serializable]
    public class ResultInformationMessageBase
    {
        public ResultInformationMessageBase()
        {
        }

        public ResultInformationMessageBase(string message, InformationMessageTypeEnum informationMessageType = InformationMessageTypeEnum.Information)
        {
            Message = message;
            InformationMessageType = informationMessageType;
        }

        /// <summary>
        /// The message text.
        /// </summary>
        public string Message { get; set; }

        public InformationMessageTypeEnum InformationMessageType { get; set; }
    }
}
