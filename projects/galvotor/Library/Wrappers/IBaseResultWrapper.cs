/*
 * Plain-string counterpart of IBaseLocalizableResultWrapper: error and information lists, a
 * read-only success flag, joined message text and three add methods.
 */
using System.Collections.Generic;
using galvotor.Library.Messages;

namespace galvotor.Library.Wrappers
{
    public interface IBaseResultWrapper
    {
        bool IsSuccessful { get; }

        List<ErrorMessage> ErrorList { get; set; }

        List<InformationMessage> InformationList { get; set; }

        string GetErrorMessages();

        string GetInformationMessages();

        void AddInfoMessage(string message);

        void AddErrorMessage(string message);

        void AddSystemErrorMessage(string message);
    }
}
