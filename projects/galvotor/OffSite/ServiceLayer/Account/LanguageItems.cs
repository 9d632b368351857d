/*
 * Declares two static, settable language strings for an account login failure message; each
 * carries its text in a LanguageItem attribute, such as "User" here.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.ServiceLayer.Base;

namespace galvotor.OffSite.ServiceLayer.Account {
   public class LanguageItems : LanguageItemsBase {
      [LanguageItem("User")]
      public static string AccountContractDataSelectAccountLoginExceptionUser { get; set; } 
      [LanguageItem("could not be authenticated in the account database.")]
      public static string AccountContractDataSelectAccountLoginExceptionDescriptiveText { get; set; } 
   }
}
