/*
 * Holds a severity, which is Error by default, and a localized message kept only as its serialized
 * string; JSON carries SerializedMessage while Message is ignored.
 */
using Newtonsoft.Json;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Serialization;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    public class ActionDataMessage
    {
        private string _SerializedMessage;
        private SeverityEnum _Severity = SeverityEnum.Error;
        public ActionDataMessage()
        {

        }

        public SeverityEnum Severity
        {
            get => _Severity;
            set => _Severity = value;
        }

        [JsonIgnore]
        public ILocalizedString Message
        {
            // Every read deserializes the stored string again and every write serializes and
            // replaces it.
            get => Serializer.Deserialize(_SerializedMessage);
            set => _SerializedMessage = Serializer.Serialize(value);
        }

        public string SerializedMessage
        {
            get => _SerializedMessage;
            set => _SerializedMessage = value;
        }



    }
}
