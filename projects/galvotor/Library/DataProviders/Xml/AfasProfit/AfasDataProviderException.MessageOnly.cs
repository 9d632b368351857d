/*
 * Exception carrying only a message, thrown by the reader for unqueryable tables or unknown
 * columns.
 */
using System;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
	class AfasDataProviderException : Exception
	{
		public AfasDataProviderException(string message) : base(message)
		{
		}
	}
}
