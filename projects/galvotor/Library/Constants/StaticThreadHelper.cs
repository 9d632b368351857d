using galvotor.Library.Interfaces;
using galvotor.Library.Messages;
using System;

namespace galvotor.Library.Constants
{
    /// <summary>
    /// What the current thread is working on: the message being executed, its resolver and menu
    /// level, and whether the call came from inside the client. Each thread sees only its own
    /// values.
    /// </summary>
    public static class StaticThreadHelper
    {
        [ThreadStatic]
        private static CommunicationMessage _Message;

        [ThreadStatic]
        private static IResolver _Resolver;

        [ThreadStatic]
        private static int? _MenuLevel;

        [ThreadStatic]
        private static bool _ClientIsInternal;

        public static CommunicationMessage GetMessage()
        {
            return _Message;
        }

        public static void SetMessage(CommunicationMessage message)
        {
            _Message = message;
        }

        public static void SetResolver(IResolver resolver)
        {
            _Resolver = resolver;
        }

        public static void SetMenuLevel(int? menuLevel)
        {
            _MenuLevel = menuLevel;
        }

        public static void SetClientIsInternal(bool clientIsInternal)
        {
            _ClientIsInternal = clientIsInternal;
        }
    }
}
