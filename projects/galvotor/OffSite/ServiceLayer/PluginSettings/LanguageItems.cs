/*
 * Holds caption and label strings for the plugin settings pages, each as a plain string property
 * whose LanguageItem attribute carries its text. Callers such as the copy button pick an entry
 * through a LocalizedString<LanguageItems> selector lambda, so a property rename is caught at
 * compile time in every selector that names it.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
	public class LanguageItems : LanguageItemsBase
	{
		public LanguageItems()
        {
        }

		#region Configitems stuff
		[LanguageItem("Copy current element")]
		public string AddConfigItemContainerButtonCaption { get => addConfigItemContainerButtonCaption;
		                                                    set => addConfigItemContainerButtonCaption = value;
		}
		private string addConfigItemContainerButtonCaption;
		#endregion Configitems stuff
		

		#region CompanyProfile
		[LanguageItem("Profiles")]
		public string ProfileConfigItemDisplayName { get => profileConfigItemDisplayName;
		                                             set => profileConfigItemDisplayName = value;
		}
		private string profileConfigItemDisplayName;
		/// <summary>
		/// The three profile entries carry identical attribute text, so only the property, not the
		/// text, tells them apart.
		/// </summary>
		[LanguageItem("Profiles")]
		public string ProfileGroupName { get => profileGroupName;
		                                 set => profileGroupName = value;
		}
		private string profileGroupName;
		[LanguageItem("Profiles")]
		public string ProfileSectionName { get => profileSectionName;
		                                   set => profileSectionName = value;
		}
		private string profileSectionName;
		#endregion CompanyProfile

		[LanguageItem("Remove current element")]
		public string RemoveConfigItemContainerButtonCaption { get => removeConfigItemContainerButtonCaption;
		                                                       set => removeConfigItemContainerButtonCaption = value;
		}
		private string removeConfigItemContainerButtonCaption;
	}
}
