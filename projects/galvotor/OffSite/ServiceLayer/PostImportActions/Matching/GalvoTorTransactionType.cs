/*
 * Describes one entry of a transaction-type code list, identified by Id and shown as its code and
 * name.
 */
using galvotor.Common.Objects.CodeLists;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;


namespace galvotor.OffSite.ServiceLayer.PostImportActions.Matching
{
  [LanguageDisplayName("D-Basics CreditLine transaction type list")]
  public class GalvoTorTransactionType : ICodeListObject
    {
    [PrimaryKey(0)]
    public string Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    public string GetDescription()
    {
      // E.g. Code "Temp" and Name "Temp Account" give "Temp - Temp Account"; Description is not
      // used here.
      return $"{Code} - {Name}";
    }
  }
}
