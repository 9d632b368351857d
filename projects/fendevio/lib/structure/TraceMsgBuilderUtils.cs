/*
 * Builds readable trace text for a method call and its arguments. MethodCall writes the name and a
 * comma-separated list in parentheses, and turns each argument into text through WrapUnkArg.
 * WrapUnkArg picks a WrapArg overload by the argument's exact runtime type and sends every other
 * type to a generic form. Strings and chars come out quoted and escaped, floating-point values in
 * en-US format with a type suffix, arrays in braces with each element wrapped again, and integers
 * unchanged. The only shared state is a lazily created number format that the floating-point
 * overloads reuse.
 */
#region Using directives

using System;
using System.Globalization;
using System.Text;
using System.Threading;

#endregion

namespace fendevio.lib.structure
{
  // This class was created to unified type-name-switching that
  // is used in tracing.
  public
  static class TraceMsgBuilderUtils
  {
    /// <summary>
    /// Creates a traceable string builded of method name and its arguments
    /// </summary>
    public
    static
    string
    MethodCall(string name, params object[] args)
    {
      // Example: MethodCall("f", 1, "x") gives f(1,"x"). A call with no arguments gives f(), and
      // so does MethodCall("f", null), because C# passes that null as the array itself.
      System.Text.StringBuilder sb = new System.Text.StringBuilder();

      sb.Append(name).Append('(');
      if (args != null && args.Length != 0)
      {
        // The first argument is written without a leading comma, so commas fall only between
        // items.
        sb.Append(WrapUnkArg(args[0]));
        for (int i = 1; i < args.Length; i++ )
        {
          sb.Append(',');
          sb.Append(WrapUnkArg(args[i]));
        }
      }
      sb.Append(')');

      return sb.ToString();
    }

    /// <summary>
    /// Returns object so the integer overloads can hand back the value itself; the caller appends
    /// it, which is when it becomes text.
    /// </summary>
    public
    static
    object
    WrapUnkArg(object arg)
    {
      if (arg == null)
      { return sm_str__null; }

      // Matching is by exact runtime type, so derived types, enums and arrays other than object[]
      // and string[] are not caught here and reach the generic form.
      Type tpArg = arg.GetType();

      if (TypeCache.TypeOf__System_DBNull.Equals(tpArg)) { return WrapArg((System.DBNull)arg); }
      if (TypeCache.TypeOf__System_Char.Equals(tpArg)) { return WrapArg((System.Char)arg); }
      if (TypeCache.TypeOf__System_String.Equals(tpArg)) { return WrapArg((System.String)arg); }

      if (TypeCache.TypeOf__System_Byte.Equals(tpArg)) { return WrapArg((System.Byte)arg); }
      if (TypeCache.TypeOf__System_UInt16.Equals(tpArg)) { return WrapArg((System.UInt16)arg); }
      if (TypeCache.TypeOf__System_UInt32.Equals(tpArg)) { return WrapArg((System.UInt32)arg); }
      if (TypeCache.TypeOf__System_UInt64.Equals(tpArg)) { return WrapArg((System.UInt64)arg); }
      if (TypeCache.TypeOf__System_SByte.Equals(tpArg)) { return WrapArg((System.SByte)arg); }
      if (TypeCache.TypeOf__System_Int16.Equals(tpArg)) { return WrapArg((System.Int16)arg); }
      if (TypeCache.TypeOf__System_Int32.Equals(tpArg)) { return WrapArg((System.Int32)arg); }
      if (TypeCache.TypeOf__System_Int64.Equals(tpArg)) { return WrapArg((System.Int64)arg); }

      if (TypeCache.TypeOf__System_Single.Equals(tpArg)) { return WrapArg((System.Single)arg); }
      if (TypeCache.TypeOf__System_Double.Equals(tpArg)) { return WrapArg((System.Double)arg); }

      if (TypeCache.TypeOf__System_Boolean.Equals(tpArg)) { return WrapArg((System.Boolean)arg); }

      if (TypeCache.TypeOf__System_Text_StringBuilder.Equals(tpArg)) { return WrapArg((System.Text.StringBuilder)arg); }

      // An object[] goes to the array overload, which wraps each element again, so nested arrays
      // print as nested braces, e.g. {1,{"a"}}.
      if (TypeCache.TypeOf__System_Array_Object.Equals(tpArg)) { return WrapArg((System.Object[])arg); }
      if (TypeCache.TypeOf__System_Array_String.Equals(tpArg)) { return WrapArg((System.String[])arg); }

      return Helper__WrapArg__Generic(arg);
    }

    // Below are a series of 'WrapArg' methods that are hapenning to return just arg value.
    // We hope that compiler will optimize method calls and actually such arguments will be used directly.

    static readonly string sm_str__null = "null";

#region XXX WrapArg: primitives, DBNull, string

    public
    static
    string
    WrapArg(System.DBNull arg)
    { return "DBNull"; }

    /// <summary>
    /// Only the six listed characters are escaped; any other character, including other control
    /// characters, is written as-is between single quotes, so a stays 'a' and a newline becomes
    /// '\n'.
    /// </summary>
    public
    static
    string
    WrapArg(char arg)
    {
      switch (arg)
      {
      case '\0': return "'\\0'";
      case '\\': return "'\\\\'";
      case '\'': return "'\\''";
      case '\r': return "'\\r'";
      case '\n': return "'\\n'";
      case '\t': return "'\\t'";
      }
      return "'" + arg.ToString() + "'";
    }

    public
    static
    string
    WrapArg(string arg)
    {
      // A null string prints as bare null, while a string whose text is null prints with quotes,
      // so the two stay distinguishable.
      if (arg == null)
      { return sm_str__null; }

      System.Text.StringBuilder sb = new System.Text.StringBuilder();

      sb.Append('\"');
      // Double quotes and backslashes are escaped so the delimiters stay unambiguous; single
      // quotes pass through, e.g. say "hi" becomes "say \"hi\"".
      foreach (char ch in arg)
      {
        switch (ch)
        {
        case '\0': sb.Append("\\0"); continue;
        case '\\': sb.Append("\\\\"); continue;
        case '\"': sb.Append("\\\""); continue;
        case '\r': sb.Append("\\r"); continue;
        case '\n': sb.Append("\\n"); continue;
        case '\t': sb.Append("\\t"); continue;
        }

        sb.Append(ch);
      }
      sb.Append('\"');

      return sb.ToString();
    }

    /// <summary>
    /// The integer overloads return the value unchanged; it becomes text only when the caller
    /// appends it.
    /// </summary>
    public
    static
    Byte
    WrapArg(Byte arg)
    { return arg; }

    public
    static
    UInt16
    WrapArg(UInt16 arg)
    { return arg; }

    public
    static
    UInt32
    WrapArg(UInt32 arg)
    { return arg; }

    public
    static
    UInt64
    WrapArg(UInt64 arg)
    { return arg; }

    public
    static
    SByte
    WrapArg(SByte arg)
    { return arg; }

    public
    static
    Int16
    WrapArg(Int16 arg)
    { return arg; }

    public
    static
    Int32
    WrapArg(Int32 arg)
    { return arg; }

    public
    static
    Int64
    WrapArg(Int64 arg)
    { return arg; }

#endregion

#region XXX WrapArg: floating point types

    /// <summary>
    /// The fixed en-US format keeps a dot as decimal separator regardless of the current culture,
    /// and the suffix marks the type, e.g. 1.5 as Single prints 1.5f.
    /// </summary>
    public
    static
    string
    WrapArg(Single arg)
    { return arg.ToString(Helper__GetNFI()) + 'f'; }

    public
    static
    string
    WrapArg(Double arg)
    { return arg.ToString(Helper__GetNFI()) + 'd'; }

#endregion

    public
    static
    string
    WrapArg(bool arg)
    { return (arg ? "true": "false"); }

#region XXX WrapArg: misc

    public
    static
    string
    WrapArg(System.Text.StringBuilder arg)
    {
      if (arg == null)
      { return sm_str__null; }

      // The sb# prefix sets a builder apart from a plain string, e.g. a builder holding ab prints
      // as sb#"ab".
      return "sb#" + WrapArg(arg.ToString());
    }

#endregion

#region XXX WrapArg: arrays

    public
    static
    string
    WrapArg(object[] logMessageArgs)
    {
      if (logMessageArgs == null)
      { return sm_str__null; }

      StringBuilder sb = new StringBuilder();

      sb.Append('{');

      for (int i = 0, len = logMessageArgs.Length; i != len; ++i)
      {
        // A comma goes before every element except the first; an empty array prints as {}.
        if (i != 0) { sb.Append(','); }

        // Each element goes back through WrapUnkArg, so null elements print as null and nested
        // arrays recurse.
        object arg = TraceMsgBuilderUtils.WrapUnkArg(logMessageArgs[i]);

        sb.Append(arg.ToString());
      }

      sb.Append('}');

      return sb.ToString();
    }

    public
    static
    string
    WrapArg(string[] arg)
    {
      if (arg == null)
      {
        return sm_str__null;
      }

      StringBuilder sb = new StringBuilder();

      sb.Append('{');

      for (int i = 0, len = arg.Length; i != len; ++i)
      {
        if (i != 0) { sb.Append(','); }

        // A null element prints as bare null without quotes.
        string s = TraceMsgBuilderUtils.WrapArg(arg[i]);

        sb.Append(s.ToString());
      }

      sb.Append('}');

      return sb.ToString();
    }

#endregion

    private
    static
    System.Globalization.NumberFormatInfo
    Helper__GetNFI()
    {
      // CompareExchange stores the new format only while the field is still null, so racing
      // threads may each build one, but all return the single stored instance.
      if (sm_NFI == null)
      {
        // Passing false for useUserOverride stops user culture settings from altering the format.
        Interlocked.CompareExchange(
          ref sm_NFI,
          new CultureInfo("en-US", false).NumberFormat,
          null
        );
      }
      return sm_NFI;
    }

    private
    static
    System.Globalization.NumberFormatInfo
    sm_NFI = null;

    private
    static
    string
    Helper__WrapArg__Generic(object arg)
    {
      StringBuilder sb = new StringBuilder();

      // The output has the form #unk[full type name], followed by the ToString text in braces when
      // that text says more than the type name.
      string type_name = arg.GetType().FullName;
      sb.Append("#unk[");
      sb.Append(type_name);
      sb.Append("]");

      string as_str = arg.ToString();

      // ToString results equal to the type name, or to it in square brackets, add nothing and are
      // left out.
      if (as_str != null && as_str != type_name && as_str != '[' + type_name + ']')
      {
        sb.Append("{");
        foreach (char ch in as_str)
        {
          // Characters below space are written as their numeric code, e.g. a tab becomes {#9#}, so
          // control characters cannot break the trace line.
          if (ch >= '\0' && ch < ' ')
          {
            sb.Append("{#").Append((int)ch).Append("#}");
          }
          else
          {
            sb.Append(ch);
          }
        }
        sb.Append("}");
      }

      return sb.ToString();
    }
  }
}
