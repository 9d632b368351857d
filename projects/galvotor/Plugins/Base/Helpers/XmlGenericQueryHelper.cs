/*
 * Builds a DB data query from an XML generic command. The command is serialized to text, each
 * parameter key is replaced, and the text is split at the first " WHERE ". A null command gives an
 * empty query.
 */
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.Orm.DataQuery;
using System;
using System.Collections.Generic;

namespace galvotor.Plugins.Base.Helpers
{
    public static class XmlGenericQueryHelper
    {
        public static DbDataQuery GetDbDataQueryFromXmlGenericCommand(XmlGenericCommand command, Dictionary<string, string> parameters = null)
        {
            var retValue = new DbDataQuery();
            if(command != null)
            {
                var query = XmlHelper.Serialize(command);

                if(parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        // Plain text replacement in dictionary order, e.g. "x = @Id" with {"@Id":
                        // "5"} becomes "x = 5".
                        query = query.Replace(parameter.Key, parameter.Value);
                    }
                }

                try
                {
                    // Match is case-sensitive, so " where " in lowercase leaves the whole text as
                    // the select clause.
                    int iWhere = query.IndexOf(" WHERE ");

                    // Only a " WHERE " after the start splits the query; with no match the whole
                    // query is kept as the select clause, and the from clause starts at the WHERE keyword itself.
                    if (iWhere > 0)
                    {
                        // For "SELECT a FROM t WHERE b=1", iWhere is 15. This gives select "SELECT
                        // a FROM t" and from clause " WHERE b=1".
                        retValue.SelectClause = query.Substring(0, iWhere);
                        retValue.FromClause = query.Substring(iWhere, query.Length - iWhere);
                    }
                    else
                    {
                        retValue.SelectClause = query;
                    }
                }
                catch (Exception)
                {
                    // A fresh query keeps the whole text as the select clause.
                    retValue = new DbDataQuery();
                    retValue.SelectClause = query;
                }
            }

            return retValue;
        }
    }
}
