/*
 * Exercises MappingContainer with MapperHelper.ApplyMappings. A container is built from relations
 * (destination type, source type), from property mappings written as expressions, and from
 * processors whose parameters are source properties, and it is then applied to fill a destination
 * object from a source object. CountryStore answers the code-mapping lookups of
 * CodeMappingProcessor and records the codes it does not know. Further tests check that only the
 * mappings for the destination's own type run, that a self mapping copies simple properties, that
 * the context shares one type descriptor per type, and how EqualsProcessor treats values of
 * different types.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.Library.Mapping.Processors.CompareProcessors;
using galvotor.Library.Mapping.Processors.StringProcessors;
using Xunit;

namespace galvotor.Tests.Mapping
{
    public class MappingContainerTests
    {
        public class Debtor
        {
            public string Code { get; set; }
        }

        /// <summary>
        /// Source type: Debtor is a nested object so that a mapping can read the path Debtor.Code.
        /// </summary>
        public class OpenItem
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string Nickname { get; set; }
            public string Currency { get; set; }
            public string HomeCurrency { get; set; }
            public string Country { get; set; }
            public string CountryText { get; set; }
            public Debtor Debtor { get; set; }
        }

        public class Address
        {
            public string City { get; set; }
        }

        /// <summary>
        /// Destination type: Address is a nested object so that a mapping can write the path
        /// Address.City.
        /// </summary>
        public class BalanceLine
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string DisplayName { get; set; }
            public bool InHomeCurrency { get; set; }
            public string CountryName { get; set; }
            public Address Address { get; set; }
        }

        public class OtherLine
        {
            public string Code { get; set; }
        }

        /// <summary>
        /// Code list type: the Country found for a code supplies the Name that ends up in
        /// BalanceLine.CountryName ("NL" gives "Netherlands").
        /// </summary>
        public class Country
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// A code mapping store as the contract's code mapping service answers: None with a
        /// result for a known value, NotMappedYet for an unknown one, which it then records.
        /// </summary>
        class CountryStore : ICodeMappingStore
        {
            /// <summary>
            /// Keyed by the source value's text. Tests fill this before mapping.
            /// </summary>
            public readonly Dictionary<string, Country> Known = new Dictionary<string, Country>();
            /// <summary>
            /// Holds a (source value, description) pair for each code passed to
            /// AddMappingAndGetIfAutomapped.
            /// </summary>
            public readonly List<Tuple<object, object>> Added = new List<Tuple<object, object>>();

            public CodeListResultEnum GetMapping(object sourceValue, Type codeListObjectType, out object result)
            {
                // Fails the test if the processor asks for any code list type other than Country.
                Assert.Equal(typeof(Country), codeListObjectType);
                result = null;
                // A null source value is looked up as "", so it only maps if an entry exists under
                // the empty key.
                if (!Known.TryGetValue(sourceValue?.ToString() ?? "", out var country)) return CodeListResultEnum.NotMappedYet;
                result = country;
                return CodeListResultEnum.None;
            }

            public CodeListResultEnum AddMappingAndGetIfAutomapped(object sourceValue, object description, Type codeListObjectType, out object result)
            {
                Added.Add(Tuple.Create(sourceValue, description));
                result = null;
                // MappedToNull with a null result leaves the destination property unset, which is
                // why second.CountryName stays null.
                return CodeListResultEnum.MappedToNull;
            }
        }

        /// <summary>
        /// The container as a post-import action builds it: relation and mappings destination
        /// first, processors with their parameters.
        /// </summary>
        static MappingContainer CreateContainer()
        {
            var container = new MappingContainerContext().CreateMappingContainer("OpenItemsToBalanceLines", MappingContainerTypeEnum.ObjectRelationMapping);
            container.AddRelation(typeof(BalanceLine), typeof(OpenItem));
            container.AddMapping<BalanceLine, OpenItem>(l => l.Code, i => i.Code);
            // Nested path to nested path: the destination's Address is created only when a
            // non-null value is written, as the second item shows.
            container.AddMapping<BalanceLine, OpenItem>(l => l.Address.City, i => i.Debtor.Code);

            // ToUpperProcessor takes the single parameter Name, so "ann" becomes "ANN".
            ProcessorMappingObject upper = container.CreateProcessor(typeof(ToUpperProcessor));
            container.AddParameterToProcessor<OpenItem>(upper, i => i.Name);
            container.AddMapping<BalanceLine, ProcessorMappingObject>(l => l.Name, upper);

            // Three parameters: the value tested, the value used when it is null, and the value
            // used otherwise. A null Nickname gives Name ("ann"), and "Bobby" gives "Bobby".
            ProcessorMappingObject nickname = container.CreateProcessor(typeof(IfNullElseProcessor));
            container.AddParameterToProcessor<OpenItem>(nickname, i => i.Nickname);
            container.AddParameterToProcessor<OpenItem>(nickname, i => i.Name);
            container.AddParameterToProcessor<OpenItem>(nickname, i => i.Nickname);
            container.AddMapping<BalanceLine, ProcessorMappingObject>(l => l.DisplayName, nickname);

            // Compares Currency with HomeCurrency: EUR and EUR give true, USD and EUR give false.
            ProcessorMappingObject sameCurrency = container.CreateProcessor(typeof(EqualsProcessor));
            container.AddParameterToProcessor<OpenItem>(sameCurrency, i => i.Currency);
            container.AddParameterToProcessor<OpenItem>(sameCurrency, i => i.HomeCurrency);
            container.AddMapping<BalanceLine, ProcessorMappingObject>(l => (object)l.InHomeCurrency, sameCurrency);

            // Parameters: the source code, the Country property the mapped value is taken from,
            // and the description handed to the store for an unknown code ("Atlantis").
            ProcessorMappingObject country = container.CreateProcessor(typeof(CodeMappingProcessor));
            container.AddParameterToProcessor<OpenItem>(country, i => i.Country);
            container.AddParameterToProcessor<Country>(country, c => c.Name);
            container.AddParameterToProcessor<OpenItem>(country, i => i.CountryText);
            container.AddMapping<BalanceLine, ProcessorMappingObject>(l => l.CountryName, country);
            return container;
        }

        static BalanceLine Map(MappingContainer container, OpenItem item, ICodeMappingStore store)
        {
            var line = new BalanceLine();
            // A new BalanceLine for each call keeps one item's results out of the next. The store
            // passed last is the one the code-mapping processor consults.
            MapperHelper.ApplyMappings(ref item, ref line, container, null, null, store);
            return line;
        }

        [Fact]
        public void AContainerMapsSourceRowsToTargetObjectsThroughItsProcessors()
        {
            var container = CreateContainer();
            var store = new CountryStore();
            // Only NL is known, so the first item finds a Country, and the second item's XX goes
            // to AddMappingAndGetIfAutomapped.
            store.Known["NL"] = new Country { Name = "Netherlands" };

            var first = Map(container, new OpenItem { Code = "OI1", Name = "ann", Currency = "EUR", HomeCurrency = "EUR", Country = "NL", Debtor = new Debtor { Code = "D7" } }, store);
            var second = Map(container, new OpenItem { Code = "OI2", Name = "bob", Nickname = "Bobby", Currency = "USD", HomeCurrency = "EUR", Country = "XX", CountryText = "Atlantis" }, store);

            Assert.Equal("OI1", first.Code);
            Assert.Equal("ANN", first.Name);
            Assert.Equal("ann", first.DisplayName);
            Assert.True(first.InHomeCurrency);
            Assert.Equal("Netherlands", first.CountryName);
            Assert.Equal("D7", first.Address.City);

            Assert.Equal("BOB", second.Name);
            Assert.Equal("Bobby", second.DisplayName);
            Assert.False(second.InHomeCurrency);
            Assert.Null(second.CountryName);
            // A null value is not written, so no Address is created for it.
            Assert.Null(second.Address);
            // The unknown code is handed to the store with its description, once.
            var added = Assert.Single(store.Added);
            Assert.Equal("XX", added.Item1);
            Assert.Equal("Atlantis", added.Item2);
        }

        [Fact]
        public void OnlyTheMappingsOfTheDestinationsTypeAreApplied()
        {
            // Two relations share OpenItem as their source but have different destination types.
            var container = new MappingContainerContext().CreateMappingContainer("two", MappingContainerTypeEnum.Import);
            container.AddRelation(typeof(BalanceLine), typeof(OpenItem));
            container.AddRelation(typeof(OtherLine), typeof(OpenItem));
            container.AddMapping<OtherLine, OpenItem>(l => l.Code, i => i.Name);
            container.AddMapping<BalanceLine, OpenItem>(l => l.Code, i => i.Code);
            var item = new OpenItem { Code = "C", Name = "N" };

            var other = new OtherLine();
            // For an OtherLine only its own mapping runs (Name into Code, giving "N"), and the
            // BalanceLine mapping of Code is left out.
            MapperHelper.ApplyMappings(ref item, ref other, container, null, null, null);
            var line = Map(container, item, null);

            Assert.Equal("N", other.Code);
            Assert.Equal("C", line.Code);
            // BalanceLine comes first even though OtherLine's mapping was added first, which
            // matches the order of the AddRelation calls.
            Assert.Equal(new[] { typeof(BalanceLine), typeof(OtherLine) }, container.DestinationTypes.ConvertAll(x => x.TypeHolder));
        }

        [Fact]
        public void ASelfMappingCopiesTheSimplePropertiesOnly()
        {
            var container = new MappingContainerContext().CreateMappingContainer("self", MappingContainerTypeEnum.Value);
            // Generates a mapping for each property of BalanceLine onto the same property of
            // BalanceLine.
            container.AddRelationSelfAndGeneratePropertyMapping<BalanceLine>();
            var source = new BalanceLine { Code = "A", InHomeCurrency = true, Address = new Address { City = "X" } };
            var copy = new BalanceLine();

            MapperHelper.ApplyMappings(ref source, ref copy, container, null, null, null);

            Assert.Equal("A", copy.Code);
            Assert.True(copy.InHomeCurrency);
            // Code (string) and InHomeCurrency (bool) are copied, but the class-typed Address is
            // not, so it stays null.
            Assert.Null(copy.Address);
        }

        [Fact]
        public void TheContextKeepsOneDescriptorPerTypeSoRelationsCompareByReference()
        {
            var context = new MappingContainerContext();
            var a = context.CreateMappingContainer("a", MappingContainerTypeEnum.Import);
            var b = context.CreateMappingContainer("b", MappingContainerTypeEnum.Import);
            a.AddRelation(typeof(BalanceLine), typeof(OpenItem));
            b.AddRelation(typeof(BalanceLine), typeof(OpenItem));
            // Adding the same relation a second time to container a must still leave a single
            // entry.
            a.AddRelation(typeof(BalanceLine), typeof(OpenItem));

            Assert.Single(a.RelationShipsTypes);
            // Assert.Same checks reference identity: both containers got the same destination
            // descriptor object from the context.
            Assert.Same(a.RelationShipsTypes[0].Destination, b.RelationShipsTypes[0].Destination);
            // The first call, with CodeList, creates the descriptor. The call without a type
            // returns that same object, and it keeps CodeList as the next line checks.
            Assert.Same(context.GetTypeDescriptor(typeof(Country), ObjectTypeEnum.CodeList), context.GetTypeDescriptor(typeof(Country)));
            Assert.Equal(ObjectTypeEnum.CodeList, context.GetTypeDescriptor(typeof(Country)).ObjectType);
        }

        [Fact]
        public void TheEqualsProcessorGivesFalseForValuesOfUnrelatedTypes()
        {
            var equals = new EqualsProcessor { ParameterValues = new List<object> { 1, "1" } };

            // The int 1 and the string "1" give false even though they print alike.
            Assert.Equal(false, equals.Execute());
        }
    }
}
