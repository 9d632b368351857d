/*
 * Exercises the OLE DB classes of the fendevio library as the Interbase data provider uses them,
 * with no provider class registered. The tests cover connection string parsing and typed
 * conversion, how a test connection fails, and how parameters infer their type and map DbType.
 * They also cover parameter collection ownership, name lookup and enumeration, and the checks a
 * command makes before it runs. One helper uses reflection to reach the library's internal input
 * bind services and runs one on a small unmanaged buffer to read the status it writes for null
 * values. No test opens a working connection.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.InteropServices;
using fendevio.data.oledb;
using fendevio.lib.com;
using fendevio.lib.oledb;
using galvotor.Library.DataProviders.Interbase;
using Xunit;

namespace galvotor.Tests.OleDb
{
    // The OLE DB provider of fendevio.dll as the Interbase data provider uses it. There is no
    // COM here: the native stand-in (stubs/native/fendevio_os.c) knows no class.
    public class OleDbProviderTests
    {
        /// <summary>
        /// Shared by the round-trip test, the test-connection test and the command test; besides
        /// provider, source and credentials it carries two provider-specific keys that the builder
        /// must keep as plain entries.
        /// </summary>
        const string InterbaseConnectionString =
            "Provider=LCPI.IBProvider.5;Data Source=localhost:/data/contract.fdb;User ID=SYSDBA;Password=masterkey;ctype=win1251;auto_commit=true";

        [Fact]
        public void ConnectionStringBuilderRoundTripsAnInterbaseConnectionString()
        {
            // Building a second builder from the first one's output shows that the text the
            // builder writes parses back to the same values.
            var builder = new OleDbConnectionStringBuilder { ConnectionString = InterbaseConnectionString };
            var copy = new OleDbConnectionStringBuilder(builder.ConnectionString);

            Assert.Equal("LCPI.IBProvider.5", copy.Provider);
            Assert.Equal("localhost:/data/contract.fdb", copy.DataSource);
            Assert.Equal("SYSDBA", copy["User ID"]);
            // Lower-case "password" finds the "Password" key, so key lookup ignores case.
            Assert.Equal("masterkey", copy["password"]);
            Assert.Equal("win1251", copy["ctype"]);
            Assert.Equal("true", copy["auto_commit"]);
            // A second pass writes the identical string, so the round trip is stable.
            Assert.Equal(builder.ConnectionString, copy.ConnectionString);
        }

        [Fact]
        public void ConnectionStringBuilderConvertsTypedPropertyValues()
        {
            var builder = new OleDbConnectionStringBuilder();

            // Values go in as strings and known keys are converted to their types: "-4" becomes
            // int -4 for OleDbServices, "true" becomes bool true.
            builder["OLE DB Services"] = "-4";
            builder["Persist Security Info"] = "true";

            Assert.Equal(-4, builder.OleDbServices);
            Assert.Equal(true, builder["Persist Security Info"]);
            // Text that does not parse as a number for an int-typed key is rejected with
            // ArgumentException or a subclass.
            Assert.ThrowsAny<ArgumentException>(() => builder["OLE DB Services"] = "all");
        }

        [Fact]
        public void TheInterbaseProvidersTestConnectionEndsInOleDbExceptionForTheUnregisteredProvider()
        {
            var provider = new InterbaseDataProvider { ConnectionString = InterbaseConnectionString };

            // No class is registered for the provider, so TestConnection reports the failure in
            // the response instead of throwing.
            var response = provider.TestConnection();

            Assert.False(response.Success);
            var e = Assert.IsType<OleDbException>(response.Exception);
            // The error code is the COM class-not-registered result, and the message names the
            // provider so the missing one can be identified.
            Assert.Equal(HResultCode.REGDB_E_CLASSNOTREG, e.ErrorCode);
            Assert.Contains("LCPI.IBProvider.5", e.Message);
        }

        [Fact]
        public void OpeningAConnectionWithoutProviderIsRejected()
        {
            // Without a Provider key the connection cannot pick a provider, so Open is rejected
            // with InvalidOperationException.
            var cn = new OleDbConnection("Data Source=localhost:/data/contract.fdb");

            Assert.ThrowsAny<InvalidOperationException>(() => cn.Open());
        }

        [Fact]
        public void ParameterTakesItsTypeFromItsValue()
        {
            var integer = new OleDbParameter("i", 42);
            var money = new OleDbParameter("m", -12.345m);
            var text = new OleDbParameter("t", "hello");
            var stamp = new OleDbParameter("d", new DateTime(2020, 1, 2));
            var blob = new OleDbParameter("b", new byte[] { 1, 2, 3 });

            Assert.Equal(OleDbType.Integer, integer.OleDbType);
            Assert.Equal(DbType.Int32, integer.DbType);
            Assert.Equal(OleDbType.Decimal, money.OleDbType);
            // Precision and scale come from the value itself: -12.345 has five digits, three of
            // them after the point.
            Assert.Equal(5, money.Precision);
            Assert.Equal(3, money.Scale);
            Assert.Equal(OleDbType.VarWChar, text.OleDbType);
            // A string's size is its length in characters ("hello" is 5); the byte array below
            // gets its length, 3.
            Assert.Equal(5, text.Size);
            Assert.Equal(OleDbType.DBTimeStamp, stamp.OleDbType);
            Assert.Equal(OleDbType.VarBinary, blob.OleDbType);
            Assert.Equal(3, blob.Size);
        }

        [Fact]
        public void ParameterValueDBNullIsBoundAsNullAndANullReferenceAsDefault()
        {
            // Each name is the suffix of one bind service type, one per value type the provider
            // binds as input.
            foreach (string service in new[] { "Object", "SByte", "Boolean", "Byte", "Char", "DateTime", "DateTimeOffset", "Decimal", "Double", "Guid", "Int16", "Int32", "Int64", "Single", "UInt32", "String" })
            {
                // For every service, DBNull.Value must bind as S_ISNULL and a null reference as
                // S_DEFAULT; the message names the service and the status it actually got.
                Assert.True(DBSTATUS.S_ISNULL == BoundInputStatus(service, DBNull.Value), service + " binds DBNull as " + BoundInputStatus(service, DBNull.Value));
                Assert.True(DBSTATUS.S_DEFAULT == BoundInputStatus(service, null), service + " binds null as " + BoundInputStatus(service, null));
            }
        }

        // The status that the provider's input bind service of the given name writes for a
        // parameter value, with status, length and value at the offsets of a row buffer header.
        static DBSTATUS BoundInputStatus(string service, object value)
        {
            Assembly fendevio = typeof(OleDbParameter).Assembly;
            // Each bind service is reached through its static Instance field, resolved by type
            // name from the assembly that holds OleDbParameter.
            object instance = fendevio.GetType("fendevio.data.oledb.core.bind_services.BindService_ParamIn__" + service).GetField("Instance").GetValue(null);
            Type dataType = fendevio.GetType("fendevio.data.oledb.core.Core_ParameterData");
            object data = Activator.CreateInstance(dataType);
            // The value is put straight into the parameter data's field, so no OleDbParameter
            // conversion runs before the bind service sees it.
            dataType.GetField("m_Value").SetValue(data, value);
            // CreateBinding gives the binding the service would use for this data; its buffer
            // offsets are then overwritten with a fixed layout.
            var binding = (TDBBinding)instance.GetType().GetMethod("CreateBinding").Invoke(instance, new[] { data });
            // Layout in the 64-byte buffer: status at offset 0, length at 8, value at 16.
            binding.obStatus = UIntPtr.Zero;
            binding.obLength = new UIntPtr(8);
            binding.obValue = new UIntPtr(16);
            IntPtr buffer = Marshal.AllocHGlobal(64);
            try
            {
                // The status slot is pre-filled with -1, so a status GetData never writes reads
                // back as -1 and not as whatever the fresh allocation held.
                Marshal.WriteInt32(buffer, -1);
                instance.GetType().GetMethod("GetData").Invoke(instance, new object[] { null, data, binding, buffer, IntPtr.Zero });
                // Reads the 32-bit status GetData wrote at offset 0.
                return (DBSTATUS)Marshal.ReadInt32(buffer);
            }
            finally
            {
                // Frees the unmanaged buffer even when the reflected GetData call throws.
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void ParameterMapsDbTypeToOleDbType()
        {
            var p = new OleDbParameter();

            // AnsiString maps to VarChar, StringFixedLength to WChar and Date to DBDate.
            p.DbType = DbType.AnsiString;
            Assert.Equal(OleDbType.VarChar, p.OleDbType);
            p.DbType = DbType.StringFixedLength;
            Assert.Equal(OleDbType.WChar, p.OleDbType);
            p.DbType = DbType.Date;
            Assert.Equal(OleDbType.DBDate, p.OleDbType);

            // A number with no OleDbType member behind it is rejected.
            Assert.ThrowsAny<ArgumentException>(() => p.OleDbType = (OleDbType)9999);
        }

        [Fact]
        public void ParameterBelongsToOneCollectionAtATime()
        {
            var first = new OleDbCommand();
            var second = new OleDbCommand();
            // Add with a name and type creates the parameter and makes the first collection its
            // owner.
            var p = first.Parameters.Add("a", OleDbType.Integer);

            // While owned, the parameter can join neither another collection nor its own
            // collection a second time.
            Assert.ThrowsAny<ArgumentException>(() => second.Parameters.Add(p));
            Assert.ThrowsAny<ArgumentException>(() => first.Parameters.Add(p));

            first.Parameters.Remove(p);
            // After Remove it is free again, and lookup by name in the new collection returns the
            // same object.
            second.Parameters.Add(p);
            Assert.Empty(first.Parameters);
            Assert.Same(p, second.Parameters["a"]);
        }

        [Fact]
        public void ParameterNamesAreFoundWithoutCaseButNotAmbiguously()
        {
            var cmd = new OleDbCommand();
            cmd.Parameters.AddWithValue("first", 1);
            cmd.Parameters.AddWithValue("Second", 2);
            cmd.Parameters.AddWithValue("SECOND", 3);

            // Lookup ignores case when only one name matches: "FIRST" finds "first" at 0, and
            // "SECOND" matches exactly at 2.
            Assert.Equal(0, cmd.Parameters.IndexOf("FIRST"));
            Assert.Equal(2, cmd.Parameters.IndexOf("SECOND"));
            Assert.Equal(-1, cmd.Parameters.IndexOf("third"));
            // "second" has no exact match but matches both index 1 and 2 when case is ignored, so
            // the lookup is ambiguous and throws.
            Assert.ThrowsAny<ArgumentException>(() => cmd.Parameters.IndexOf("second"));
            // Three parameters occupy indexes 0 to 2, so 3 is out of range.
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => cmd.Parameters.RemoveAt(3));
        }

        [Fact]
        public void ParameterEnumeratorStopsWhenTheCollectionChanges()
        {
            var cmd = new OleDbCommand();
            cmd.Parameters.AddWithValue("a", 1);
            IEnumerator items = cmd.Parameters.GetEnumerator();
            Assert.True(items.MoveNext());

            cmd.Parameters.AddWithValue("b", 2);

            // Adding a parameter after enumeration began invalidates the enumerator, so the next
            // MoveNext throws.
            Assert.ThrowsAny<InvalidOperationException>(() => items.MoveNext());
        }

        [Fact]
        public void CommandRunsOnlyOnAnOpenConnection()
        {
            var cmd = new OleDbCommand("SELECT 1 FROM RDB$DATABASE");

            // With no connection at all the command refuses to execute.
            Assert.ThrowsAny<InvalidOperationException>(() => cmd.ExecuteNonQuery());

            cmd.Connection = new OleDbConnection(InterbaseConnectionString);
            // A connection that was assigned but never opened is rejected too.
            Assert.ThrowsAny<InvalidOperationException>(() => cmd.ExecuteReader());
            // A negative timeout is rejected when set; zero is not tested here.
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => cmd.CommandTimeout = -1);
        }
    }
}
