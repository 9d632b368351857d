/*
 * Loads a contract's tabular-data queries from the contract database and links them in memory into
 * an object graph of queries, nested templates and the expressions those templates reference.
 * GetOffSiteTabularDataQueries first fetches the non-deleted queries for the current ContractId.
 * It then uses their ids to narrow both the expression load (QueryExpressions) and the template
 * load before wiring templates to queries, parent templates and expressions. The class also
 * reloads the contract's state and forwards export actions to the plugin manager.
 */
using galvotor.OffSite.Objects;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.Helpers;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using IQToolkit;
using IQToolkit.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.OffSite.ServiceLayer.Contract;

public partial class ContractService : BaseService, IContractService
{
    /// <summary>
    /// Returns the non-deleted expressions of the current ContractId, each with its Children list
    /// filled from the same loaded set.
    /// </summary>
    private List<OffSiteTabularDataExpression> QueryExpressions(List<string> ids)
    {
        var queryTableTabularDataExpressions = ContractDatabase.Session().GetTable<OffSiteTabularDataExpression>();
        var disjunction = queryTableTabularDataExpressions.Where(x => x.ContractId == ContractId && x.IsDeleted == false);
        // A null or empty ids list applies no id filter, so every non-deleted expression of the
        // contract is loaded.
        if (ids != null && ids.Count > 0)
        {
            var joinProvider = GetJoinProviderIqToolkit(ids);
            // Keeps only expressions whose TabularDataQueryId matches a JoinKey in the queryable
            // the join provider builds from ids.
            disjunction = disjunction.Where(x => joinProvider.GetQueryable().Any(y => y.JoinKey == x.TabularDataQueryId));
        }

        // The query runs here; all linking below works on this in-memory list.
        var tabularDataExpressions = disjunction.ToList();

        foreach (var expression in tabularDataExpressions)
        {
            // Children are linked only among the loaded, non-deleted expressions and are ordered
            // by OrderNumber; a child whose parent was filtered out stays unlinked.
            expression.Children = tabularDataExpressions.Where(x => x.ParentId == expression.Id).OrderBy(x => x.OrderNumber).Select(x => x).ToList();
        }

        return tabularDataExpressions;
    }

    public List<OffSiteTabularDataQuery> GetOffSiteTabularDataQueries(Expression<Func<OffSiteTabularDataQuery, bool>> filter)
    {
        List<OffSiteTabularDataQuery> tabularDataQueries = null;
        var queryTableTabularDataQueries = ContractDatabase.Session().GetTable<OffSiteTabularDataQuery>();
        var disjunction = queryTableTabularDataQueries.Where(x => x.ContractId == ContractId && x.IsDeleted == false);
        if (filter != null)
        {
            disjunction = disjunction.Where(filter);
        }

        tabularDataQueries = disjunction.ToList();

        // These query ids narrow both the expression load and the template load below.
        var ids = tabularDataQueries.Select(x => x.Id).ToList();
        var tabularDataExpressions = QueryExpressions(ids);

        var entityPolicy = new EntityPolicy();
        // Makes the template session load each template's FieldExpressions with it, limited to
        // non-deleted field expressions.
        entityPolicy.IncludeWith<OffSiteTabularDataTemplate>(x => x.FieldExpressions.Where(x => x.IsDeleted == false));
        var queryTableTabularDataTemplates = ContractDatabase.Session(null, entityPolicy).GetTable<OffSiteTabularDataTemplate>();
        var templateDisjunction = queryTableTabularDataTemplates.Where(x => x.IsDeleted == false);
        // With no ids, this filter is skipped; the templates that load then find no query to
        // attach to.
        if (ids != null && ids.Count > 0)
        {
            var joinProvider = GetJoinProviderIqToolkit(ids);
            templateDisjunction = templateDisjunction.Where(x => joinProvider.GetQueryable().Any(y => y.JoinKey == x.TabularDataQueryId));
        }

        // ToDictionary throws if two loaded templates share an Id.
        var tabularDataTemplatesDict = templateDisjunction.ToDictionary(x => x.Id);

        foreach (var template in tabularDataTemplatesDict.Values)
        {
            // Templates without a ParentTemplateId attach to their query, and the others attach to
            // their parent template. For example, T2 with ParentTemplateId equal to T1's Id goes
            // into T1.Templates with ParentTemplate set to T1, and only T1 appears in
            // query.Templates. A template whose query or parent is not loaded stays unattached but
            // still gets its expressions resolved.
            if (string.IsNullOrEmpty(template.ParentTemplateId))
            {
                var query = tabularDataQueries.Where(x => x.Id == template.TabularDataQueryId).FirstOrDefault();
                if (query != null)
                {
                    if (query.Templates == null)
                    {
                        query.Templates = new List<OffSiteTabularDataTemplate>();
                    }

                    query.Templates.Add(template);
                    template.TabularDataQuery = query;
                }
            }
            else
            {
                if (tabularDataTemplatesDict.TryGetValue(template.ParentTemplateId, out var parenTemplate))
                {
                    if (parenTemplate.Templates == null)
                    {
                        parenTemplate.Templates = new List<OffSiteTabularDataTemplate>();
                    }

                    parenTemplate.Templates.Add(template);
                    template.ParentTemplate = parenTemplate;
                }
            }

            // A predicate id with no loaded match, or a null id, leaves the property null.
            template.StartPredicateExpression = FindExpressionById(tabularDataExpressions, template.StartPredicateExpressionId);
            template.EndPredicateExpression = FindExpressionById(tabularDataExpressions, template.EndPredicateExpressionId);

            // A null FieldExpressions becomes an empty list, so callers can iterate it without a
            // null check.
            if (template.FieldExpressions == null)
            {
                template.FieldExpressions = new List<OffSiteTabularDataFieldExpression>();
            }
            else
            {
                foreach (var fieldExpression in template.FieldExpressions)
                {
                    fieldExpression.TabularDataExpression = FindExpressionById(tabularDataExpressions, fieldExpression.TabularDataExpressionId);
                }
            }
        }

        return tabularDataQueries;
    }

    /// <summary>
    /// Linear scan returning the first expression with the given id, or null when none matches.
    /// </summary>
    private static OffSiteTabularDataExpression FindExpressionById(List<OffSiteTabularDataExpression> tabularDataExpressions, string id)
    {
        return tabularDataExpressions.Where(x => x.Id == id).FirstOrDefault();
    }

    /// <summary>
    /// Clears the reflection cache, re-initializes the contract and reloads plugins, then opens a
    /// new database session only when asked.
    /// </summary>
    public void Reload(bool createNewDatabaseSession)
    {
        Library.Logging.Logger.Instance.Debug($"###starting {ContractId} Reloading");

        Library.Reflection.CachedReflectionFunctions.ClearCache();

        InitializeContract();
        LoadPlugins(null);

        if (createNewDatabaseSession)
        {
            CreateDatabaseSession();
        }


        Library.Logging.Logger.Instance.Debug($"###finished {ContractId} Reloading");

        // Subscribers are notified only after every reload step has finished; with no subscriber
        // nothing is raised.
        reloadedHandler?.Invoke(this, EventArgs.Empty);
    }

    public ActionExecutionResultWrapper ExecuteSendActions(IEnumerable<ActionExecutionCommand> actionExecutionCommands)
    {
        // Hands the commands to the plugin manager's export actions and returns its result wrapper
        // unchanged.
        return PluginManager.ExecuteExportActions(actionExecutionCommands);
    }
}
