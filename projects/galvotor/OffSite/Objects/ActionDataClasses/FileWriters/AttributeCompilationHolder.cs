/*
 * Holds a source Type, an AttributeHandler and a delegate together in one mutable object. The
 * delegate takes an object, two BaseResultInfoWrapper values and another object, and returns a
 * BaseResultInfoWrapper. Each property reads and writes its backing field with no checks, so all
 * three stay null until assigned.
 */
using System;
using galvotor.Library.Attributes;
using galvotor.Library.Export;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters;

public class AttributeCompilationHolder
{
    private Type _sourceType;
    private AttributeHandler _attributeHandler;
    private Func<object, BaseResultInfoWrapper, BaseResultInfoWrapper, object,
        BaseResultInfoWrapper> _compiledValidateFunction;

    public AttributeCompilationHolder()
    {
    }

    public Type SourceType
    {
        get => _sourceType;
        set => _sourceType = value;
    }

    public AttributeHandler AttributeHandler
    {
        get => _attributeHandler;
        set => _attributeHandler = value;
    }

    public Func<object, BaseResultInfoWrapper, BaseResultInfoWrapper, object, BaseResultInfoWrapper>
        CompiledValidateFunction
    {
        get => _compiledValidateFunction;
        set => _compiledValidateFunction = value;
    }
}
