using galvotor.Common.UI.Config.Editor;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.Helper;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ButtonBase = galvotor.Library.ConfigItems.Config.ConfigItems.ButtonBase;
using LanguageItems = galvotor.Common.UI.Config.Editor.LanguageItems;

internal static class ConfigEditorHost
{
	#region fields

	/// <summary>
	/// Set by the last FilePathConfigItem whose Type is String; IncrementButtons created later
	/// write their result text into it. It stays null until such an item exists.
	/// </summary>
	private static IConfigItem<string> _testAndStandAloneConfig;

	/// <summary>
	/// Running count of created items, shared across all groups; it drives the button/file-path
	/// choice, permissions, sort order and type of each item.
	/// </summary>
	private static Int32 _cnt;
	#endregion

    #region Main
    /// <summary>
    /// Defines the entry point of the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new ConfigForm(GetConfiguration(), new OrmTypeInfoContainer()));
	}
    #endregion

    #region private methods
    /// <summary>Gets the configuration.</summary>
    /// <returns>IGenericConfiguration.</returns>
    private static Configuration GetConfiguration()
	{
		Configuration configuration = new Configuration
		{
			PermissionLevel = PermissionEnum.Manage
		};
		// Builds 4 sections of 3 groups with 5 items each, so 60 items in total.
		for (Int32 i = 0; i < 4; i++)
		{
            ISection section = new Section(LocalizedString.Format(new LocalizedString("Secti_on {0}"), i + 1), (i + 1).ToString(), i);

			//For testing purposes:
			ISection parentSection = null;
			
			if (i == 2)
			{
				// Section index 2 gets a parent section, and its three groups each land in their
				// own sub-section below it.
				parentSection = new Section(LocalizedString.Format(new LocalizedString("Sect_ion {0} Is Used To Testcvclsosiddslsikopkf Certain Items. cvclsosiddslsikopkf His Sectionogically Located cvclsosiddslsikopkf Ticked {0}"), 1), section, "1", 0);
			}


			for (Int32 j = 0; j < 3; j++)
			{

				if (i == 2)
				{
					// Replaces the section for each group, so for i == 2 every group sits under a
					// different sub-section.
					section = new Section(LocalizedString.Format(new LocalizedString("Sub-_Section {0}"), j + 1), parentSection, (j + 1).ToString(), 0);
				}

				Group group = new Group(section, LocalizedString.Format(new LocalizedString("Group {0}"), j + 1), j);
				for (Int32 k = 0; k < 5; k++)
				{
					IConfigItem item = GetConfigItem(group);
					configuration.Add(item);
				}
			}
		}
		return configuration;
	}

	/// <summary>Creates a configuration item for the given group.</summary>
	/// <param name="group">The group.</param>
	/// <returns>The configuration item.</returns>
    private static IConfigItem GetConfigItem(Group group)
	{
		// Incremented before use, so the first item sees 1 and no item ever sees 0.
		_cnt++;
	
		// Every sixth item is a button item, so with 60 items the counts 6, 12, ..., 60 give 10
		// button items and 50 file-path items.
		if (_cnt % 6 == 0)
		{	
		   var displayname = LocalizedString.Format(new LocalizedString < LanguageItems > (x => x.TestAndStandAloneGetConfigItemDisplayName), _cnt);

			var buttonInput2 = new ButtonConfigItem<int>(group, new LocalizedString(GetLanguage()), _cnt)
			{
				DisplayName = displayname,
				HelpText = LocalizedString.Format(new LocalizedString<LanguageItems>(x => x.TestAndStandAloneGetConfigItemHelpText), displayname),
			};

			buttonInput2.Value = 0;

			

			// Both buttons act on the same item; from 0, clicking +5 twice and then -13 once
			// leaves -3.
			buttonInput2.Add(new IncrementButton(_testAndStandAloneConfig, 5, buttonInput2));
			buttonInput2.Add(new IncrementButton(_testAndStandAloneConfig, -13, buttonInput2));
			
			return buttonInput2;
		}
		return new FilePathConfigItem(group);

	}

	#endregion

    /// <summary>
    /// Add a language to your configform
    /// </summary>
    private static String _language;

    private static String GetLanguage()
    {
        // Read from LanguageSetter only while unset or empty; after that the cached value is kept
        // until SetLanguage changes it.
        if (string.IsNullOrEmpty(_language))
        {
            _language = LanguageSetter.GlobalLanguageCode;
        }

        return _language;
    }

    private static void SetLanguage(String language)
    {
        _language = language;
    }

    /// <summary>The start value of every test item; it names no file, so File items start invalid.</summary>
    private static String TestPassword()
    {
        return "TestPassword";
    }

    /// <summary>The choices of the test items; the first one is the start value.</summary>
    private static IList<ILocalizedListItem> GetListItems()
    {
        return new List<ILocalizedListItem>
        {
            new LocalizedListItem(TestPassword(), TestPassword()),
            new LocalizedListItem("Option 2", "Option 2"),
            new LocalizedListItem("Option 3", "Option 3")
        };
    }

    /// <summary>Creates a localized string for the given text.</summary>
    /// <param name="text">The text.</param>
    /// <returns>The localized string.</returns>
    private static ILocalizedString ToLocalizedString(String text)
    {
        return new LocalizedString(text);
    }

    private sealed class FilePathConfigItem : ConfigItemBase<String>
	{
		#region constructors

		/// <summary>Initializes a new instance of the <see cref="FilePathConfigItem"/> class.</summary>
		/// <param name="group">The group.</param>
		internal FilePathConfigItem(IGroup group)
		{

			DisplayName = LocalizedString.Format(new LocalizedString("GetConfigItem{0}"), _cnt);
			Group = group;
			HelpText = LocalizedString.Format(new LocalizedString<LanguageItems>(x => x.TestAndStandAloneGetConfigItemHelpText), DisplayName);
			/*alternates */
			Permission = _cnt % 3 > 0 ? PermissionEnum.Manage : PermissionEnum.Invariant;
			SortOrder = _cnt;
			// Cycles through the first four enum values in turn, for example count 5 gives value
			// 1.
			Type = (ConfigItemTypeEnum)(_cnt % 4);
			Value = TestPassword();
			ListItems = GetListItems();

			// Must run after Type is set; every later String-typed item replaces the earlier one
			// as the button target.
			if (Type == ConfigItemTypeEnum.String)
				_testAndStandAloneConfig = this;

		}

		/// <summary>Determines whether this instance is valid.</summary>
		/// <param name="localizedString">The validation message, or <c>null</c> if the value is valid.</param>
		/// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
        public override Boolean IsValid( out ILocalizedString localizedString)
		{

			// Only File-typed items check the disk; an empty path counts as valid, and every other
			// type falls back to the base rule.
			if (Type == ConfigItemTypeEnum.File)
			{
				String value = Value;
				if (String.IsNullOrEmpty(value) || System.IO.File.Exists(value))
				{					
					localizedString = null;
				}
				else
				{
					localizedString = new LocalizedString("No valid file");
				}
				return localizedString == null;
			}
			return base.IsValid(out localizedString);
		}

		#endregion
	}
	

	#region Nested type: IncrementButton

	/// <summary>Button that changes the value of its item by a fixed step.</summary>
	public sealed class IncrementButton : ButtonBase
	{
		private readonly Int32 _change;
		private readonly IConfigItem<string> _config;
		private readonly IConfigItem<Int32> _currentValue;
		private ILocalizedString _caption;

		#region constructors

		/// <summary>Initializes a new instance of the <see cref="IncrementButton"/> class.</summary>
		/// <param name="config">The configuration.</param>
		/// <param name="change">The change.</param>
		/// <param name="currentValue">The current value.</param>
		public IncrementButton(IConfigItem<string> config, Int32 change, IConfigItem<Int32> currentValue)
		{
			this._config = config;
			this._change = change;
			this._currentValue = currentValue;
			// Resets the shared item on each construction, so adding a second button sets the
			// value back to 0.
			this._currentValue.Value = 0;

			Caption = new LocalizedString("LeftRightButton");
			Enabled = true;
			Visible = true;
		}

		#endregion

		#region properties

		/// <summary>Gets or sets the caption.</summary>
		/// <value>The caption.</value>
		public override ILocalizedString Caption
		{
			get => _caption;
			set => _caption = value;
		}

		#endregion

		#region public methods

		/// <summary>Adds the change to the current value and shows the result.</summary>
		public override void Click()
		{
			Int32 current = _currentValue.Value;
			current += _change;
			_currentValue.Value = current;
			// When _config is still null at click time, this line throws after the counter has
			// already been updated.
			this._config.Value = String.Format("Groovix {0} Loog", current);
		}
		#endregion
	}
	#endregion
}
