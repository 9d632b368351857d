/*
 * A user as an id, a name and a language code, all settable strings.
 */
namespace galvotor.Library.Users
{
    public interface IUser
    {
        string UserId { get; set; }

        string UserName { get; set; }

        string LanguageISO { get; set; }
    }
}
