/*
 * Immutable description of a data type: its extended and base type codes, column flags, name, size
 * and a set of capability flags. Its properties test bits of Code, ColumnFlags and TypeFlags.
 */
using System;

using fendevio.lib.structure;

namespace fendevio.lib.oledb {
  public sealed class TDBTypeExDescr {
    public readonly DBTypeExCode CodeEx;
    public readonly DBTypeCode Code;
    public readonly DBCOLUMNFLAGS ColumnFlags;
    public readonly string Name;
    public readonly nuint Size;
    public readonly DBTypeFlags TypeFlags;

    public TDBTypeExDescr(  DBTypeExCode CodeEx, DBTypeCode Code, DBCOLUMNFLAGS ColumnFlags, string Name, nuint Size, DBTypeFlags TypeFlags ) {
      this.CodeEx= CodeEx;
      this.Code= Code;
      this.ColumnFlags= ColumnFlags;
      this.Name= Name;
      this.Size= Size;
      this.TypeFlags= TypeFlags;
    }
    /// <summary>
    /// Same as the first constructor, except that the 16-bit size is widened to nuint.
    /// </summary>
    public TDBTypeExDescr(  DBTypeExCode CodeEx, DBTypeCode Code, DBCOLUMNFLAGS ColumnFlags, string Name, UInt16 Size, DBTypeFlags TypeFlags ) {
      this.CodeEx= CodeEx;
      this.Code= Code;
      this.ColumnFlags= ColumnFlags;
      this.Name= Name;
      this.Size= UIntPtrUtils.ToUIntPtr( Size );
      this.TypeFlags= TypeFlags;
    }

    /// <summary>
    /// Only ISLONG carries over from the column flags; no other column flag produces a parameter
    /// flag.
    /// </summary>
    public DBPARAMFLAGS ParameterFlags { get {
      DBPARAMFLAGS Ret= 0;
      if((ColumnFlags & DBCOLUMNFLAGS.ISLONG) != 0)
        Ret |= DBPARAMFLAGS.ISLONG;
      return Ret;
      } }
    /// <summary>
    /// Requires every bit of ARRAY to be set in Code, so a code that combines ARRAY with a base
    /// type still reports true.
    /// </summary>
    public bool IsArray   { get { return (Code & DBTypeCode.ARRAY) == DBTypeCode.ARRAY; } }
    public bool IsVector  { get { return (Code & DBTypeCode.VECTOR) == DBTypeCode.VECTOR; } }

    public bool TypeHasFixedLength   { get { return (TypeFlags & DBTypeFlags.FixedLength) == DBTypeFlags.FixedLength; } }
    public bool IsDigit              { get { return (TypeFlags & DBTypeFlags.IsDigit) == DBTypeFlags.IsDigit; } }
    /// <summary>
    /// IsText is true when any bit of IsText_Mask is set, while IsTextA and IsTextW need the masked
    /// bits to equal exactly their own value. A masked value that is neither of those counts as
    /// text but as neither A nor W.
    /// </summary>
    public bool IsText               { get { return (TypeFlags & DBTypeFlags.IsText_Mask) != 0; } }
    public bool IsTextA              { get { return (TypeFlags & DBTypeFlags.IsText_Mask) == DBTypeFlags.IsTextA; } }
    public bool IsTextW              { get { return (TypeFlags & DBTypeFlags.IsText_Mask) == DBTypeFlags.IsTextW; } }
    public bool Value_HasSize        { get { return (TypeFlags & DBTypeFlags.Value_HasSize) == DBTypeFlags.Value_HasSize; } }
    public bool Value_HasPrecision   { get { return (TypeFlags & DBTypeFlags.Value_HasPrecision) == DBTypeFlags.Value_HasPrecision; } }
    public bool Value_HasScale       { get { return (TypeFlags & DBTypeFlags.Value_HasScale) == DBTypeFlags.Value_HasScale; } }
    public bool Value_HasFixedSize   { get { return (TypeFlags & DBTypeFlags.Value_HasFixedSize) == DBTypeFlags.Value_HasFixedSize; } }
    public bool Value_HasFixedPrecision  { get { return (TypeFlags & DBTypeFlags.Value_HasFixedPrecision) == DBTypeFlags.Value_HasFixedPrecision; } }
    public bool Value_HasFixedScale  { get { return (TypeFlags & DBTypeFlags.Value_HasFixedScale) == DBTypeFlags.Value_HasFixedScale; } }
  };
}
