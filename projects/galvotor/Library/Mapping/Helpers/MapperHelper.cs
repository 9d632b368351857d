/*
 * Copies values between objects according to the mapping definitions in a MappingContainer, at
 * three trigger points: after an object is loaded, during source-to-destination mapping, and after
 * mapping. Each public Apply method filters the mappings by trigger and type, then resolves each
 * mapping's source into a ValueResult with GetSourceValueFromMappingObject and writes it through
 * SetObjectForMappingObject. Source resolution is recursive: processor parameters and the
 * mapping's processor chain call it again. Reads and writes go through MappingExpressionHelper
 * while _useReflection is false, and errors are rethrown with the value and mapping object
 * identity added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Library.Converters;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Mapping.Processors;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Library.Mapping.Helpers
{
    public static class MapperHelper
    {
        /// <summary>
        /// Readonly and false, so GetObject and SetObject always take the MappingExpressionHelper
        /// branch; the MappingReflectionHelper branch runs only if this initializer is changed.
        /// </summary>
        private static readonly bool _useReflection = false;

        /// <summary>
        /// Reads from and writes back to the same object, so the post-load mapping's source and
        /// destination paths both resolve against source.
        /// </summary>
        public static void ApplyPostLoadedProcessors<T>(ref T source, MappingContainer currentMappingContainer, IPluginConfigItemContainer currentConfig, OrmTypeInfoContainer ormTypeInfoContainer, ICodeMappingStore codeMappingStore)
        {
            var sourceType = typeof(T);

            // A mapping with no SourceOrmTypeInfoType applies to every T; otherwise its type must
            // be T or derive from T.
            foreach (var mapping in currentMappingContainer.Mappings.Where(s => s.Trigger == MappingTriggerEnum.PostLoad &&
                                                                                (s.SourceOrmTypeInfoType == null || sourceType.IsAssignableFrom(s.SourceOrmTypeInfoType))))
            {
                var value = GetSourceValueFromMappingObject(source, mapping.Source.MappingObject, currentConfig, mapping, ormTypeInfoContainer, codeMappingStore);
                SetObjectForMappingObject(source, mapping.Destination.MappingObject, value, ormTypeInfoContainer);
            }
        }

        /// <summary>
        /// Reads from source and writes only to destination.
        /// </summary>
        public static void ApplyPostMappingsProcessors<T, E>(T source, ref E destination, MappingContainer currentMappingContainer, IPluginConfigItemContainer currentConfig, OrmTypeInfoContainer ormTypeInfoContainer, ICodeMappingStore codeMappingStore)
        {
            var sourceType = typeof(T);

            foreach (var mapping in currentMappingContainer.Mappings.Where(s => s.Trigger == MappingTriggerEnum.PostMapping &&
                                                                                (s.SourceOrmTypeInfoType == null || sourceType.IsAssignableFrom(s.SourceOrmTypeInfoType))))
            {
                var value = GetSourceValueFromMappingObject(source, mapping.Source.MappingObject, currentConfig, mapping, ormTypeInfoContainer, codeMappingStore);
                SetObjectForMappingObject(destination, mapping.Destination.MappingObject, value, ormTypeInfoContainer);
            }
        }

        /// <summary>
        /// destination must be non-null, because its runtime type is read with GetType and matched
        /// against each mapping's destination type.
        /// </summary>
        public static void ApplyMappings<T, E>(ref T source, ref E destination, MappingContainer currentMappingContainer, IPluginConfigItemContainer currentConfig, OrmTypeInfoContainer ormTypeInfoContainer, ICodeMappingStore codeMappingStore)
        {
            var sourceType = typeof(T);

            // Replaces typeof(T) with the ORM-registered actual type when one exists, so mappings
            // declared against that concrete type still match.
            if (ormTypeInfoContainer != null)
            {
                sourceType = ormTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T))?.ActualType ?? sourceType;
            }

            var destinationType = destination.GetType();

            // Here the direction is reversed: the resolved source type must be the mapping's type
            // or derive from it, and the destination's runtime type must be assignable to the
            // mapping's destination TypeHolder.
            foreach (var mapping in currentMappingContainer.Mappings.Where(s => s.Trigger == MappingTriggerEnum.Mapping &&
                                                                                (s.SourceOrmTypeInfoType == null || s.SourceOrmTypeInfoType.IsAssignableFrom(sourceType)) && 
                                                                                s.Destination.MappingObject.ObjectType.TypeHolder.IsAssignableFrom(destinationType)))
            {
                var value = GetSourceValueFromMappingObject(source, mapping.Source.MappingObject, currentConfig, mapping, ormTypeInfoContainer, codeMappingStore);
                SetObjectForMappingObject(destination, mapping.Destination.MappingObject, value, ormTypeInfoContainer);
            }
        }

        /// <summary>
        /// Does nothing when Apply is false, so a failed lookup leaves the destination unchanged.
        /// An Apply of true with a null Value still writes the null.
        /// </summary>
        private static void SetObjectForMappingObject<E>(E destination, MappingObject mappingObject, ValueResult valueResult, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            if (valueResult.Apply)
            {
                // Only plain and contract object paths can be written; any other destination kind
                // throws.
                switch (mappingObject.ObjectType.ObjectType)
                {
                    case ObjectTypeEnum.Object:
                    case ObjectTypeEnum.ContractObject:
                        SetObject(destination, valueResult.Value, (ObjectMappingObject) mappingObject, ormTypeInfoContainer);
                        break;
                    default:
                        throw new Exception(Resources.MapperHelperResourcesStringsInvalidSetObjectType.FormatDbString(mappingObject.ObjectType.ObjectType.ToString()));
                }
            }
        }

        /// <summary>
        /// value is the result handed in by a previous step; the UseValue case reads it.
        /// customActionExecutor, when given, runs each processor in place of its own Execute.
        /// </summary>
        public static ValueResult GetSourceValueFromMappingObject<T>(T source, MappingObject currentSource, IPluginConfigItemContainer currentConfig, Mappings currentMapping, OrmTypeInfoContainer ormTypeInfoContainer, ICodeMappingStore codeMappingStore, ValueResult value = null, Func<IProcessor, object> customActionExecutor = null)
        {
            // Starts as "nothing to apply"; each case sets Apply to true once it has produced a
            // value, even a null one.
            ValueResult t = new ValueResult {Apply = false};

            switch (currentSource.ObjectType.ObjectType)
            {
                case ObjectTypeEnum.SettingObject:
                    ObjectMappingObject so = (ObjectMappingObject) currentSource;
                    // Passing a null source object makes GetValueFromSetting search up the config
                    // parent chain for the root to read from.
                    t.Value = GetValueFromSetting<object>(ormTypeInfoContainer, so.PropertiesList, null, currentConfig, so);
                    t.Apply = true;
                    break;
                case ObjectTypeEnum.Object:
                    ObjectMappingObject oo = (ObjectMappingObject) currentSource;
                    t.Value = GetObject(oo, source);
                    t.Apply = true;
                    break;
                case ObjectTypeEnum.ContractObject:
                    OrmTypeInfoMappingObject oco = (OrmTypeInfoMappingObject) currentSource;
                    t.Value = GetObject(oco, source);
                    t.Apply = true;
                    break;
                case ObjectTypeEnum.AccountObject:
                    throw new Exception(Resources.MapperHelperResourcesStringsInvalidGetSourceValueFromMappingObject.FormatDbString(currentSource.ObjectType.ObjectType.ToString()));
                case ObjectTypeEnum.FixedValue:
                    t.Value = ((FixedValueMappingObject) currentSource).FixedValue;
                    t.Apply = true;
                    break;
                // An empty template still applies, so the destination receives null instead of
                // keeping its old value.
                case ObjectTypeEnum.Template:
                    if (!String.IsNullOrEmpty(currentSource.ObjectValue))
                    {
                        t.Value = JsonConverter.DeserializeObject<string>(currentSource.ObjectValue);
                        t.Apply = true;
                    }
                    else
                    {
                        t.Value = null;
                        t.Apply = true;
                    }
                    break;
                // Returns the caller's ValueResult instance itself, not a copy; if value is null,
                // t becomes null.
                case ObjectTypeEnum.UseValue:
                    t = value;
                    break;
                case ObjectTypeEnum.Processor:
                    ProcessorMappingObject po = (ProcessorMappingObject) currentSource;
                    // Code-mapping processors use a fixed parameter layout: [0] gives the source
                    // code, [1] is the target code type and the path read from the mapped value,
                    // and [2] gives the destination value used when no mapping exists yet.
                    if (typeof(ICodeMappingProcessor).IsAssignableFrom(currentSource.ObjectType.TypeHolder))
                    {
                        // currentMapping is null in every nested call, so the mapping-level
                        // processor chain runs only once, at the outermost level.
                        var sourceValue = GetSourceValueFromMappingObject(source, po.Parameters[0].MappingObject, currentConfig, null, ormTypeInfoContainer, codeMappingStore, value, customActionExecutor).Value;
                        CodeListResultEnum validated = codeMappingStore.GetMapping(sourceValue, po.Parameters[1].MappingObject.ObjectType.TypeHolder, out var valueMapped);

                        if (validated == CodeListResultEnum.Valid)
                        {
                            t.Value = GetObject((ObjectMappingObject) po.Parameters[1].MappingObject, valueMapped);
                            t.Apply = true;
                        }
                        else if (validated == CodeListResultEnum.NotFound)
                        {
                            sourceValue = GetSourceValueFromMappingObject(source, po.Parameters[0].MappingObject, currentConfig, null, ormTypeInfoContainer, codeMappingStore, value, customActionExecutor).Value;
                            var destinationValue = GetSourceValueFromMappingObject(source, po.Parameters[2].MappingObject, currentConfig, null, ormTypeInfoContainer, codeMappingStore, value, customActionExecutor).Value;
                            validated = codeMappingStore.AddMappingAndGetIfAutomapped(sourceValue, destinationValue, po.Parameters[1].MappingObject.ObjectType.TypeHolder, out valueMapped);

                            if (validated == CodeListResultEnum.Valid)
                            {
                                t.Value = GetObject((ObjectMappingObject) po.Parameters[1].MappingObject, valueMapped);
                                t.Apply = true;
                            }
                            else
                            {
                                t.Value = null;
                                t.Apply = false;
                            }
                        }
                        else
                        {
                            t.Value = null;
                            t.Apply = false;
                        }
                    }
                    else
                    {
                        // The processor is created once and cached on the mapping object. Later
                        // calls reuse it and overwrite its ParameterValues, which are filled with
                        // one null per parameter so that the indexed assignments below have slots.
                        if (po.Processor == null)
                        {
                            po.Processor = (IProcessor)Activator.CreateInstance(currentSource.ObjectType.TypeHolder);
                            foreach (var nothing in po.Parameters)
                            {
                                po.Processor.ParameterValues.Add(null);
                            }
                        }

                        // Parameters beyond MaxAmountOfParameters are ignored. For example, 3
                        // parameters with a maximum of 2 fill only slots 0 and 1.
                        for (int i = 0; i < po.Parameters.Count && i < po.Processor.MaxAmountOfParameters; i++)
                        {
                            var def = po.Processor.ProcessorParameterDefinition[i];
                            var s = po.Parameters[i].MappingObject;

                            // A lazily evaluated parameter is stored as a delegate. Its source is
                            // resolved only when the processor invokes it, so branches the
                            // processor never uses are never read.
                            object value1 = def?.IsLazyEvaluated == true
                                ? (() => GetSourceValueFromMappingObject(source, s, currentConfig, null, ormTypeInfoContainer, codeMappingStore, value, customActionExecutor).Value)
                                : GetSourceValueFromMappingObject(source, s, currentConfig, null, ormTypeInfoContainer, codeMappingStore, value, customActionExecutor).Value;

                            po.Processor.ParameterValues[i] = value1;
                        }

                        if (customActionExecutor == null)
                        {
                            t.Value = po.Processor.Execute();
                        }
                        else
                        {
                            t.Value = customActionExecutor(po.Processor);
                        }

                        t.Apply = true;
                    }
                    break;
                default:
                    throw new Exception(Resources.MapperHelperResourcesStringsInvalidGetSourceValueFromMappingType.FormatDbString(currentSource.ObjectType.ObjectType.ToString()));
            }

            // Chains the mapping's processors. Each one receives the previous result as value, so
            // a UseValue parameter sees it. For example, a source read of "abc" feeds the first
            // processor, and that processor's output feeds the second.
            if (currentMapping != null && currentMapping.Processors != null && currentMapping.Processors.Count > 0)
            {
                foreach (var processor in currentMapping.Processors)
                {
                    t = GetSourceValueFromMappingObject(source, processor, currentConfig, null, ormTypeInfoContainer, codeMappingStore, t, customActionExecutor);
                }
            }

            return t;
        }

        /// <summary>
        /// Wraps any read failure with the source object and the mapping object's id and path,
        /// keeping the original as the inner exception.
        /// </summary>
        private static object GetObject(ObjectMappingObject mappingObject, object sourceObject)
        {
            try
            {
                return _useReflection ? MappingReflectionHelper.GetValueFromObjectMappingObject(mappingObject, sourceObject) : MappingExpressionHelper.GetValueFromObjectMappingObject(mappingObject, sourceObject);
            }
            catch (Exception e)
            {
                throw new Exception(Resources.MapperHelperResourcesStringsGetObjectsFailed.FormatDbString(sourceObject, mappingObject?.ObjectType?.ObjectId, mappingObject?.ObjectValue), e);
            }
        }

        /// <summary>
        /// Mirrors GetObject for writes and reports the value that could not be set.
        /// </summary>
        private static void SetObject<E>(E destination, object value, ObjectMappingObject mappingObject, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            try
            {
                if (_useReflection)
                {
                    MappingReflectionHelper.SetValueToDestination(mappingObject, destination, value, ormTypeInfoContainer);
                }
                else
                {
                    MappingExpressionHelper.SetValueToDestination(mappingObject, destination, value, ormTypeInfoContainer);
                }
            }
            catch (Exception e)
            {
                throw new Exception(Resources.MapperHelperResourcesStringsSetObjectFailed.FormatDbString(value, mappingObject?.ObjectType?.ObjectId, mappingObject?.ObjectValue), e);
            }
        }

        /// <summary>
        /// Reads a property chain from a config object. _currentIndex is the position in properties
        /// and is advanced by each recursive call.
        /// </summary>
        public static object GetValueFromSetting<T>(OrmTypeInfoContainer ormTypeInfoContainer , List<PropertyInfo> properties, T sourceObject, IPluginConfigItemContainer currentConfig, ObjectMappingObject definition, int _currentIndex = 0)
        {
            // Only the outermost call with no source searches for a root. It walks currentConfig
            // and its ancestors until one's ORM type descriptor equals the definition's ObjectId,
            // then restarts from that container.
            if (_currentIndex == 0 && sourceObject == null)
            {
                IPluginConfigItemContainer parent = currentConfig;

                bool useAsRoot = false;

                while (parent != null && !useAsRoot)
                {
                    if (ormTypeInfoContainer.GetOrmTypeDescriptor(parent.GetType()) == definition.ObjectType.ObjectId)
                    {
                        useAsRoot = true;
                        currentConfig = parent;

                        return GetValueFromSetting(ormTypeInfoContainer, properties, parent, currentConfig, definition);
                    }

                    // If no ancestor matches, the loop ends at a null parent and the null-source
                    // check below returns null.
                    parent = (IPluginConfigItemContainer)parent.Parent;
                }
            }

            if (sourceObject == null) return null;

            // Every property except the last navigates one level deeper. For properties [A, B, C],
            // the call at index 0 reads A, index 1 reads B from it, and index 2 returns C. A null
            // at any level returns null.
            if (_currentIndex < properties.Count - 1)
            {
                var nextObject = properties[_currentIndex].GetValue(sourceObject, null);
                return GetValueFromSetting(ormTypeInfoContainer, properties, nextObject, currentConfig, definition, _currentIndex + 1);
            }

            return properties[_currentIndex].GetValue(sourceObject, null);
        }

        /// <summary>
        /// Creates and assigns a fresh instance for prop on source, and returns it; a null source
        /// returns null with nothing created.
        /// </summary>
        public static object CreateInstanceOfProperty(PropertyInfo prop, object source, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            object target = null;

            if (source != null)
            {
                var setObjectType = prop.PropertyType;

                if (ormTypeInfoContainer != null)
                {
                    // Swaps in the ORM-registered concrete type when there is one, since the
                    // declared property type may not be constructible.
                    var orm = ormTypeInfoContainer.GetActualType(setObjectType);
                    setObjectType = orm ?? setObjectType;
                }

                // Constructed generic types whose generic definition implements IEnumerable are
                // not instantiated here and yield null. Every other type needs a public
                // parameterless constructor for Activator.CreateInstance.
                if (!setObjectType.IsConstructedGenericType || !typeof(IEnumerable).IsAssignableFrom(setObjectType.GetGenericTypeDefinition()))
                {
                    target = Activator.CreateInstance(setObjectType);
                    prop.SetValue(source, target);
                }
            }

            return target;
        }

        /// <summary>
        /// Pairs a value with an Apply flag, so that "write null" can be told apart from "write
        /// nothing".
        /// </summary>
        public class ValueResult
        {
            private object _value;
            private bool _apply;

            public object Value
            {
                get { return _value; }
                set { _value = value; }
            }

            public bool Apply
            {
                get { return _apply; }
                set { _apply = value; }
            }
        }
    }
}
