/*
 * Assembly display names kept as string constants for code that needs an assembly identity as
 * text.
 */
using System;


using fendevio.lib.structure;

namespace fendevio.data.oledb.structure
{
internal sealed class Structure_AssemblyRef
{
    public const string SystemDesign = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

    public const string SystemDrawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
}

}
