/*
 * Builds an EditorAttribute that names the framework's file-name editor and its UITypeEditor base
 * by assembly-qualified strings. A property grid can then offer a file picker without this
 * assembly referencing the design assemblies at compile time. If the names cannot be resolved, the
 * grid finds no editor for the property.
 */
using System;
using System.ComponentModel;

namespace fendevio.data.oledb.core_ui
{
//---------------------------------------------------------------------------
internal static class CoreUI_FileNameEditorAttributeHelper
{
    public const string c_typeName = "System.Windows.Forms.Design.FileNameEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    public const string c_baseTypeName = "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

    public static readonly System.Attribute AttributeInstance =
        new System.ComponentModel.EditorAttribute(CoreUI_FileNameEditorAttributeHelper.c_typeName,
                                                  CoreUI_FileNameEditorAttributeHelper.c_baseTypeName);
}
//===========================================================================
}//namespace
