/*
 * Wraps a COM gateway object that is created at runtime from its registered ProgID, and calls its
 * members through late binding instead of a compile-time reference. The constructor creates the
 * instance and keeps its Type. Methods then call into the instance either by reflection through
 * that Type or by dynamic member access. Settings objects returned by the gateway are copied field
 * by field into a GWayLoginSettingsWrapper by Map, which both the settings lookup and SelectAdmin
 * use.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;

namespace galvotor.Library.DataProviders.SnelStart.Objects
{
	public class SnelstartGatewayLateBoundWrapper
	{
		/// <summary>
		/// Declared dynamic so that property reads on the COM object are bound at runtime; a
		/// missing member throws RuntimeBinderException only when it is accessed.
		/// </summary>
		private dynamic _gateway;
		private Type _gwType;

		public SnelstartGatewayLateBoundWrapper()
		{
			// Passing true makes this throw if the ProgID is not registered, so a missing gateway
			// fails at construction rather than on first use.
			_gwType = Type.GetTypeFromProgID("SnelStartGateWay.clsGWaySnelStart", true);
			_gateway = Activator.CreateInstance(_gwType);
		}
		
		/// <summary>
		/// Invokes the gateway method by name with the admin id as its only argument, then copies
		/// the returned settings into a new wrapper.
		/// </summary>
		public GWayLoginSettingsWrapper GetSettingsForOnlineAdministrationLong(int snelStartAdminId)
		{
			var settings = _gwType.InvokeMember(
				"GetSettingsForOnlineAdministrationLong",
				System.Reflection.BindingFlags.InvokeMethod,
				null,
				_gateway,
				new object[] { snelStartAdminId }
				);
			var loginSettings = new GWayLoginSettingsWrapper();
			Map(loginSettings, settings);
			return loginSettings;
		}

		public bool Login(string username, string password, bool logOtherDevicesOut)
		{
			var gWayResult = _gwType.InvokeMember(
				"Login",
				System.Reflection.BindingFlags.InvokeMethod,
				null,
				_gateway,
				new object[] { username, password, logOtherDevicesOut }
				);
			return gWayResult.Succeeded;
		}

		/// <summary>
		/// Reads the gateway's current login settings property, maps it, and returns only the long
		/// online administration id.
		/// </summary>
		public int SelectAdmin()
		{
			try
			{
				galvotor.Library.Logging.Logger.Instance.Debug("  SelectAdmin");
				var settings = _gateway.prpGWayLoginSettingsGet;
				galvotor.Library.Logging.Logger.Instance.Debug("  new GWayLoginSettingsTyped()");

				var _loginSettings = new GWayLoginSettingsWrapper();
				galvotor.Library.Logging.Logger.Instance.Debug("  Map(_settings, _loginSettings)");
				Map(_loginSettings, settings);
				galvotor.Library.Logging.Logger.Instance.Debug("  return OnlineAdministrationIdLongGet");
				return _loginSettings.OnlineAdministrationIdLongGet;
			}
			catch(Exception ex)
			{
				galvotor.Library.Logging.Logger.Instance.Debug("  Failed SelectAdmin: " + ex.ToString());
				// The bare throw rethrows the original exception with its stack trace after the
				// full exception text is logged.
				throw;
			}
		}


		/// <summary>
		/// Each property is logged before it is read, so the last log line names the read that
		/// failed. Apart from OnlineAdministrationIdGet, any failed read escapes and leaves target
		/// partly filled.
		/// </summary>
		public void Map(GWayLoginSettingsWrapper target, dynamic source)
		{
			
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbAdministratieNaamGet");
			target.prpGWayDbAdministratieNaamGet = source.prpGWayDbAdministratieNaamGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbTypeJetGet");
			target.prpGWayDbTypeJetGet = source.prpGWayDbTypeJetGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbTypeOmschrijvingGet");
			target.prpGWayDbTypeOmschrijvingGet = source.prpGWayDbTypeOmschrijvingGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbJetFolderGet");
			target.prpGWayDbJetFolderGet= source.prpGWayDbJetFolderGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbSqlServerNameGet");
			target.prpGWayDbSqlServerNameGet= source.prpGWayDbSqlServerNameGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbSqlConnectTypeWindowsGet");
			target.prpGWayDbSqlConnectTypeWindowsGet= source.prpGWayDbSqlConnectTypeWindowsGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbSqlUserNameGet");
			target.prpGWayDbSqlUserNameGet= source.prpGWayDbSqlUserNameGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayDbSqlPasswordGet");
			target.prpGWayDbSqlPasswordGet= source.prpGWayDbSqlPasswordGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayAdmiUserNameGet");
			target.prpGWayAdmiUserNameGet= source.prpGWayAdmiUserNameGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:prpGWayAdmiUserPasswordGet");
			target.prpGWayAdmiUserPasswordGet = source.prpGWayAdmiUserPasswordGet;

			try
			{
				galvotor.Library.Logging.Logger.Instance.Debug("  Map:OnlineAdministrationIdGet");
				// A failure reading this one property is swallowed: target keeps its previous
				// value and mapping continues.
				target.OnlineAdministrationIdGet = source.OnlineAdministrationIdGet;
			}
			catch{ }

			galvotor.Library.Logging.Logger.Instance.Debug("  Map:OnlineAdministrationNameGet");
			target.OnlineAdministrationNameGet= source.OnlineAdministrationNameGet;
			galvotor.Library.Logging.Logger.Instance.Debug("  Map:OnlineAdministrationIdLongGet");
			target.OnlineAdministrationIdLongGet= source.OnlineAdministrationIdLongGet;
		}



	}
}
