/*
 * Decides whether a plugin or action object may be shown under the contract's licensing.
 * EvaluateVisibility looks up the object's type among the contract database's product items,
 * plugins by BuildPluginConfigItemKey and actions by TypeName. A disabled match hides the object,
 * and with no match a DataTopicAttribute on the type hides it. Actions also require every action
 * they depend on, taken from the mapping registration service, to be visible.
 * EvaluateHierarchyVisibility applies the same test to a container and each of its ancestors. A
 * settings flag turns all checks off, so everything is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.IoC;
using galvotor.Library;
using galvotor.Library.Attributes.DataAttributes;
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.LicenseManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.ServiceLayer.LicenseManager
	{
	/// <summary>
	/// Implementation of class <see cref="ILicenseService"/>
	/// </summary>
	public class LicenseService : BaseService, ILicenseService, IIoC
		{
		#region Fields
		/// <summary>
		/// The reference to the <see cref="IContractService"/> via constructor injection.
		/// </summary>
		private IContractService contractService;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of class <see cref="LicenseService"/>
		/// </summary>
		/// <param name="contractService">The contract Service through dependency injection.</param>
		public LicenseService(IContractService contractService)
			{
			this.contractService = contractService;
			}
		#endregion

		#region Interface members type LicenseService
		/// <summary>
		/// Attributes are matched by exact type with ==, so a subclass of DataTopicAttribute does
		/// not hide a type.
		/// </summary>
		private static Type dataTopicAttributeType = typeof(DataTopicAttribute);

		/// <see cref="ILicenseService.EvaluateVisibility"/>
		public bool EvaluateVisibility(object objectToTest)
			{
			// Never set to false; a hidden result returns early, so reaching the end means
			// visible.
			bool toReturn = true;
			if (!Library.OffSiteEnvironment.GalvotorSettings.DisableLicencingCheck)
				{
				// A null argument throws here whenever the licensing check is enabled.
				Type type = objectToTest.GetType();
				if (typeof(IPlugin).IsAssignableFrom(type))
					{
					var query =
						from licensedItem
							in this.contractService.ContractDatabase.Session().GetTable<OffSiteContractProductItem>()
						where licensedItem.BuildPluginConfigItemKey == type.FullName
						select licensedItem;
					// Duplicate licence rows for one type are treated as a data error and thrown
					// rather than resolved.
					if (query.Count() > 1)
						{
						throw new Exception("Bug! More than one license found for: " + type.FullName);
						}
					OffSiteContractProductItem licensedProduct = query.FirstOrDefault();
					// A found and enabled item makes the type visible regardless of its
					// attributes.
					if (licensedProduct != null)
						{
						if (!licensedProduct.IsEnabled)
							{
							return false;
							}
						}
					else
						{
						// If nothing found for class, check in BuildPlugin Attributes
						var attributeIsDataTopic =
							from attr
								in Attribute.GetCustomAttributes(type)
							where attr.GetType() == LicenseService.dataTopicAttributeType
							select attr;
						// Unlicensed types marked with DataTopicAttribute are hidden, while
						// unlicensed types without it stay visible.
						if (attributeIsDataTopic.Any())
							{
							return false;
							}
						}
					}

				// Not an else branch, so a type that is both a plugin and an action must pass both
				// checks.
				if (typeof(IBaseAction).IsAssignableFrom(type))
					{
					// Licensing matches on the type's full name, but dependencies are found by
					// this instance Id, so two actions of one type share a licence row yet may
					// depend on different actions.
					string actionid = ((IBaseAction)objectToTest).Id;
					var query =
						from licensedItem
							in this.contractService.ContractDatabase.Session().GetTable<OffSiteContractProductItem>()
						where licensedItem.TypeName == type.FullName
						select licensedItem;
					if (query.Count() > 1)
						{
						throw new Exception("Bug! More than one license found for: " + type.FullName);
						}
					OffSiteContractProductItem licensedProduct = query.FirstOrDefault();
					if (licensedProduct != null)
						{
						if (!licensedProduct.IsEnabled)
							{
							return false;
							}
						}
					else
						{
						// If nothing found for class, check in BuildPlugin Attributes
						var attributeIsDataTopic =
							from attr
								in Attribute.GetCustomAttributes(type)
							where attr.GetType() == LicenseService.dataTopicAttributeType
							select attr;
						if (attributeIsDataTopic.Any())
							{
							return false;
							}
						}
					// Next check Dependencies
					IEnumerable<string> dependents =
						from depi
							in this.contractService.MappingRegistrationService.ActionDependencies
						where depi.ConfigItemContainerId == actionid
						select depi.DependsOnConfigItemContainerId;
					// Every action this action depends on must itself be visible, checked
					// recursively; a cycle of dependencies would recurse without end.
					foreach (string dependent in dependents)
						{
						IPluginConfigItemContainer[] configItemContainers =
							(from configItemContainerHolder
								in this.contractService.MappingRegistrationService.ConfigItemContainerHolders
							select configItemContainerHolder.ConfigItemContainer)
							.OfType<IPluginConfigItemContainer>()
							.Where(i => i.Id == dependent)
							.ToArray();
						// Single throws when the dependency's id matches no registered action
						// container, or more than one.
						IBaseAction dependentAction =
							configItemContainers.OfType<IBaseAction>().Single();
						// If A depends on B, and B depends on C, which is disabled, then C returns
						// false, so B and then A return false.
						if (!this.EvaluateVisibility(dependentAction))
							{
							return false;
							}
						}
					}
				}
			return toReturn;
			}

		/// <see cref="ILicenseService.EvaluateHierarchyVisibility"/>
		public bool EvaluateHierarchyVisibility(IConfigItemContainer configItemContainer)
			{
			IConfigItemContainer evaluated = configItemContainer;
			if (evaluated == null)
				{
				return false;
				}
			// Only objects implementing IPlugin or IBaseAction are actually tested, and any other
			// container counts as visible.
			bool toReturn = this.EvaluateVisibility(evaluated);
			// If the container has parent P and grandparent G, the container, P and G are checked
			// in that order, stopping at the first that is hidden.
			while (toReturn && evaluated.Parent != null)
				{
				evaluated = evaluated.Parent;
				toReturn = toReturn && this.EvaluateVisibility(evaluated);
				}
			return toReturn;
			}
		#endregion
		}
	}
