/*
 * Exercises the plugin mappers against a freshly opened contract. An export mapping container is
 * registered with a relation and property mappings from a source type to a target type, and
 * BaseMapper turns source records into target records through it. The second test uses the session
 * action of a saved workflow to store a row through DbDataImportMapper. It then checks that a save
 * whose source throws partway leaves no extra rows, and that additional filters narrow the rows
 * read back without touching the caller's filter list. Each test opens and disposes its own
 * contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Mapping;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Plugins.Base.ConfigItemContainer;
using galvotor.Plugins.Base.DataProviders;
using galvotor.Plugins.Base.Enums;
using galvotor.Plugins.Base.Mappers;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// The plugins' mapper (BaseMapper) over the opened contract's mapping context.
    /// </summary>
    [Collection("Portal")]
    public class PluginsMapperTests
    {
        readonly PortalFixture portal;

        /// <summary>
        /// xUnit creates the fixture once for the Portal collection and hands the same instance to
        /// every test class in it.
        /// </summary>
        public PluginsMapperTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Record the export mapping reads from; Code and Amount are mapped onto Target.Number and
        /// Target.Total.
        /// </summary>
        public class Source
        {
            public string Code { get; set; }

            public decimal Amount { get; set; }
        }

        /// <summary>
        /// Record the mapper builds; the first test fills both properties, the second maps only
        /// Number.
        /// </summary>
        public class Target
        {
            public string Number { get; set; }

            public decimal Total { get; set; }
        }

        [Fact]
        public void TheMapperMapsEachRecordOfAnEnumerable()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                MappingContainer container = contract.ContractService.MappingRegistrationService.MappingContainerContext.CreateMappingContainer("records", MappingContainerTypeEnum.Export);
                // The relation pairs Target with Source; the two AddMapping calls then link each
                // target property to a source property through expression selectors.
                container.AddRelation(typeof(Target), typeof(Source));
                container.AddMapping<Target, Source>(t => t.Number, s => s.Code);
                container.AddMapping<Target, Source>(t => t.Total, s => s.Amount);
                // BaseMapper takes source first and target second, while AddRelation and
                // AddMapping above name Target first.
                var mapper = new BaseMapper<Source, Target>(new BasePluginConfigItemContainer(), contract.ContractService);

                // ToList forces the lazy result so it can be compared in order: {A1, 10} becomes
                // {Number A1, Total 10} and {B2, -2.5} becomes {B2, -2.5}, so negative decimals
                // pass through unchanged.
                var targets = mapper.GetData(new[] { new Source { Code = "A1", Amount = 10m }, new Source { Code = "B2", Amount = -2.5m } }, container).ToList();

                Assert.Equal(new[] { "A1", "B2" }, targets.Select(t => t.Number));
                Assert.Equal(new[] { 10m, -2.5m }, targets.Select(t => t.Total));
            }
        }

        [Fact]
        public void TheImportMapperStoresATempTableRowThatCarriesAnAmount()
        {
            using (OpenedContract contract = OpenedContract.Open())
            {
                ISessionAction sessionAction;
                // The workflow only supplies a session action for the import mapper; its "select
                // 1" query is never executed in this test.
                PostImportActionTests.QueryActionOfWorkflow(contract, "select 1", out sessionAction);
                var storage = contract.ContractService.ContractDatabase;
                // Creates the DebtorOpenItem table from its registered ORM type; the Single
                // assertion below needs exactly the one row inserted next.
                storage.CreateTable(contract.ContractService.OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(DebtorOpenItem)), true);
                var mapper = new DbDataImportMapper<DebtorOpenItem>(new BasePluginConfigItemContainer(), contract.ContractService, sessionAction);

                mapper.Insert(new DebtorOpenItem { Code = "I-1", OpenAmountFC = 5m }, true, InsertMethodEnum.Insert);

                Assert.Equal(5m, storage.Session().GetEntities<DebtorOpenItem>().Single().OpenAmountFC);

                // A save that fails partway keeps none of its rows.
                Assert.Throws<InvalidOperationException>(() => mapper.Save(ItemsThenFailure, true, InsertMethodEnum.Insert));
                // Still one row: I-2, yielded before the source threw, was not kept, only I-1 from
                // the earlier Insert.
                Assert.Single(storage.Session().GetEntities<DebtorOpenItem>());

                // The additional filters filter the rows too, and leave the caller's list as it was.
                MappingContainer container = contract.ContractService.MappingRegistrationService.MappingContainerContext.CreateMappingContainer("items", MappingContainerTypeEnum.Export);
                container.AddRelation(typeof(Target), typeof(DebtorOpenItem));
                container.AddMapping<Target, DebtorOpenItem>(t => t.Number, s => s.Code);
                // The caller's filter list starts empty and is checked afterwards, showing GetData
                // does not add the additional filters to it.
                var filters = new List<FilterConfigItem>();
                // Dynamic LINQ condition that excludes I-1, the only stored row, so the read must
                // return nothing.
                var other = new FilterConfigItem { Value = { DynamicLinqFormat = "Code != \"I-1\"" } };
                var rows = new BaseMapper<DebtorOpenItem, Target>(new BasePluginConfigItemContainer(), contract.ContractService).GetData(storage, filters, container, additionalFilters: new List<FilterConfigItem> { other });
                // Empty because the one stored row fails Code != "I-1".
                Assert.Empty(rows.ToList());
                Assert.Empty(filters);
            }
        }

        /// <summary>
        /// Source for Save that yields one item and then throws on the next MoveNext, so the
        /// failure comes after the mapper has already taken a row.
        /// </summary>
        static IEnumerable<DebtorOpenItem> ItemsThenFailure()
        {
            yield return new DebtorOpenItem { Code = "I-2", OpenAmountFC = 1m };
            throw new InvalidOperationException("The source failed.");
        }
    }
}
