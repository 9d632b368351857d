namespace galvotor.Library.Web.Validation
{
    /// <summary>
    /// Validation state of a controller result. Only the web controllers, which stay out of the
    /// build, filled it with messages.
    /// </summary>
    public class ModelStateGalvotor
    {
    }
}
