/*
 * Plain user record holding an id, name, password hash and language code in field-backed
 * properties. LanguageISO defaults to LanguageCodes.English, and falls back to it again whenever
 * the stored value is null or empty at read time.
 */
using galvotor.Library.Users;
using galvotor.Library;
using System;

namespace galvotor.Library.Users
{
    public class User : IUser
    {
        private string passwordHash;
        public String PasswordHash { 
            get
            {
                return passwordHash;
            }
            set
            {
                passwordHash = value;
            } 
        }

        private string userId;
        public String UserId { 
            get
            {
                return userId;
            }
            set
            {
                userId = value;
            }
        }

        private string userName;
        public String UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        private string languageISO = global::galvotor.LanguageCodes.English;
        public String LanguageISO
        {
            get
            {
                // The fallback is written back to the field, so a null or empty value set through
                // the setter is replaced with English on the next read.
                if (string.IsNullOrEmpty(languageISO))
                {
                    languageISO = global::galvotor.LanguageCodes.English;
                }
                return languageISO;
            }
            set
            {
                languageISO = value;
            }
        }
    }
}
