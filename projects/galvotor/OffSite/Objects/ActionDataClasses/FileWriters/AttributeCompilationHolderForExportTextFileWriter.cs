/*
 * Extends the holder with a second delegate slot. It takes a FileBase, an object, a
 * ResultHolderForClassTextFileWriter, a BaseResultInfoWrapper and an object, and returns a
 * ResultHolderForClassTextFileWriter. Like the inherited members, it is unchecked and null until
 * set.
 */
using System;
using galvotor.Library.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters;

public class AttributeCompilationHolderForExportTextFileWriter : AttributeCompilationHolder
{
    private Func<FileBase, object, ResultHolderForClassTextFileWriter, BaseResultInfoWrapper, object,
        ResultHolderForClassTextFileWriter> _compiledWriteFunction;

    public AttributeCompilationHolderForExportTextFileWriter()
    {
    }

    public Func<FileBase, object, ResultHolderForClassTextFileWriter, BaseResultInfoWrapper, object,
        ResultHolderForClassTextFileWriter> CompiledWriteFunction
    {
        get => _compiledWriteFunction;
        set => _compiledWriteFunction = value;
    }
}
