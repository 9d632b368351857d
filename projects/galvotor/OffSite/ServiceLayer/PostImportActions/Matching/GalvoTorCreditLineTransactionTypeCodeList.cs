/*
 * Provides a fixed code list of five transaction types. Each entry is keyed by its numeric code as
 * text and carries a short code, a name and a description.
 */
using galvotor.Common.Objects;
using galvotor.Common.Objects.CodeLists;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Logging;
using System;

namespace galvotor.OffSite.ServiceLayer.PostImportActions.Matching
{
  public class GalvoTorCreditLineTransactionTypeCodeList : BaseCodeList<GalvoTorTransactionType>
  {
    public GalvoTorCreditLineTransactionTypeCodeList()
    {
      InitList();
    }

    protected void InitList()
    {
      // Clearing first lets InitList run again without leaving earlier entries behind.
      Values.Clear();

      // The literal 000 is the integer 0, so this entry's key and Id are "0", not "000".
      AddCodeEntry(000, "Regular", "Regular Account", "Regular Account");
      AddCodeEntry(100, "Residential", "Residential Account", "Residential Account");
      AddCodeEntry(200, "an alias", "in alias", "in alias");
      AddCodeEntry(300, "TypeII", "Type II", "Type II");
      AddCodeEntry(400, "Temp", "Temp Account", "Temp Account");
    }

    private void AddCodeEntry(Int32 codeValue, String code, String name, String decription)
    {
      // The key uses the current culture and Id the invariant culture; for these non-negative
      // codes both give the same digits, e.g. 300 gives "300".
      base.Values.Add(codeValue.ToString(),
               new GalvoTorTransactionType
               {
                 Id = codeValue.ToString(System.Globalization.CultureInfo.InvariantCulture),
                 Code = code,
                 Name = name,
                 Description = decription
               });

    }
  }
}
