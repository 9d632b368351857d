/*
 * Prepares the contract database. CreateContractTables builds or extends the table of each
 * persistent entity type and stamps a database that has no version row with EntitySchemaVersion.
 * The SqlN properties and the table names of SqlUpdateCommandsByFromToId all go through
 * MissingSchemaStep, which throws a NotSupportedException naming the step. Reading any of them
 * therefore ends with that exception. The row with Id "OffSite" in OffSiteDBVersion is the only
 * state the file writes. It is written once, after every table has been created.
 */
using System;
using System.Linq;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// The version a contract database has once every step of UpgradeDatabaseSchema has run
        /// (the step after case 72).
        /// </summary>
        private const int EntitySchemaVersion = 73;

        /// <summary>
        /// Creates or extends (add-only) the table of every registered entity type from its type
        /// info, and gives a database without a version row the version after the last upgrade
        /// step: its tables already have the shape of the entity classes, so no step runs on it.
        /// </summary>
        private void CreateContractTables()
        {
            // ToList takes a snapshot of the persistent type infos first, so the loop walks a
            // fixed list instead of enumerating the container while CreateTable works on the
            // database.
            foreach (OrmTypeInfo ormTypeInfo in storage.OrmTypeInfoContainer.OrmTypeInfos.Where(o => o.IsPersistent).ToList())
            {
                storage.CreateTable(ormTypeInfo, true);
            }

            // Only the row with Id "OffSite" is checked. If it exists, its stored version is kept
            // as it is, so an older database keeps its lower number and is not marked current
            // here.
            if (!storage.Session().GetTable<OffSiteDBVersion>().Where(x => x.Id == "OffSite").Any())
            {
                // This runs after every table has been created, so the version is written only for
                // a database whose tables already match the entity types. If a CreateTable call
                // throws, no row is inserted.
                storage.Session().InsertEntity(new OffSiteDBVersion() { Id = "OffSite", Version = EntitySchemaVersion });
            }
        }

        #region Upgrade scripts
        // The scripts of the numbered upgrade steps are not part of this source. A contract
        // database created here starts at EntitySchemaVersion, so none of them runs; a database
        // below that version cannot be upgraded here: the step throws and the upgrade is rolled
        // back.
        private static string Sql0 => MissingSchemaStep(0);
        private static string Sql1 => MissingSchemaStep(1);
        private static string Sql2 => MissingSchemaStep(2);
        private static string Sql3 => MissingSchemaStep(3);
        private static string Sql4 => MissingSchemaStep(4);
        private static string Sql5 => MissingSchemaStep(5);
        private static string Sql6 => MissingSchemaStep(6);
        private static string Sql7 => MissingSchemaStep(7);
        private static string Sql8 => MissingSchemaStep(8);
        private static string Sql9 => MissingSchemaStep(9);
        private static string Sql10 => MissingSchemaStep(10);
        private static string Sql11 => MissingSchemaStep(11);
        private static string Sql12 => MissingSchemaStep(12);
        private static string Sql13 => MissingSchemaStep(13);
        private static string Sql14 => MissingSchemaStep(14);
        private static string Sql15 => MissingSchemaStep(15);
        private static string Sql16 => MissingSchemaStep(16);
        private static string Sql17 => MissingSchemaStep(17);
        private static string Sql18 => MissingSchemaStep(18);
        private static string Sql19 => MissingSchemaStep(19);
        private static string Sql20 => MissingSchemaStep(20);
        private static string Sql21 => MissingSchemaStep(21);
        private static string Sql22 => MissingSchemaStep(22);
        private static string Sql23 => MissingSchemaStep(23);
        private static string Sql24 => MissingSchemaStep(24);
        private static string Sql25 => MissingSchemaStep(25);
        private static string Sql26 => MissingSchemaStep(26);
        private static string Sql27 => MissingSchemaStep(27);
        private static string Sql28 => MissingSchemaStep(28);
        private static string Sql29 => MissingSchemaStep(29);
        private static string Sql30 => MissingSchemaStep(30);
        private static string Sql31 => MissingSchemaStep(31);
        private static string Sql32 => MissingSchemaStep(32);
        private static string Sql33 => MissingSchemaStep(33);
        private static string Sql34 => MissingSchemaStep(34);
        private static string Sql35 => MissingSchemaStep(35);
        private static string Sql36 => MissingSchemaStep(36);
        private static string Sql37 => MissingSchemaStep(37);
        private static string Sql38 => MissingSchemaStep(38);
        private static string Sql39 => MissingSchemaStep(39);
        private static string Sql40 => MissingSchemaStep(40);
        private static string Sql41 => MissingSchemaStep(41);
        private static string Sql42 => MissingSchemaStep(42);
        private static string Sql43 => MissingSchemaStep(43);
        private static string Sql44 => MissingSchemaStep(44);
        private static string Sql45 => MissingSchemaStep(45);
        private static string Sql46 => MissingSchemaStep(46);
        private static string Sql47 => MissingSchemaStep(47);
        private static string Sql48 => MissingSchemaStep(48);
        private static string Sql49 => MissingSchemaStep(49);
        private static string Sql50 => MissingSchemaStep(50);
        private static string Sql51 => MissingSchemaStep(51);
        private static string Sql52 => MissingSchemaStep(52);
        private static string Sql53 => MissingSchemaStep(53);
        private static string Sql54 => MissingSchemaStep(54);
        private static string Sql55 => MissingSchemaStep(55);
        private static string Sql56 => MissingSchemaStep(56);
        private static string Sql57 => MissingSchemaStep(57);
        private static string Sql58 => MissingSchemaStep(58);
        private static string Sql59 => MissingSchemaStep(59);
        private static string Sql60 => MissingSchemaStep(60);
        private static string Sql61 => MissingSchemaStep(61);
        private static string Sql62 => MissingSchemaStep(62);
        private static string Sql63 => MissingSchemaStep(63);
        private static string Sql64 => MissingSchemaStep(64);
        private static string Sql65 => MissingSchemaStep(65);
        private static string Sql66 => MissingSchemaStep(66);
        private static string Sql67 => MissingSchemaStep(67);
        private static string Sql68 => MissingSchemaStep(68);
        private static string Sql69 => MissingSchemaStep(69);
        private static string Sql70 => MissingSchemaStep(70);

        /// <summary>
        /// Declared as returning string so that it can back the string properties, but every call
        /// throws, so no caller ever gets a value. For example, reading Sql12 throws a
        /// NotSupportedException whose message names step 12. The exception carries only the step
        /// number, not the property that was read.
        /// </summary>
        private static string MissingSchemaStep(int step)
        {
            throw new NotSupportedException(String.Format("The script of schema step {0} is not available; the contract database cannot be upgraded from this version.", step));
        }

        /// <summary>
        /// The table pairs of schema step 62; like the scripts, their names are not available.
        /// </summary>
        private sealed class SqlUpdateCommandsByFromToId
        {
            /// <summary>
            /// The two fields are separate instances with identical behaviour: reading FromTable or
            /// ToTable on either one throws with step 62 in the message.
            /// </summary>
            public static readonly SqlUpdateCommandsByFromToId CodeObjectProperty = new SqlUpdateCommandsByFromToId();
            public static readonly SqlUpdateCommandsByFromToId CodeObjectLink = new SqlUpdateCommandsByFromToId();

            /// <summary>
            /// Table returns the instance itself, so CodeObjectLink.Table.FromTable reaches the
            /// same throwing property as CodeObjectLink.FromTable.
            /// </summary>
            public SqlUpdateCommandsByFromToId Table => this;
            /// <summary>
            /// Both table names throw with step 62 and never produce a name. Any code that builds a
            /// statement from them stops before the statement exists.
            /// </summary>
            public string FromTable => MissingSchemaStep(62);
            public string ToTable => MissingSchemaStep(62);
        }
        #endregion
    }
}
