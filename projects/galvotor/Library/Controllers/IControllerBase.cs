/*
 * Controller contract: a settable resolver, a generic service lookup, and ReturnResult with an
 * optional redirect message.
 */
using galvotor.Library.Interfaces;
using galvotor.Library.Messages;

namespace galvotor.Library.Controllers
{
    public interface IControllerBase
    {

        IResolver Resolver { get; set; }


        ControllerResult ReturnResult(ControllerResult item,
            CommunicationMessage redirectMessage = null);

        T GetService<T>();

    }
}
