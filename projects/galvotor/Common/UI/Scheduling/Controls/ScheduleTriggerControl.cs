/*
 * Provides a WinForms user control for editing one schedule trigger: a Daily, Weekly or Monthly
 * recurrence, a start date and time, an optional expiry and an enabled flag.
 * ShowOfflineScheduleTrigger fills the controls from the OfflineScheduleTrigger property. It picks
 * the JSON definition class by the stored type name, or sets defaults when no definition type is
 * present. On OK, ScheduleConfigParseOk builds a cron statement for the recorded panel and, if
 * that works, writes a matching JSON definition plus start, enabled and expiry values back into
 * the same trigger object. Only a successful build raises ConfigurationChanged and then
 * ConfigurationReady with Ok, while Cancel raises ConfigurationReady with Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.SchedulerParamTypes;
using galvotor.Common.Scheduling.Cron;
using CronFunctions = galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls.Enum;

namespace galvotor.Common.UI.Scheduling.Controls
{
  /// <summary>
  /// The control edits the OfflineScheduleTrigger object held in its property in place rather than
  /// handing back a new one. A caller sets that property, calls ShowOfflineScheduleTrigger, and can
  /// read the same object again once ConfigurationChanged has been raised.
  /// </summary>
  public class ScheduleTriggerControl : Library.UI.Style.ThemeableControls.ThemeableUserControlBase
  {
    #region Member Variables

    /// <summary>
    /// Backing delegate for ConfigurationChanged, combined and removed through the explicit add and
    /// remove accessors and invoked only by OnConfigurationChanged.
    /// </summary>
    private EventHandler _configurationChanged;

    /// <summary>
    /// Backing delegate for ConfigurationReady, invoked only by OnConfigurationReady, which both
    /// the OK and the Cancel handlers call.
    /// </summary>
    private EventHandler<ConfigurationReadyEventArgs> _configurationReady;

    // OfflineScheduleId is needed to handle edit mode
    private string _offlineScheduleId = null;

    // OfflineScheduleStartDateTime is needed to update Trigger view and define Trigger definition
    private DateTimeOffset _offlineScheduleStartDateTime = new DateTimeOffset();

    /// <summary>
    /// Backing field of OfflineScheduleTrigger. ShowOfflineScheduleTrigger reads it, while
    /// ScheduleConfigParseOk and the Def methods write cron text, definition, boundaries and flags
    /// into it.
    /// </summary>
    private OfflineScheduleTrigger _offlineScheduleTrigger;

    /// <summary>
    /// Supplies the item lists for the two Nth weekday combo boxes. Its SelectedLanguage is copied
    /// in at the end of UpdateLanguage, after MonthlyTripleComboBoxInit has already fetched the
    /// lists.
    /// </summary>
    private SchedulerTools _schedulerTools = new SchedulerTools();

    /// <summary>
    /// Language texts fetched in UpdateLanguage; the field stays null until that method first runs.
    /// </summary>
    private LanguageItems trans;

    // Needed in order to track of SelectedPanelEnum.
    private SelectedPanelEnum eSelectedPanel = SelectedPanelEnum.Daily;

    // Set by ScheduleConfigParseOk when a schedule could be built from the input.
    private bool _configurationParsed = false;

    #endregion

    #region Controls

    private IContainer components = null;
    private Panel ContentPanel;
    private Panel MainPanel;
    private Panel RecurrencePatternPanel;
    private ThemeableRadioButton MonthlyRadioButton;
    private ThemeableRadioButton WeeklyRadioButton;
    private ThemeableRadioButton DailyRadioButton;
    /// <summary>
    /// Contains the three option panels docked to fill the same area: OptionsParamsPanel1 for
    /// Weekly, OptionsParamsPanel2 for Daily and ScheduleExpireParamsPanel4 for Monthly, so only
    /// their order decides which one is seen.
    /// </summary>
    private Panel OptionsParamsPanel;
    private Panel OptionsParamsPanel2;
    /// <summary>
    /// DailyEveryWorkingdayTextbox, DailyEveryNDaysTextbox1 and 3 and the Monthly TextBox1 to 3
    /// fields are read-only boxes used as captions, and their text comes from UpdateLanguage.
    /// </summary>
    private ThemeableTextBox DailyEveryWorkingdayTextbox;
    /// <summary>
    /// Every Param textbox is a ThemeableNumericTextBox with InputType Integer; the pattern
    /// builders still run TryParse on their Text before use.
    /// </summary>
    private ThemeableNumericTextBox DailyEveryNDaysParam2Textbox;
    /// <summary>
    /// These two radio buttons share OptionsParamsPanel2, so checking one clears the other. The
    /// N-day button picks the every N days branch, and the other button picks every working day.
    /// </summary>
    private ThemeableRadioButton EveryRepetitionFrequencyNDayRadioButton;
    private ThemeableRadioButton EveryRepetitionFrequencyDayRadioButton;
    private ThemeableTextBox DailyEveryNDaysTextbox3;
    private ThemeableNumericTextBox DailyEveryNDaysParam1Textbox;
    private ThemeableTextBox DailyEveryNDaysTextbox1;
    /// <summary>
    /// Holds the Monthly options, and PanelVisibleChange keeps it in front when Monthly is chosen.
    /// </summary>
    private Panel ScheduleExpireParamsPanel4;
    private ThemeableComboBox MonthlyTheNthXOfEveryNMonthsDayComboBox;
    private ThemeableTextBox MonthlyEveryNthDayOfEveryNthMonthTextBox3;
    private ThemeableTextBox MonthlyTheNthXOfEveryNMonthsTextBox3;
    private ThemeableComboBox MonthlyTheNthXOfEveryNMonthsComboBox;
    /// <summary>
    /// This radio button and MonthlyTheNthXOfEveryNMonthsRadioButton share
    /// ScheduleExpireParamsPanel4. The checked one decides both the MonthlyRecurrencePattern branch
    /// and the definition type that MonthlyRecurrencePatternDef writes.
    /// </summary>
    private ThemeableRadioButton MonthlyEveryNDayOfEveryNMonthRadioButton;
    private ThemeableTextBox MonthlyTheNthXOfEveryNMonthsTextBox1;
    private ThemeableNumericTextBox MonthlyEveryNthDayOfEveryNthMonthParam2Textbox;
    private ThemeableRadioButton MonthlyTheNthXOfEveryNMonthsRadioButton;
    private ThemeableTextBox MonthlyEveryNthDayOfEveryNthMonthTextBox2;
    private ThemeableNumericTextBox MonthlyTheNthXOfEveryNMonthsParam3Textbox;
    private ThemeableTextBox MonthlyEveryNthDayOfEveryNthMonthTextBox1;
    private ThemeableTextBox MonthlyTheNthXOfEveryNMonthsTextBox2;
    private ThemeableNumericTextBox MonthlyEveryNthDayOfEveryNthMonthParam1Textbox;
    /// <summary>
    /// Holds the seven Weekly day check boxes with their labels and the hidden every-N-weeks
    /// controls.
    /// </summary>
    private Panel OptionsParamsPanel1;
    private ThemeableCheckBox WeeklyThursdayCheckBox;
    private ThemeableCheckBox WeeklyMondayCheckBox;
    private ThemeableCheckBox WeeklyFridayCheckBox;
    private ThemeableLabel WeeklyMondayLabel;
    private ThemeableCheckBox WeeklySaturdayCheckBox;
    private ThemeableCheckBox WeeklyTuesdayCheckBox;
    private ThemeableCheckBox WeeklySundayCheckBox;
    private ThemeableLabel WeeklyWednesdayLabel;
    private ThemeableLabel WeeklyThursdayLabel;
    private ThemeableLabel WeeklyFridayLabel;
    private ThemeableCheckBox WeeklyWednesdayCheckBox;
    private ThemeableLabel WeeklySaturdayLabel;
    private ThemeableLabel WeeklyTuesdayLabel;
    private ThemeableLabel WeeklySundayLabel;
    private Panel ScheduleBoundryStartPanel;
    /// <summary>
    /// Start date and start time are separate pickers. The trigger start takes the date parts of
    /// ScheduleStartDateTextBox and only the hour and minute of this picker.
    /// </summary>
    private ThemeableDateTime ScheduleStartTimeTextBox;
    private ThemeableTextBox ScheduleStartLabelTextBox;
    private ThemeableDateTime ScheduleStartDateTextBox;
    private ThemeableButton CancelButton;
    private ThemeableButton OkButton;
    private Panel ScheduleBoundryEndPanel;
    private ThemeableLabel WeeklyEveryNWeeksLabel2;
    private ThemeableNumericTextBox WeeklyEveryNWeeksParam1Textbox;
    private ThemeableLabel WeeklyEveryNWeeksLabel1;
    /// <summary>
    /// Its CheckedChanged enables or disables the two expiry pickers, and its state becomes
    /// ExpireEnable 1 or 0 on OK.
    /// </summary>
    private ThemeableCheckBox ExpireCheckBox;
    private ThemeableDateTime ScheduleExpireTimeTextBox;
    private ThemeableDateTime ScheduleExpireDatesTextBox;
    /// <summary>
    /// The only public control field; its Checked state becomes the trigger's Enabled value, 1 or
    /// 0, on OK.
    /// </summary>
    public ThemeableCheckBox EnableScheduleCheckBox;
    /// <summary>
    /// The repetition frequency controls and their check box are hidden in InitializeComponent.
    /// Their state is only enabled or disabled, and RepeatTaskEnable is always written as 0 on OK.
    /// </summary>
    private ThemeableTextBox RepetitionFrequencyDurationTextBox;
    private ThemeableComboBox RepetitionFrequencyDurationComboBox;
    private ThemeableComboBox RepetitionFrequencyComboBox;
    private ThemeableCheckBox ScheduleExpireRepetitionFrequencyDurationCheckBox;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public ScheduleTriggerControl()
    {
      // Initialize UI Components
      InitializeComponent();

      // Set BoundryStart default value and CustomFormat strings for DateTime Controls
      ScheduleStartDateTextBox.Value = DateTime.UtcNow;
      // Format must be Custom for CustomFormat to take effect; the date picker then shows day,
      // month and four-digit year separated by dashes.
      ScheduleStartDateTextBox.Format = DateTimePickerFormat.Custom;
      ScheduleStartDateTextBox.CustomFormat = "dd-MM-yyyy";
      ScheduleStartTimeTextBox.Value = DateTime.UtcNow;
      ScheduleStartTimeTextBox.Format = DateTimePickerFormat.Custom;
      ScheduleStartTimeTextBox.CustomFormat = "HH:mm";
      // The time picker shows hours and minutes with up-down arrows instead of a calendar
      // drop-down; seconds are dropped again when the trigger is built.
      ScheduleStartTimeTextBox.ShowUpDown = true;

      // Set EndStop default value and CustomFormat strings for DateTime Controls
      ExpireCheckBox.Checked = false;
      // Called directly because setting Checked to its current value false raises no
      // CheckedChanged, so the expiry pickers would otherwise stay enabled.
      ScheduleExpireDatescheckBox_CheckChanged(false);
      // The expiry pickers get the same formats as the start pickers, so both boundaries are
      // entered the same way.
      ScheduleExpireDatesTextBox.Value = DateTime.UtcNow;
      ScheduleExpireDatesTextBox.Format = DateTimePickerFormat.Custom;
      ScheduleExpireDatesTextBox.CustomFormat = "dd-MM-yyyy";
      ScheduleExpireTimeTextBox.Value = DateTime.UtcNow;
      ScheduleExpireTimeTextBox.Format = DateTimePickerFormat.Custom;
      ScheduleExpireTimeTextBox.CustomFormat = "HH:mm";
      ScheduleExpireTimeTextBox.ShowUpDown = true;

      // Set default checkbox values
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Checked = false;
      // Same reason: disables the repetition duration controls at start, as the unchanged Checked
      // value raises no event.
      ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged(false);

      // TextBox Background Color as workaround for .Net Bug.
      DailyEveryNDaysTextbox1.BackColor = Color.White;
      // Limits the day interval to two digits, which fits the 1 to 31 range checked when building
      // the cron text.
      DailyEveryNDaysParam1Textbox.MaxLength = 2;
      DailyEveryNDaysTextbox3.BackColor = Color.White;
      DailyEveryWorkingdayTextbox.BackColor = Color.White;
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.BackColor = Color.White;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.BackColor = Color.White;
      MonthlyTheNthXOfEveryNMonthsComboBox.BackColor = Color.White;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.BackColor = Color.White;
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.BackColor = Color.White;

      // Ensures a trigger exists from the start, so the Def methods fill it instead of creating
      // one.
      OfflineScheduleTrigger = new OfflineScheduleTrigger();
    }

    #endregion

    #region EventHandling

    /// <summary>
    /// Occurs when ConfigurationChanged
    /// </summary>
    public event EventHandler ConfigurationChanged
    {
      // The accessors only add or remove subscribers on _configurationChanged;
      // OnConfigurationChanged copies that field before invoking it.
      add
      {
        _configurationChanged += value;
      }
      remove
      {
        _configurationChanged -= value;
      }
    }

    /// <summary>
    /// Occurs when ConfigurationReady
    /// </summary>
    public event EventHandler<ConfigurationReadyEventArgs> ConfigurationReady
    {
      // Subscribers stored here receive both the Ok and the Close notifications, so handlers must
      // check ScheduleTriggerControlReadyState.
      add
      {
        _configurationReady += value;
      }
      remove
      {
        _configurationReady -= value;
      }
    }

    /// <summary>
    /// ConfigurationReadyEventArgs
    /// </summary>
    public class ConfigurationReadyEventArgs : EventArgs
    {
      /// <summary>
      /// Defaults to Close, the enum value 0, when the object initializer does not set
      /// ScheduleTriggerControlReadyState.
      /// </summary>
      private ConfigurationReadyState _selectedState;

      /// <summary>
      /// ConfigurationReadyState
      /// </summary>
      public enum ConfigurationReadyState
      {
        /// <summary>
        /// Close is sent by the Cancel button, Ok only by an OK press whose input produced a
        /// schedule.
        /// </summary>
        Close = 0,
        Ok    = 1
      }

      /// <summary>
      /// ConfigurationReadyEventArgs
      /// </summary>
      public ConfigurationReadyEventArgs()
      {
      }

      /// <summary>
      /// ScheduleTriggerControlReadyState
      /// </summary>
      public ConfigurationReadyState ScheduleTriggerControlReadyState
      {
        get { return _selectedState; }
        set { _selectedState = value; }
      }
    }

    /// <summary>
    /// SelectedPanelEnum
    /// </summary>
    private enum SelectedPanelEnum
    {
      /// <summary>
      /// The numbers 0 to 2 double as the tab indexes parsed in ConfigurationPanelChanged, so they
      /// must not be renumbered.
      /// </summary>
      Daily   = 0,
      Weekly  = 1,
      Monthly = 2
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the OfflineScheduleId
    /// </summary>
    public string OfflineScheduleId
    {
      get { return _offlineScheduleId; }
      set { _offlineScheduleId = value; }
    }

    /// <summary>
    /// Gets or sets the OfflineScheduleStartDateTime
    /// </summary>
    public DateTimeOffset OfflineScheduleStartDateTime
    {
      // Only the new-schedule branch of ShowOfflineScheduleTrigger reads this. Callers set it
      // before that call when the trigger has no definition type.
      get { return _offlineScheduleStartDateTime; }
      set { _offlineScheduleStartDateTime = value; }
    }

    /// <summary>
    /// Gets or sets the OfflineScheduleTrigger
    /// </summary>
    public OfflineScheduleTrigger OfflineScheduleTrigger
    {
      // Assigning a new object changes what the control edits; ShowOfflineScheduleTrigger must run
      // afterwards for the controls to show it.
      get { return _offlineScheduleTrigger; }
      set { _offlineScheduleTrigger = value; }
    }

    #endregion

    #region Control Procedures

    /// <summary>
    /// Processes Language Translation
    /// </summary>
    protected override void UpdateLanguage()
    {
      // Fetches the texts for the selected language; the combo boxes are rebound below, so their
      // selection resets on every language change.
      trans = Library.Language.LanguageManager.Language<LanguageItems>(base.SelectedLanguage);

      // RecurrencePattern
      DailyRadioButton.Text = trans.ScheduleTriggerControlDailyBtn;
      WeeklyRadioButton.Text = trans.ScheduleTriggerControlWeeklyBtn;
      MonthlyRadioButton.Text = trans.ScheduleTriggerControlMonthlyBtn;

      // Buttons
      OkButton.Text = trans.ScheduleTriggerControlOKBtn;
      CancelButton.Text = trans.ScheduleTriggerControlCancelBtn;

      // Boundry Start
      ScheduleStartLabelTextBox.Text = trans.ScheduleTriggerControlStartTimeTextBox;

      // Daily Recurrence Pattern
      DailyEveryNDaysTextbox1.Text = trans.ScheduleTriggerControlDailyEveryNDaysTextbox1;
      DailyEveryNDaysTextbox3.Text = trans.ScheduleTriggerControlDailyEveryNDaysTextbox3;
      DailyEveryWorkingdayTextbox.Text = trans.ScheduleTriggerControDailyEveryWorkingdayTextbox;

      // Weekly Recurrence Pattern
      WeeklyMondayLabel.Text = trans.ScheduleTriggerControlWeeklyMondayLabel;
      // Only the labels are translated, as the day check boxes carry no text of their own.
      WeeklyTuesdayLabel.Text = trans.ScheduleTriggerControlWeeklyTuesdayLabel;
      WeeklyWednesdayLabel.Text = trans.ScheduleTriggerControlWeeklyWednesdayLabel;
      WeeklyThursdayLabel.Text = trans.ScheduleTriggerControlWeeklyThursdayLabel;
      WeeklyFridayLabel.Text = trans.ScheduleTriggerControlWeeklyFridayLabel;
      WeeklySaturdayLabel.Text = trans.ScheduleTriggerControlWeeklySaturdayLabel;
      WeeklySundayLabel.Text = trans.ScheduleTriggerControlWeeklySundayLabel;

      // Monthly Recurrence Pattern
      MonthlyTripleComboBoxInit();

      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Text = trans.ScheduleTriggerControlMonthlyEveryNthDayOfEveryNthMonthTextbox1;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Text = trans.ScheduleTriggerControlMonthlyEveryNthDayOfEveryNthMonthTextbox2;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Text = trans.ScheduleTriggerControlMonthlyEveryNthDayOfEveryNthMonthTextbox3;
      MonthlyTheNthXOfEveryNMonthsTextBox1.Text = trans.ScheduleTriggerControlMonthlyTheNthXOfEveryNMonthsTextBox1;
      MonthlyTheNthXOfEveryNMonthsTextBox2.Text = trans.ScheduleTriggerControlMonthlyTheNthXOfEveryNMonthsTextBox2;
      MonthlyTheNthXOfEveryNMonthsTextBox3.Text = trans.ScheduleTriggerControlMonthlyTheNthXOfEveryNMonthsTextBox3;

      // Expire Date
      ExpireCheckBox.Text = trans.ScheduleTriggerControlExpireCheckBox;

      // Enable Schedule
      EnableScheduleCheckBox.Text = trans.ScheduleTriggerControlEnableScheduleCheckBox;

      // Propagate to Properties not synced with Translation System
      _schedulerTools.SelectedLanguage = base.SelectedLanguage;
    }

    /// <summary>
    /// Process Selected
    /// </summary>
    private SelectedPanelEnum SelectedPanel()
    {
      // Returns the panel last recorded by PanelVisibleChange or ConfigurationPanelChanged;
      // ScheduleConfigParseOk switches on this value.
      return eSelectedPanel;
    }

    /// <summary>
    /// Process Selected
    /// </summary>
    private void SelectedPanel(SelectedPanelEnum e)
    {
      // Sole writer of eSelectedPanel; it changes no visibility, which is why PanelVisibleChange
      // calls it after reordering the panels.
      eSelectedPanel = e;
    }

    /// <summary>
    /// ShowOfflineScheduleTrigger
    /// </summary>
    public void ShowOfflineScheduleTrigger()
    {
      // Process only if OfflineScheduleTdefinition is NOT EMPTY (when EDIT MODE)
      if ( ( OfflineScheduleTrigger != null ) && ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType != null ) )
      {
        // Process specific method according to type
        if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType != null )
        {
          #region Daily Every N Days

          // Definitions are told apart by the full type name stored in the trigger. The blocks are
          // separate ifs, but each compares against a different name, so at most one matches.
          if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType == typeof(ScheduleRecurrenceDailyEveryNDays).FullName )
          {
            // Activate and show
            DailyRadioButton.Checked = true;
            // Activate Panel 1 to set Visible on TRUE
            PanelVisibleChange( SelectedPanelEnum.Daily );

            // Initialize eRepetitionFrequency RadioButton = DayChildRadioButton;
            EveryRepetitionFrequencyNDayRadioButton.Checked = true;

            // Handle Definition
            ScheduleRecurrenceDailyEveryNDays definitionDailyNdays = new ScheduleRecurrenceDailyEveryNDays();

            // A missing serialized definition leaves a freshly created definition, so the fields
            // show its default values.
            if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized != null )
            {
              // JsonConverter turns the stored text back into the definition. Its Param values are
              // strings put straight into the text boxes, and the range checks run only when OK
              // builds the cron text.
              definitionDailyNdays =
                Library.Converters.JsonConverter.DeserializeObject<ScheduleRecurrenceDailyEveryNDays>(
                  OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized );
            }

            // Show
            DailyEveryNDaysParam1Textbox.Text = definitionDailyNdays.DailyEveryNDaysNumericParam1;
            DailyEveryNDaysParam2Textbox.Text = definitionDailyNdays.DailyEveryNDaysNumericParam2;
          }

          #endregion

          #region Daily Every Working Day

          // Same radio and panel steps as above. Setting Checked raises CheckedChanged only when
          // the value changes, which is why PanelVisibleChange is also called directly.
          if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType == typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName )
          {
            // Activate and show
            DailyRadioButton.Checked = true;
            // Activate Panel 1 to set Visible on TRUE
            PanelVisibleChange( SelectedPanelEnum.Daily );

            // Initialize eRepetitionFrequency RadioButton = DayChild2RadioButton;
            EveryRepetitionFrequencyDayRadioButton.Checked = true;

            // Handle Definition
            ScheduleRecurrenceDailyEveryWorkingDay definitionDailyWorkingDay = new ScheduleRecurrenceDailyEveryWorkingDay();

            // Handle Definition
            if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized != null )
            {
              definitionDailyWorkingDay =
                Library.Converters.JsonConverter.DeserializeObject<ScheduleRecurrenceDailyEveryWorkingDay>(
                  OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized );
            }
          }

          #endregion

          #region Weekly Every Monday Tuesday Wednesday Thursday Friday Saturday Sunday

          // Weekly restores the seven check boxes from the definition's day flags.
          if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType == typeof(ScheduleRecurrenceWeekly).FullName )
          {
            // Activate and show
            WeeklyRadioButton.Checked = true;
            // Activate Panel 2 to set Visible on TRUE
            PanelVisibleChange( SelectedPanelEnum.Weekly );

            // Handle Definition
            ScheduleRecurrenceWeekly definitionWeekly = new ScheduleRecurrenceWeekly();

            // Handle Definition
            if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized != null )
            {
              definitionWeekly =
                Library.Converters.JsonConverter.DeserializeObject<ScheduleRecurrenceWeekly>(
                  OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized );
            }

            // Show
            WeeklyMondayCheckBox.Checked = definitionWeekly.MondaySelected;
            WeeklyTuesdayCheckBox.Checked = definitionWeekly.TuesdaySelected;
            WeeklyWednesdayCheckBox.Checked = definitionWeekly.WednesdaySelected;
            WeeklyThursdayCheckBox.Checked = definitionWeekly.ThursdaySelected;
            WeeklyFridayCheckBox.Checked = definitionWeekly.FridaySelected;
            WeeklySaturdayCheckBox.Checked = definitionWeekly.SaturdaySelected;
            WeeklySundayCheckBox.Checked = definitionWeekly.SundaySelected;
            // The every-N-weeks box is hidden in InitializeComponent, yet it still receives the
            // stored value; WeeklyRecurrencePatternDef always writes "1" here.
            WeeklyEveryNWeeksParam1Textbox.Text = definitionWeekly.WeeklyEveryNWeeksNumericParam1;
          }

          #endregion

          #region Monthly Every N Days of N Months

          // Monthly by day number: Param1 is the day of month and Param2 the month interval, the
          // same roles they have in MonthlyRecurrencePattern.
          if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType == typeof(ScheduleRecurrenceMonthlyEveryNDays).FullName )
          {
            // Activate and show
            MonthlyRadioButton.Checked = true;
            // Activate Panel 3 to set Visible on TRUE
            PanelVisibleChange( SelectedPanelEnum.Monthly );

            // Initialize MonthlyRepetitionTypes RadioButton = MonthlyRadioButton;
            MonthlyEveryNDayOfEveryNMonthRadioButton.Checked = true;

            // Handle Definition
            ScheduleRecurrenceMonthlyEveryNDays definitionEveryNDaysOfNMonths = new ScheduleRecurrenceMonthlyEveryNDays();

            // Handle Definition
            if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized != null )
            {
              definitionEveryNDaysOfNMonths =
                Library.Converters.JsonConverter.DeserializeObject<ScheduleRecurrenceMonthlyEveryNDays>(
                  OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized );
            }

            // Show
            MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Text = definitionEveryNDaysOfNMonths.MonthlyEveryNDaysNumericParam1;
            MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Text = definitionEveryNDaysOfNMonths.MonthlyEveryNDaysNumericParam2;
          }

          #endregion

          #region Monthly The Nth X of Every N Months

          // Monthly Nth weekday: Param1 and Param2 are combo box Keys and Param3 the month
          // interval text.
          if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType == typeof(ScheduleRecurrenceMonthlyNthWeekday).FullName )
          {
            // Activate and show
            MonthlyRadioButton.Checked = true;
            // Activate Panel 3 to set Visible on TRUE
            PanelVisibleChange( SelectedPanelEnum.Monthly );

            // Initialize MonthlyRepetitionTypes RadioButton = MonthlyRadioButton;
            MonthlyTheNthXOfEveryNMonthsRadioButton.Checked = true;

            // Handle Definition
            ScheduleRecurrenceMonthlyNthWeekday definitionNthWeekdayOfEveryNMonths = new ScheduleRecurrenceMonthlyNthWeekday();

            // Handle Definition
            if ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized != null )
            {
              definitionNthWeekdayOfEveryNMonths =
                Library.Converters.JsonConverter.DeserializeObject<ScheduleRecurrenceMonthlyNthWeekday>(
                  OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized );
            }

            // Show
            MonthlyTheNthXOfEveryNMonthsComboBox.SelectedItem =
              MonthlyTheNthXOfEveryNMonthsComboBox.Items.Cast<KeyValuePair<Int32, String>>().Where(
                x => x.Key == definitionNthWeekdayOfEveryNMonths.MonthlyNthWeekDayOfEveryNMonthsParam1 ).FirstOrDefault();

            // Each combo box is set by matching the stored Key among its items, which Cast
            // requires to be KeyValuePair<Int32, String>. When nothing matches, FirstOrDefault
            // gives a default pair with Key 0 and a null value.
            MonthlyTheNthXOfEveryNMonthsDayComboBox.SelectedItem =
              MonthlyTheNthXOfEveryNMonthsDayComboBox.Items.Cast<KeyValuePair<Int32, String>>().Where(
                x => x.Key == definitionNthWeekdayOfEveryNMonths.MonthlyNthWeekDayOfEveryNMonthsParam2 ).FirstOrDefault();
            // The interval goes back as stored text, so "3" reappears as "3".
            MonthlyTheNthXOfEveryNMonthsParam3Textbox.Text = definitionNthWeekdayOfEveryNMonths.MonthlyNthWeekDayOfEveryNMonthsParam3;
          }
          #endregion
        }

        // Boundry Start Date
        ScheduleStartDateTextBox.Value = OfflineScheduleTrigger.StartBoundryDateTime.ToLocalTime().Date;

        // The start time is rebuilt in local time with seconds set to zero; e.g. a stored 15:41:37
        // shows as 15:41.
        ScheduleStartTimeTextBox.Value = new DateTime( OfflineScheduleTrigger.StartBoundryDateTime.ToLocalTime().Year,
                                                       OfflineScheduleTrigger.StartBoundryDateTime.ToLocalTime().Month,
                                                       OfflineScheduleTrigger.StartBoundryDateTime.ToLocalTime().Day,
                                                       OfflineScheduleTrigger.StartBoundryDateTime.ToLocalTime().Hour,
                                                       OfflineScheduleTrigger.StartBoundryDateTime.ToLocalTime().Minute,
                                                       0 );

        // End Boundry Date
        ExpireCheckBox.Checked = OfflineScheduleTrigger.ExpireEnable == 1;

        // The expiry pickers are filled only while expiry is on, so with expiry off they keep
        // their earlier values.
        if ( OfflineScheduleTrigger.ExpireEnable == 1 )
        {
          // Unlike the start boundary, the end boundary is shown as stored, without ToLocalTime.
          ScheduleExpireDatesTextBox.Value = OfflineScheduleTrigger.EndBoundryDateTime.Date;

          ScheduleExpireTimeTextBox.Value = new DateTime( OfflineScheduleTrigger.EndBoundryDateTime.Year,
                                                          OfflineScheduleTrigger.EndBoundryDateTime.Month,
                                                          OfflineScheduleTrigger.EndBoundryDateTime.Day,
                                                          OfflineScheduleTrigger.EndBoundryDateTime.Hour,
                                                          OfflineScheduleTrigger.EndBoundryDateTime.Minute,
                                                          0 );
        }
        // Enable Schedule (Last, for EDIT MODE)
        EnableScheduleCheckBox.Checked = OfflineScheduleTrigger.Enabled == 1;
      }
      else
      {
        // New schedule: start is taken from OfflineScheduleStartDateTime shown in local time,
        // seconds dropped.
        ScheduleStartDateTextBox.Value = OfflineScheduleStartDateTime.ToLocalTime().Date;
        ScheduleStartTimeTextBox.Value = new DateTime( OfflineScheduleStartDateTime.ToLocalTime().Year,
                                                       OfflineScheduleStartDateTime.ToLocalTime().Month,
                                                       OfflineScheduleStartDateTime.ToLocalTime().Day,
                                                       OfflineScheduleStartDateTime.ToLocalTime().Hour,
                                                       OfflineScheduleStartDateTime.ToLocalTime().Minute,
                                                       0 );
        // Setting Checked false raises the expiry and duration handlers only when those boxes were
        // checked; after the constructor they are already unchecked and disabled.
        ExpireCheckBox.Checked = false;
        ScheduleExpireRepetitionFrequencyDurationCheckBox.Checked = false;

        // New schedules start enabled, on the Daily panel with the every-working-day option.
        EnableScheduleCheckBox.Checked = true;
        DailyRadioButton.Checked = true;
        // Activate Panel 1 to set Visible on TRUE
        PanelVisibleChange( SelectedPanelEnum.Daily );
        EveryRepetitionFrequencyDayRadioButton.Checked = true;
      }
    }

    /// <summary>
    /// Computs Repetition Pattern with Parsed Parameters
    /// </summary>
    private void ScheduleConfigParseOk()
    {
      CronFunctions.CronSchedule cronSchedule = null;

      // The cron text and the saved definition are built from the same panel so that the cron
      // statement and its editable definition stay in step; an unhandled panel value leaves
      // cronSchedule null.
      switch ( SelectedPanel() )
      {
        case SelectedPanelEnum.Daily:
          cronSchedule = DailyRecurrencePattern();
          if ( cronSchedule != null )
          {
            DailyRecurrencePatternDef();
          }
          break;

        case SelectedPanelEnum.Weekly:
          cronSchedule = WeeklyRecurrencePattern();
          if ( cronSchedule != null )
          {
            WeeklyRecurrencePatternDef();
          }
          break;

        case SelectedPanelEnum.Monthly:
          cronSchedule = MonthlyRecurrencePattern();
          if ( cronSchedule != null )
          {
            MonthlyRecurrencePatternDef();
          }
          break;
      }

      // ScheduleConfigOkButton_Click reads this flag right after this method returns. It reflects
      // only the latest OK press.
      _configurationParsed = cronSchedule != null;

      // When the pattern builder returns null, for example on an out of range day count, the cron
      // statement, start, enabled and expiry values are left as they were, and so is the
      // definition, as the Def method above is skipped.
      if ( ( OfflineScheduleTrigger != null ) && ( cronSchedule != null ) )
      {
        // Stamped in UTC on every successful build, next to the new cron statement.
        OfflineScheduleTrigger.LocalTimeStamp = DateTime.UtcNow;
        // Stored as the ToString text of the parsed schedule, so the trigger holds whatever the
        // parser renders for the formatted fields.
        OfflineScheduleTrigger.CronStatement = cronSchedule.ToString();
        // The start is put together from the date of one picker and the hour and minute of the
        // other, with seconds forced to zero; e.g. date 30-05 plus time 15:41 gives 30-05
        // 15:41:00.
        OfflineScheduleTrigger.StartBoundryDateTime = new DateTime( ScheduleStartDateTextBox.Value.Year,
                                                                    ScheduleStartDateTextBox.Value.Month,
                                                                    ScheduleStartDateTextBox.Value.Day,
                                                                    ScheduleStartTimeTextBox.Value.Hour,
                                                                    ScheduleStartTimeTextBox.Value.Minute,
                                                                    0 );
        // Uses 1 for checked and 0 otherwise, the same convention as ExpireEnable and
        // RepeatTaskEnable.
        OfflineScheduleTrigger.Enabled = EnableScheduleCheckBox.Checked ? 1 : 0;

        // RepetitionFrequency
        OfflineScheduleTrigger.RepeatTaskEnable = 0;

        OfflineScheduleTrigger.ExpireEnable = ExpireCheckBox.Checked ? 1 : 0;
        // The end boundary is written only while expiry is on, so switching expiry off keeps the
        // earlier end value in the trigger.
        if ( OfflineScheduleTrigger.ExpireEnable == 1 )
        {
          // Same date-plus-time join as the start; e.g. the date from the expiry date picker and
          // 23:05 from the expiry time picker give that date at 23:05:00.
          OfflineScheduleTrigger.EndBoundryDateTime = new DateTime( ScheduleExpireDatesTextBox.Value.Year,
                                                                    ScheduleExpireDatesTextBox.Value.Month,
                                                                    ScheduleExpireDatesTextBox.Value.Day,
                                                                    ScheduleExpireTimeTextBox.Value.Hour,
                                                                    ScheduleExpireTimeTextBox.Value.Minute,
                                                                    0 );
        }
      }
    }

    /// <summary>
    /// DailyRecurrencePattern
    /// </summary>
    private CronFunctions.CronSchedule DailyRecurrencePattern()
    {
      // Stays null when the every-N-days input is rejected, which makes ScheduleConfigParseOk
      // leave the trigger unchanged.
      CronFunctions.CronSchedule cronSchedule = null;

      DateTime taskTime = ScheduleStartTimeTextBox.Value; // The time e.g. 15:41 of the repetition pattern
      DateTime taskDate = ScheduleStartDateTextBox.Value; // The date of the repetition pattern

      // The radio pair decides the branch: every N days when this button is checked, otherwise
      // every working day.
      if ( EveryRepetitionFrequencyNDayRadioButton.Checked )
      {
        // tmpDay is used only for the range test; the text typed into the box, not tmpDay, goes
        // into the cron day field.
        Int32 tmpDay;
        // Only an interval from 1 to 31 gives a schedule; empty, non-numeric or out of range text
        // leaves the result null.
        if ( ( Int32.TryParse( DailyEveryNDaysParam1Textbox?.Text, out tmpDay ) ) && ( tmpDay > 0 ) && ( tmpDay <= 31 ) )
        {
          // The day field is written as start/interval; e.g. start 3 and interval 5 give "3/5",
          // meaning day 3, 8, 13 and so on.
          cronSchedule =
            CronFunctions.CronSchedule.Parse( String.Format( StringResolver.Lookup( -499765165 ), taskTime.Minute, taskTime.Hour,
                                                             DailyEveryNDaysParam2Textbox.Text + "/" + DailyEveryNDaysParam1Textbox.Text,
                                                             "*", "*", "*" ) );
        }
      }
      else
      {
        // Every-working-day branch: every day of month, restricted to Monday to Friday in the
        // weekday slot.
        cronSchedule = CronFunctions.CronSchedule.Parse( String.Format( StringResolver.Lookup( -499765165 ), taskTime.Minute, taskTime.Hour,
                                                                        "*", "*", "1,2,3,4,5", "*" ) );
      }

      return cronSchedule;
    }

    /// <summary>
    /// WeeklyRecurrencePattern
    /// </summary>
    private CronFunctions.CronSchedule WeeklyRecurrencePattern()
    {
      // Only the weekday slot varies here; day of month and month stay "*".
      DateTime taskTime = ScheduleStartTimeTextBox.Value; // The time e.g. 15:41 of the repetition pattern
      DateTime taskDate = ScheduleStartDateTextBox.Value; // The date of the repetition pattern

      // Ticked days are collected in Monday-to-Sunday order whatever order they were clicked in.
      List<String> weekDays = new List<String>();

      // Days are numbered from Monday as 1 to Sunday as 7 and joined in that order; e.g. Monday
      // and Friday give "1,5". With no day ticked the list is empty and an empty field is handed
      // to the parser.
      if ( WeeklyMondayCheckBox.Checked )
      {
        weekDays.Add( "1" );
      }

      if ( WeeklyTuesdayCheckBox.Checked )
      {
        weekDays.Add( "2" );
      }
      if ( WeeklyWednesdayCheckBox.Checked )
      {
        weekDays.Add( "3" );
      }

      if ( WeeklyThursdayCheckBox.Checked )
      {
        weekDays.Add( "4" );
      }

      if ( WeeklyFridayCheckBox.Checked )
      {
        weekDays.Add( "5" );
      }

      if ( WeeklySaturdayCheckBox.Checked )
      {
        weekDays.Add( "6" );
      }

      if ( WeeklySundayCheckBox.Checked )
      {
        weekDays.Add( "7" );
      }

      // Joins with commas; e.g. Tuesday, Thursday and Sunday ticked give "2,4,7".
      String selectedWeekDays = String.Join( ",", weekDays.ToArray() );

      // Unlike the other builders this one has no null path of its own and returns whatever Parse
      // yields for the joined field.
      return CronFunctions.CronSchedule.Parse( String.Format( StringResolver.Lookup( -499765165 ), taskTime.Minute, taskTime.Hour, "*", "*",
                                                              selectedWeekDays, "*" ) );
    }

    /// <summary>
    /// MonthlyRecurrencePattern
    /// </summary>
    private CronFunctions.CronSchedule MonthlyRecurrencePattern()
    {
      // Stays null when the input check of the chosen branch fails, so the definition is then not
      // written either.
      CronFunctions.CronSchedule cronSchedule = null;

      DateTime taskTime = ScheduleStartTimeTextBox.Value; // The time e.g. 15:41 of the repetition pattern
      DateTime taskDate = ScheduleStartDateTextBox.Value; // The date of the repetition pattern

      // Picks the branch by the Monthly radio pair, the same test MonthlyRecurrencePatternDef uses
      // to pick the definition type.
      if ( MonthlyEveryNDayOfEveryNMonthRadioButton.Checked )
      {
        Int32 tmpDay;
        Int32 tmpMonth;
        // Both the day (1 to 31) and the month interval (1 to 12) must parse and be in range,
        // otherwise no schedule is returned.
        if ( ( Int32.TryParse( MonthlyEveryNthDayOfEveryNthMonthParam1Textbox?.Text, out tmpDay ) ) && ( tmpDay > 0 && tmpDay <= 31 ) &&
             ( Int32.TryParse( MonthlyEveryNthDayOfEveryNthMonthParam2Textbox?.Text, out tmpMonth ) ) && ( tmpMonth > 0 && tmpMonth <= 12 ) )
        {
          // The day field takes Param1 and the month field "1/Param2"; e.g. Param1 "3" and Param2 "2" give day 3 of every second month.
          cronSchedule =
            CronFunctions.CronSchedule.Parse( String.Format( StringResolver.Lookup( -499765165 ), taskTime.Minute, taskTime.Hour,
                                                             MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Text,
                                                             "1/" + MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Text, "*", "*" ) );
        }
      }
      else
      {
        // Holds the occurrence as text: "1" to "4" or "L", or empty when no item is selected.
        String monthlyComboBox1Method = String.Empty;
        // Weekday number for the cron weekday slot. Here Sunday is 0, whereas
        // WeeklyRecurrencePattern writes 7 for Sunday.
        Int32 monthlyComboBox2Method = 0;

        // Nth Mehod selcetion
        switch ( MonthlyTheNthXOfEveryNMonthsComboBox.SelectedIndex )
        {
          // Combo position maps to the occurrence in the month: positions 0 to 3 give the 1st to
          // 4th, position 4 gives "L" for the last one. With no selection the value stays empty.
          case 0:
            monthlyComboBox1Method = "1"; // 1 to foarmat to 1st Nth, 2 to format to 2nd Nth, etc.
            break;

          case 1:
            monthlyComboBox1Method = "2";
            break;

          case 2:
            monthlyComboBox1Method = "3";
            break;

          case 3:
            monthlyComboBox1Method = "4";
            break;

          case 4:
            // "L" is not numeric, so the TryParse below fails on it and it goes into the day slot
            // unchanged.
            monthlyComboBox1Method = "L";
            break;
        }

        // .Net CronTask (0, 1, 2, 3, 4, 5, 6) = (Sun, Mon, Tue, Wed, Th, Fri, Sat)
        // Quartz (SUT - SAT) => (1,2,3,4,5,6,7)
        // Windows Task Sch (“0*54” = MON-SUN“1*16” = TUE-MON)
        switch ( MonthlyTheNthXOfEveryNMonthsDayComboBox.SelectedIndex )
        {
          // Positions 0 to 5 map to 1 to 6 and position 6 to 0, so the weekday list must keep its
          // order; with no selection the value stays 0, the same as position 6.
          case 0:
            monthlyComboBox2Method = 1;
            break;

          case 1:
            monthlyComboBox2Method = 2;
            break;

          case 2:
            monthlyComboBox2Method = 3;
            break;

          case 3:
            monthlyComboBox2Method = 4;
            break;

          case 4:
            monthlyComboBox2Method = 5;
            break;

          case 5:
            monthlyComboBox2Method = 6;
            break;

          case 6:
            // With 0 as Sunday, positions 0 to 5 give Monday to Saturday as 1 to 6.
            monthlyComboBox2Method = 0;
            break;
        }

        // The cron parser knows no "#" or "L": the Nth weekday is the weekday within the Nth seven
        // days of the month (e.g. the 2nd is in days 8-14); "L" stays in the day slot as before.
        Int32 tmpOccurrence;
        // tmpMonthInterval only gates the build; the text itself goes into the month field behind
        // "1/".
        Int32 tmpMonthInterval;
        // Only the month interval is range-checked here; e.g. "3" passes and gives month field
        // "1/3", while "0" or "13" leave cronSchedule null.
        if ( Int32.TryParse( MonthlyTheNthXOfEveryNMonthsParam3Textbox?.Text, out tmpMonthInterval ) && ( tmpMonthInterval > 0 && tmpMonthInterval <= 12 ) )
        {
          // Day field trace: occurrence 1 gives "1-7", 3 gives "15-21" and 4 gives "22-28". So the
          // 3rd Friday every 2 months fills the day, month and weekday slots with 15-21, 1/2 and
          // 5.
          cronSchedule = CronFunctions.CronSchedule.Parse( String.Format( StringResolver.Lookup( -499765165 ), taskTime.Minute, taskTime.Hour,
                                                                          Int32.TryParse( monthlyComboBox1Method, out tmpOccurrence )
                                                                            ? ( tmpOccurrence * 7 - 6 ) + "-" + ( tmpOccurrence * 7 )
                                                                            : monthlyComboBox1Method,
                                                                          "1/" + MonthlyTheNthXOfEveryNMonthsParam3Textbox.Text, monthlyComboBox2Method, "*" ) );
        }
      }

      return cronSchedule;
    }

    /// <summary>
    /// DailyRecurrencePattern
    /// </summary>
    private void DailyRecurrencePatternDef()
    {
      // Each Def method starts from a fresh definition object, so only the values read from the
      // controls below are saved.
      if ( EveryRepetitionFrequencyNDayRadioButton.Checked )
      {
        // Handle Definition Object
        if ( ( OfflineScheduleTrigger == null ) ||
             ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType !=
               typeof(ScheduleRecurrenceDailyEveryNDays).FullName ) )
        {
          // Create Instance if not already set from ScheduleTriggerControl.ShowOfflineScheduleTrigger();
          if ( OfflineScheduleTrigger == null )
          {
            // Reached only when the property was set to null from outside, since the constructor
            // creates a trigger; the new one takes OfflineScheduleId.
            OfflineScheduleTrigger = new OfflineScheduleTrigger();
            OfflineScheduleTrigger.ScheduleId = OfflineScheduleId;
          }
        }

        ScheduleRecurrenceDailyEveryNDays definitionDailyNdays = new ScheduleRecurrenceDailyEveryNDays();

        // Handle NdaysDefinition
        definitionDailyNdays.DailyEveryNDaysNumericParam1 = DailyEveryNDaysParam1Textbox.Text;
        // Both texts are stored as typed, so the definition keeps the exact strings that went into
        // the cron day field.
        definitionDailyNdays.DailyEveryNDaysNumericParam2 = DailyEveryNDaysParam2Textbox.Text;

        // The serialized text replaces any earlier definition, whatever its type.
        OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized =
          Library.Converters.JsonConverter.SerializeObject<ScheduleRecurrenceDailyEveryNDays>( definitionDailyNdays );

        // ShowOfflineScheduleTrigger compares this exact full name to choose the class to
        // deserialize into.
        OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceDailyEveryNDays).FullName;
        // Returns early so the working-day part below cannot overwrite the N-days definition.
        return;
      }

      // Handle Definition Object
      ScheduleRecurrenceDailyEveryWorkingDay definitionDaily = new ScheduleRecurrenceDailyEveryWorkingDay();

      if ( ( OfflineScheduleTrigger == null ) ||
           ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType !=
             typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName ) )
      {
        // Create Instance if not already set from ScheduleTriggerControl.ShowOfflineScheduleTrigger();
        if ( OfflineScheduleTrigger == null )
        {
          OfflineScheduleTrigger = new OfflineScheduleTrigger();
          OfflineScheduleTrigger.ScheduleId = OfflineScheduleId;
        }
      }

      // The working-day definition gets no values from the controls, matching the fixed weekday
      // list in DailyRecurrencePattern.
      OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized =
        Library.Converters.JsonConverter.SerializeObject( definitionDaily );

      OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName;
    }

    /// <summary>
    /// WeeklyRecurrencePattern
    /// </summary>
    private void WeeklyRecurrencePatternDef()
    {
      // Handle Definition Object
      ScheduleRecurrenceWeekly definitionWeekly = new ScheduleRecurrenceWeekly();
      if ( ( OfflineScheduleTrigger == null ) ||
           ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType !=
             typeof(ScheduleRecurrenceWeekly).FullName ) )
      {
        // Create Instance if not already set from ScheduleTriggerControl.ShowOfflineScheduleTrigger();
        if ( OfflineScheduleTrigger == null )
        {
          OfflineScheduleTrigger = new OfflineScheduleTrigger();
          OfflineScheduleTrigger.ScheduleId = OfflineScheduleId;
        }
      }

      // Handle Object
      definitionWeekly.WeeklyEveryNWeeksNumericParam1 = "1";
      // The week interval is fixed at "1" above, while the day flags copy the check boxes that
      // WeeklyRecurrencePattern read, so reopening restores the same selection.
      definitionWeekly.MondaySelected = WeeklyMondayCheckBox.Checked;
      definitionWeekly.TuesdaySelected = WeeklyTuesdayCheckBox.Checked;
      definitionWeekly.WednesdaySelected = WeeklyWednesdayCheckBox.Checked;
      definitionWeekly.ThursdaySelected = WeeklyThursdayCheckBox.Checked;
      definitionWeekly.FridaySelected = WeeklyFridayCheckBox.Checked;
      definitionWeekly.SaturdaySelected = WeeklySaturdayCheckBox.Checked;
      definitionWeekly.SundaySelected = WeeklySundayCheckBox.Checked;

      OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized =
        Library.Converters.JsonConverter.SerializeObject( definitionWeekly );

      OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceWeekly).FullName;
    }

    /// <summary>
    /// MonthlyRecurrencePatternDef
    /// </summary>
    private void MonthlyRecurrencePatternDef()
    {
      // Same branch test as MonthlyRecurrencePattern, so the definition type matches the cron text
      // just built.
      if ( MonthlyEveryNDayOfEveryNMonthRadioButton.Checked )
      {
        ScheduleRecurrenceMonthlyEveryNDays definitionEveryNDaysOfNMonths = new ScheduleRecurrenceMonthlyEveryNDays();

        // Handle Definition Object
        if ( ( OfflineScheduleTrigger == null ) ||
             ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType !=
               typeof(ScheduleRecurrenceMonthlyEveryNDays).FullName ) )
        {
          // Create Instance if not already set from ScheduleTriggerControl.ShowOfflineScheduleTrigger();
          if ( OfflineScheduleTrigger == null )
          {
            OfflineScheduleTrigger = new OfflineScheduleTrigger();
            OfflineScheduleTrigger.ScheduleId = OfflineScheduleId;
          }
        }

        // Handle Object
        definitionEveryNDaysOfNMonths.MonthlyEveryNDaysNumericParam1 = MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Text;
        // Saved as typed, the same strings that passed the range checks in
        // MonthlyRecurrencePattern.
        definitionEveryNDaysOfNMonths.MonthlyEveryNDaysNumericParam2 = MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Text;

        OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized =
          Library.Converters.JsonConverter.SerializeObject<ScheduleRecurrenceMonthlyEveryNDays>( definitionEveryNDaysOfNMonths );

        OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceMonthlyEveryNDays).FullName;
      }
      else
      {
        ScheduleRecurrenceMonthlyNthWeekday definitionNthWeekdayOfEveryNMonths = new ScheduleRecurrenceMonthlyNthWeekday();

        // Handle Definition Object
        if ( ( OfflineScheduleTrigger == null ) ||
             ( OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType !=
               typeof(ScheduleRecurrenceMonthlyNthWeekday).FullName ) )
        {
          // Create Instance if not already set from ScheduleTriggerControl.ShowOfflineScheduleTrigger();
          if ( OfflineScheduleTrigger == null )
          {
            OfflineScheduleTrigger = new OfflineScheduleTrigger();
            OfflineScheduleTrigger.ScheduleId = OfflineScheduleId;
          }
        }

        // Handle Object
        definitionNthWeekdayOfEveryNMonths.MonthlyNthWeekDayOfEveryNMonthsParam1 =
          ( (KeyValuePair<Int32, String>)MonthlyTheNthXOfEveryNMonthsComboBox.SelectedItem ).Key;

        // The casts need a selected KeyValuePair item in each combo box. The stored Keys are what
        // ShowOfflineScheduleTrigger matches to reselect them.
        definitionNthWeekdayOfEveryNMonths.MonthlyNthWeekDayOfEveryNMonthsParam2 =
          ( (KeyValuePair<Int32, String>)MonthlyTheNthXOfEveryNMonthsDayComboBox.SelectedItem ).Key;

        // The interval is saved as text, exactly as it went into the month field.
        definitionNthWeekdayOfEveryNMonths.MonthlyNthWeekDayOfEveryNMonthsParam3 =
          MonthlyTheNthXOfEveryNMonthsParam3Textbox.Text;

        OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionSerialized =
          Library.Converters.JsonConverter.SerializeObject<ScheduleRecurrenceMonthlyNthWeekday>( definitionNthWeekdayOfEveryNMonths );

        OfflineScheduleTrigger.SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceMonthlyNthWeekday).FullName;
      }
    }

    /// <summary>
    /// MonthlyTripleComboBoxInit
    /// </summary>
    private void MonthlyTripleComboBoxInit()
    {
      // Each combo box is bound to a list from SchedulerTools; the pattern builder reads
      // SelectedIndex and the definition reads the item Key, so that list's order and keys must
      // stay aligned with the switch mappings.
      MonthlyTheNthXOfEveryNMonthsComboBox.DisplayMember = "value";
      // DisplayMember and ValueMember are set before DataSource, so the binding uses them as soon
      // as the list is attached.
      MonthlyTheNthXOfEveryNMonthsComboBox.ValueMember = "key";
      // Runs on every UpdateLanguage call, so each language change rebinds both lists.
      MonthlyTheNthXOfEveryNMonthsComboBox.DataSource = _schedulerTools.GetListOfMonthlySequence();

      MonthlyTheNthXOfEveryNMonthsDayComboBox.DisplayMember = "value";
      MonthlyTheNthXOfEveryNMonthsDayComboBox.ValueMember = "key";
      MonthlyTheNthXOfEveryNMonthsDayComboBox.DataSource = _schedulerTools.GetListOfMonthlySequenceDay();
    }

    /// <summary>
    /// ViewChanged
    /// </summary>
    private void ConfigurationPanelChanged( object sender, EventArgs e )
    {
      // Converts the tab index into SelectedPanelEnum through its text, so index 0, 1 and 2 must
      // stay in step with Daily, Weekly and Monthly; any other index makes Enum.Parse yield a
      // value that no case in ScheduleConfigParseOk handles.
      SelectedPanel( (SelectedPanelEnum)Enum.Parse( typeof(SelectedPanelEnum), ( (TabControl)sender ).SelectedIndex.ToString() ) );
    }

    /// <summary>
    /// ScheduleDailyRadioButton_CheckChanged
    /// </summary>
    private void ScheduleDailyRadioButton_CheckChanged( object sender, EventArgs e )
    {
      // CheckedChanged fires both when a button gains and when it loses the check, so this handler
      // also runs when another pattern is chosen.
      PanelVisibleChange( SelectedPanelEnum.Daily );
    }

    /// <summary>
    /// ScheduleWeeklyRadioButton_CheckChanged
    /// </summary>
    private void ScheduleWeeklyRadioButton_CheckChanged( object sender, EventArgs e )
    {
      PanelVisibleChange( SelectedPanelEnum.Weekly );
    }

    /// <summary>
    /// ScheduleMonthyRadioButton_CheckChanged
    /// </summary>
    private void ScheduleMonthyRadioButton_CheckChanged( object sender, EventArgs e )
    {
      PanelVisibleChange( SelectedPanelEnum.Monthly );
    }

    /// <summary>
    /// Process PanelVisibility Change
    /// </summary>
    private void PanelVisibleChange( SelectedPanelEnum e )
    {
      switch ( e )
      {
        case SelectedPanelEnum.Daily:
          // The three option panels fill the same area, so the chosen one shows by sending the
          // other two to the back; Daily keeps OptionsParamsPanel2 in front, Weekly keeps
          // OptionsParamsPanel1, Monthly keeps ScheduleExpireParamsPanel4.
          OptionsParamsPanel1.SendToBack();
          ScheduleExpireParamsPanel4.SendToBack();
          break;

        case SelectedPanelEnum.Weekly:
          OptionsParamsPanel2.SendToBack();
          ScheduleExpireParamsPanel4.SendToBack();
          break;

        case SelectedPanelEnum.Monthly:
          OptionsParamsPanel2.SendToBack();
          OptionsParamsPanel1.SendToBack();
          break;
      }

      // The recorded panel, not the radio buttons, decides which pattern builder runs when OK is
      // pressed, so it must be updated after every visibility change.
      SelectedPanel( e );
    }

    /// <summary>
    /// ScheduleConfigOkButton_Click
    /// </summary>
    private void ScheduleConfigOkButton_Click( object sender, EventArgs e )
    {
      // Processes Repetition Pattern
      ScheduleConfigParseOk();

      // Input that gives no schedule keeps the panel open and raises no event.
      if ( !_configurationParsed )
      {
        return;
      }

      // ConfigurationChanged is raised before ConfigurationReady, so listeners see the new trigger
      // before the panel is closed.
      OnConfigurationChanged( EventArgs.Empty );
      // A new args object carries Ok, and handlers receive this control as sender.
      OnConfigurationReady( new ConfigurationReadyEventArgs { ScheduleTriggerControlReadyState = ConfigurationReadyEventArgs.ConfigurationReadyState.Ok } );
    }

    /// <summary>
    /// ScheduleConfigCancelButton_Click
    /// </summary>
    private void ScheduleConfigCancelButton_Click( object sender, EventArgs e )
    {
      // Cancel raises only ConfigurationReady with Close and leaves the trigger untouched.
      OnConfigurationReady( new ConfigurationReadyEventArgs { ScheduleTriggerControlReadyState = ConfigurationReadyEventArgs.ConfigurationReadyState.Close } );
    }

    /// <summary>
    /// OnConfigurationReady
    /// </summary>
    protected virtual void OnConfigurationReady( ConfigurationReadyEventArgs e )
    {
      // The delegate is copied to a local so a handler removed at the same moment cannot make the
      // call hit null.
      EventHandler<ConfigurationReadyEventArgs> handler = _configurationReady;
      if ( handler != null )
      {
        handler( this, e );
      }
    }

    /// <summary>
    /// OnConfigurationChanged
    /// </summary>
    protected virtual void OnConfigurationChanged( EventArgs e )
    {
      // Same copy-then-check step as OnConfigurationReady; with no subscribers nothing happens.
      EventHandler handler = _configurationChanged;
      if ( handler != null )
      {
        handler( this, e );
      }
    }

    /// <summary>
    /// ScheduleExpireDatescheckBox_CheckChanged
    /// </summary>
    private void ScheduleExpireDatescheckBox_CheckChanged( object sender, EventArgs e )
    {
      // Event wrapper that passes the box's current state to the Boolean overload, which the
      // constructor also calls directly.
      ScheduleExpireDatescheckBox_CheckChanged( ExpireCheckBox.Checked );
    }

    /// <summary>
    /// ScheduleExpireDatescheckBox_CheckChanged
    /// </summary>
    private void ScheduleExpireDatescheckBox_CheckChanged( Boolean e )
    {
      // Only Enabled changes; the picker values remain, and ScheduleConfigParseOk writes them to
      // the trigger only while the box is checked.
      ScheduleExpireDatesTextBox.Enabled = e;
      ScheduleExpireTimeTextBox.Enabled = e;
    }

    /// <summary>
    /// ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged
    /// </summary>
    private void ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged( object sender, EventArgs e )
    {
      // Event wrapper for the duration check box, passing its state to the Boolean overload used
      // by the constructor.
      ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged( ScheduleExpireRepetitionFrequencyDurationCheckBox.Checked );
    }

    /// <summary>
    /// ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged  for INIT Call
    /// </summary>
    private void ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged( Boolean e )
    {
      // All three controls are hidden in InitializeComponent, so this changes only their enabled
      // state.
      RepetitionFrequencyComboBox.Enabled = e;
      RepetitionFrequencyDurationTextBox.Enabled = e;
      RepetitionFrequencyDurationComboBox.Enabled = e;
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // components is disposed only on a Dispose() call with disposing true and only if it exists.
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      // The base call disposes the control itself together with the child controls added to its
      // Controls collection.
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support
    /// </summary>
    private void InitializeComponent()
    {
      MainPanel = new Panel();
      ContentPanel = new Panel();
      ScheduleBoundryEndPanel = new Panel();
      RepetitionFrequencyDurationTextBox = new ThemeableTextBox();
      RepetitionFrequencyDurationComboBox = new ThemeableComboBox();
      RepetitionFrequencyComboBox = new ThemeableComboBox();
      ScheduleExpireRepetitionFrequencyDurationCheckBox = new ThemeableCheckBox();
      EnableScheduleCheckBox = new ThemeableCheckBox();
      ExpireCheckBox = new ThemeableCheckBox();
      ScheduleExpireTimeTextBox = new ThemeableDateTime();
      ScheduleExpireDatesTextBox = new ThemeableDateTime();
      RecurrencePatternPanel = new Panel();
      MonthlyRadioButton = new ThemeableRadioButton();
      WeeklyRadioButton = new ThemeableRadioButton();
      DailyRadioButton = new ThemeableRadioButton();
      OptionsParamsPanel = new Panel();
      OptionsParamsPanel1 = new Panel();
      WeeklyEveryNWeeksLabel2 = new ThemeableLabel();
      WeeklyEveryNWeeksParam1Textbox = new ThemeableNumericTextBox();
      WeeklyEveryNWeeksLabel1 = new ThemeableLabel();
      WeeklyThursdayCheckBox = new ThemeableCheckBox();
      WeeklyMondayCheckBox = new ThemeableCheckBox();
      WeeklyFridayCheckBox = new ThemeableCheckBox();
      WeeklyMondayLabel = new ThemeableLabel();
      WeeklySaturdayCheckBox = new ThemeableCheckBox();
      WeeklyTuesdayCheckBox = new ThemeableCheckBox();
      WeeklySundayCheckBox = new ThemeableCheckBox();
      WeeklyWednesdayLabel = new ThemeableLabel();
      WeeklyThursdayLabel = new ThemeableLabel();
      WeeklyFridayLabel = new ThemeableLabel();
      WeeklyWednesdayCheckBox = new ThemeableCheckBox();
      WeeklySaturdayLabel = new ThemeableLabel();
      WeeklyTuesdayLabel = new ThemeableLabel();
      WeeklySundayLabel = new ThemeableLabel();
      OptionsParamsPanel2 = new Panel();
      DailyEveryWorkingdayTextbox = new ThemeableTextBox();
      DailyEveryNDaysParam2Textbox = new ThemeableNumericTextBox();
      EveryRepetitionFrequencyNDayRadioButton = new ThemeableRadioButton();
      EveryRepetitionFrequencyDayRadioButton = new ThemeableRadioButton();
      DailyEveryNDaysTextbox3 = new ThemeableTextBox();
      DailyEveryNDaysParam1Textbox = new ThemeableNumericTextBox();
      DailyEveryNDaysTextbox1 = new ThemeableTextBox();
      ScheduleExpireParamsPanel4 = new Panel();
      MonthlyTheNthXOfEveryNMonthsDayComboBox = new ThemeableComboBox();
      MonthlyEveryNthDayOfEveryNthMonthTextBox3 = new ThemeableTextBox();
      MonthlyTheNthXOfEveryNMonthsTextBox3 = new ThemeableTextBox();
      MonthlyTheNthXOfEveryNMonthsComboBox = new ThemeableComboBox();
      MonthlyEveryNDayOfEveryNMonthRadioButton = new ThemeableRadioButton();
      MonthlyTheNthXOfEveryNMonthsTextBox1 = new ThemeableTextBox();
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox = new ThemeableNumericTextBox();
      MonthlyTheNthXOfEveryNMonthsRadioButton = new ThemeableRadioButton();
      MonthlyEveryNthDayOfEveryNthMonthTextBox2 = new ThemeableTextBox();
      MonthlyTheNthXOfEveryNMonthsParam3Textbox = new ThemeableNumericTextBox();
      MonthlyEveryNthDayOfEveryNthMonthTextBox1 = new ThemeableTextBox();
      MonthlyTheNthXOfEveryNMonthsTextBox2 = new ThemeableTextBox();
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox = new ThemeableNumericTextBox();
      ScheduleBoundryStartPanel = new Panel();
      ScheduleStartTimeTextBox = new ThemeableDateTime();
      ScheduleStartLabelTextBox = new ThemeableTextBox();
      ScheduleStartDateTextBox = new ThemeableDateTime();
      CancelButton = new ThemeableButton();
      OkButton = new ThemeableButton();
      MainPanel.SuspendLayout();
      ContentPanel.SuspendLayout();
      ScheduleBoundryEndPanel.SuspendLayout();
      RecurrencePatternPanel.SuspendLayout();
      OptionsParamsPanel.SuspendLayout();
      OptionsParamsPanel1.SuspendLayout();
      OptionsParamsPanel2.SuspendLayout();
      ScheduleExpireParamsPanel4.SuspendLayout();
      ScheduleBoundryStartPanel.SuspendLayout();
      SuspendLayout();
      //
      // MainPanel
      //
      MainPanel.Controls.Add( ContentPanel );
      MainPanel.Controls.Add( CancelButton );
      MainPanel.Controls.Add( OkButton );
      MainPanel.Dock = DockStyle.Fill;
      MainPanel.Location = new Point( 0, 0 );
      MainPanel.Margin = new Padding( 0 );
      MainPanel.Name = StringResolver.Lookup( -499765016 );
      MainPanel.Size = new Size( 720, 450 );
      MainPanel.TabIndex = 0;
      //
      // ContentPanel
      //
      ContentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ContentPanel.Controls.Add( ScheduleBoundryEndPanel );
      ContentPanel.Controls.Add( RecurrencePatternPanel );
      ContentPanel.Controls.Add( OptionsParamsPanel );
      ContentPanel.Controls.Add( ScheduleBoundryStartPanel );
      ContentPanel.Location = new Point( 6, 1 );
      ContentPanel.Margin = new Padding( 3, 4, 3, 4 );
      ContentPanel.Name = StringResolver.Lookup( -499765096 );
      ContentPanel.Size = new Size( 714, 406 );
      ContentPanel.TabIndex = 12;
      //
      // ScheduleBoundryEndPanel
      //
      ScheduleBoundryEndPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ScheduleBoundryEndPanel.Controls.Add( RepetitionFrequencyDurationTextBox );
      ScheduleBoundryEndPanel.Controls.Add( RepetitionFrequencyDurationComboBox );
      ScheduleBoundryEndPanel.Controls.Add( RepetitionFrequencyComboBox );
      ScheduleBoundryEndPanel.Controls.Add( ScheduleExpireRepetitionFrequencyDurationCheckBox );
      ScheduleBoundryEndPanel.Controls.Add( EnableScheduleCheckBox );
      ScheduleBoundryEndPanel.Controls.Add( ExpireCheckBox );
      ScheduleBoundryEndPanel.Controls.Add( ScheduleExpireTimeTextBox );
      ScheduleBoundryEndPanel.Controls.Add( ScheduleExpireDatesTextBox );
      ScheduleBoundryEndPanel.Location = new Point( 128, 224 );
      ScheduleBoundryEndPanel.Name = StringResolver.Lookup( -499765067 );
      ScheduleBoundryEndPanel.Size = new Size( 582, 178 );
      ScheduleBoundryEndPanel.TabIndex = 4;
      //
      // RepetitionFrequencyDurationTextBox
      //
      RepetitionFrequencyDurationTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      RepetitionFrequencyDurationTextBox.AutoDisplayScrollBars = false;
      RepetitionFrequencyDurationTextBox.BackColor = SystemColors.Window;
      RepetitionFrequencyDurationTextBox.BorderStyle = BorderStyle.None;
      RepetitionFrequencyDurationTextBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      RepetitionFrequencyDurationTextBox.ForeColor = Color.Black;
      RepetitionFrequencyDurationTextBox.Location = new Point( 269, 47 );
      RepetitionFrequencyDurationTextBox.Margin = new Padding( 6, 0, 6, 0 );
      RepetitionFrequencyDurationTextBox.Name = StringResolver.Lookup( -499765083 );
      RepetitionFrequencyDurationTextBox.ReadOnly = true;
      RepetitionFrequencyDurationTextBox.Size = new Size( 190, 18 );
      RepetitionFrequencyDurationTextBox.TabIndex = 15;
      RepetitionFrequencyDurationTextBox.Text = StringResolver.Lookup( -499764415 );
      RepetitionFrequencyDurationTextBox.TextAlign = HorizontalAlignment.Right;
      RepetitionFrequencyDurationTextBox.Visible = false;
      //
      // RepetitionFrequencyDurationComboBox
      //
      RepetitionFrequencyDurationComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      RepetitionFrequencyDurationComboBox.BackColor = SystemColors.Window;
      RepetitionFrequencyDurationComboBox.DrawMode = DrawMode.OwnerDrawFixed;
      RepetitionFrequencyDurationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      RepetitionFrequencyDurationComboBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      RepetitionFrequencyDurationComboBox.FontStyle = FontStyleEnum.Regular;
      RepetitionFrequencyDurationComboBox.ForeColor = Color.Black;
      RepetitionFrequencyDurationComboBox.FormattingEnabled = true;
      RepetitionFrequencyDurationComboBox.Location = new Point( 465, 44 );
      RepetitionFrequencyDurationComboBox.Margin = new Padding( 0 );
      RepetitionFrequencyDurationComboBox.Name = StringResolver.Lookup( -499764359 );
      RepetitionFrequencyDurationComboBox.Size = new Size( 117, 26 );
      RepetitionFrequencyDurationComboBox.TabIndex = 14;
      RepetitionFrequencyDurationComboBox.Visible = false;
      //
      // RepetitionFrequencyComboBox
      //
      RepetitionFrequencyComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      RepetitionFrequencyComboBox.BackColor = SystemColors.Window;
      RepetitionFrequencyComboBox.DrawMode = DrawMode.OwnerDrawFixed;
      RepetitionFrequencyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      RepetitionFrequencyComboBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      RepetitionFrequencyComboBox.FontStyle = FontStyleEnum.Regular;
      RepetitionFrequencyComboBox.ForeColor = Color.Black;
      RepetitionFrequencyComboBox.FormattingEnabled = true;
      RepetitionFrequencyComboBox.Location = new Point( 146, 44 );
      RepetitionFrequencyComboBox.Margin = new Padding( 0 );
      RepetitionFrequencyComboBox.Name = StringResolver.Lookup( -499764450 );
      RepetitionFrequencyComboBox.Size = new Size( 117, 26 );
      RepetitionFrequencyComboBox.TabIndex = 13;
      RepetitionFrequencyComboBox.Visible = false;
      //
      // ScheduleExpireRepetitionFrequencyDurationCheckBox
      //
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.AutoSize = true;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.BackColor = Color.Transparent;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.FlatStyle = FlatStyle.Flat;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ScheduleExpireRepetitionFrequencyDurationCheckBox.FontStyle = FontStyleEnum.Regular;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.ForeColor = Color.Black;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Location = new Point( 10, 44 );
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Name = StringResolver.Lookup( -499764417 );
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Size = new Size( 133, 23 );
      ScheduleExpireRepetitionFrequencyDurationCheckBox.TabIndex = 12;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Text = StringResolver.Lookup( -499764260 );
      ScheduleExpireRepetitionFrequencyDurationCheckBox.UseVisualStyleBackColor = false;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.Visible = false;
      ScheduleExpireRepetitionFrequencyDurationCheckBox.CheckedChanged += new EventHandler( ScheduleExpireRepetitionFrequencyDurationCheckBox_CheckChanged );
      //
      // EnableScheduleCheckBox
      //
      EnableScheduleCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      EnableScheduleCheckBox.AutoSize = true;
      EnableScheduleCheckBox.BackColor = Color.Transparent;
      EnableScheduleCheckBox.FlatStyle = FlatStyle.Flat;
      EnableScheduleCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      EnableScheduleCheckBox.FontStyle = FontStyleEnum.Regular;
      EnableScheduleCheckBox.ForeColor = Color.Black;
      EnableScheduleCheckBox.Location = new Point( 10, 150 );
      EnableScheduleCheckBox.Margin = new Padding( 3, 4, 3, 4 );
      EnableScheduleCheckBox.Name = StringResolver.Lookup( -499764236 );
      EnableScheduleCheckBox.Size = new Size( 65, 23 );
      EnableScheduleCheckBox.TabIndex = 11;
      EnableScheduleCheckBox.Text = StringResolver.Lookup( -499764333 );
      EnableScheduleCheckBox.UseVisualStyleBackColor = false;
      //
      // ExpireCheckBox
      //
      ExpireCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ExpireCheckBox.AutoSize = true;
      ExpireCheckBox.BackColor = Color.Transparent;
      ExpireCheckBox.FlatStyle = FlatStyle.Flat;
      ExpireCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ExpireCheckBox.FontStyle = FontStyleEnum.Regular;
      ExpireCheckBox.ForeColor = Color.Black;
      ExpireCheckBox.Location = new Point( 10, 97 );
      ExpireCheckBox.Name = StringResolver.Lookup( -499764322 );
      ExpireCheckBox.Size = new Size( 61, 23 );
      ExpireCheckBox.TabIndex = 9;
      ExpireCheckBox.Text = StringResolver.Lookup( -499764299 );
      ExpireCheckBox.UseVisualStyleBackColor = false;
      ExpireCheckBox.CheckedChanged += new EventHandler( ScheduleExpireDatescheckBox_CheckChanged );
      //
      // ScheduleExpireTimeTextBox
      //
      ScheduleExpireTimeTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ScheduleExpireTimeTextBox.CustomFormat = null;
      ScheduleExpireTimeTextBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ScheduleExpireTimeTextBox.ForeColor = Color.Black;
      ScheduleExpireTimeTextBox.Format = DateTimePickerFormat.Time;
      ScheduleExpireTimeTextBox.Location = new Point( 376, 93 );
      ScheduleExpireTimeTextBox.Margin = new Padding( 0 );
      ScheduleExpireTimeTextBox.Name = StringResolver.Lookup( -499764320 );
      ScheduleExpireTimeTextBox.ShowUpDown = true;
      ScheduleExpireTimeTextBox.Size = new Size( 65, 27 );
      ScheduleExpireTimeTextBox.TabIndex = 6;
      ScheduleExpireTimeTextBox.Value = new DateTime( 2016, 5, 30, 0, 0, 0, 0 );
      //
      // ScheduleExpireDatesTextBox
      //
      ScheduleExpireDatesTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ScheduleExpireDatesTextBox.CustomFormat = null;
      ScheduleExpireDatesTextBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ScheduleExpireDatesTextBox.ForeColor = Color.Black;
      ScheduleExpireDatesTextBox.Format = DateTimePickerFormat.Long;
      ScheduleExpireDatesTextBox.Location = new Point( 146, 93 );
      ScheduleExpireDatesTextBox.Margin = new Padding( 0 );
      ScheduleExpireDatesTextBox.Name = StringResolver.Lookup( -499764649 );
      ScheduleExpireDatesTextBox.ShowUpDown = false;
      ScheduleExpireDatesTextBox.Size = new Size( 226, 27 );
      ScheduleExpireDatesTextBox.TabIndex = 8;
      ScheduleExpireDatesTextBox.Value = new DateTime( 2016, 5, 30, 0, 0, 0, 0 );
      //
      // RecurrencePatternPanel
      //
      RecurrencePatternPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      RecurrencePatternPanel.Controls.Add( MonthlyRadioButton );
      RecurrencePatternPanel.Controls.Add( WeeklyRadioButton );
      RecurrencePatternPanel.Controls.Add( DailyRadioButton );
      RecurrencePatternPanel.Location = new Point( 3, 30 );
      RecurrencePatternPanel.Margin = new Padding( 3, 4, 3, 4 );
      RecurrencePatternPanel.Name = StringResolver.Lookup( -499764662 );
      RecurrencePatternPanel.Size = new Size( 119, 373 );
      RecurrencePatternPanel.TabIndex = 3;
      //
      // MonthlyRadioButton
      //
      MonthlyRadioButton.AutoSize = true;
      MonthlyRadioButton.BackColor = Color.Transparent;
      MonthlyRadioButton.FlatStyle = FlatStyle.Flat;
      MonthlyRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyRadioButton.FontStyle = FontStyleEnum.Regular;
      MonthlyRadioButton.ForeColor = Color.Black;
      MonthlyRadioButton.Location = new Point( 14, 80 );
      MonthlyRadioButton.Margin = new Padding( 3, 4, 3, 4 );
      MonthlyRadioButton.Name = StringResolver.Lookup( -499764639 );
      MonthlyRadioButton.Size = new Size( 78, 23 );
      MonthlyRadioButton.TabIndex = 4;
      MonthlyRadioButton.TabStop = true;
      MonthlyRadioButton.Text = StringResolver.Lookup( -499764720 );
      MonthlyRadioButton.UseVisualStyleBackColor = false;
      MonthlyRadioButton.CheckedChanged += new EventHandler( ScheduleMonthyRadioButton_CheckChanged );
      //
      // WeeklyRadioButton
      //
      WeeklyRadioButton.AutoSize = true;
      WeeklyRadioButton.BackColor = Color.Transparent;
      WeeklyRadioButton.FlatStyle = FlatStyle.Flat;
      WeeklyRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyRadioButton.FontStyle = FontStyleEnum.Regular;
      WeeklyRadioButton.ForeColor = Color.Black;
      WeeklyRadioButton.Location = new Point( 14, 42 );
      WeeklyRadioButton.Margin = new Padding( 3, 4, 3, 4 );
      WeeklyRadioButton.Name = StringResolver.Lookup( -499764706 );
      WeeklyRadioButton.Size = new Size( 69, 23 );
      WeeklyRadioButton.TabIndex = 3;
      WeeklyRadioButton.TabStop = true;
      WeeklyRadioButton.Text = StringResolver.Lookup( -499764722 );
      WeeklyRadioButton.UseVisualStyleBackColor = false;
      WeeklyRadioButton.CheckedChanged += new EventHandler( ScheduleWeeklyRadioButton_CheckChanged );
      //
      // DailyRadioButton
      //
      DailyRadioButton.AutoSize = true;
      DailyRadioButton.BackColor = Color.Transparent;
      DailyRadioButton.Checked = true;
      DailyRadioButton.FlatStyle = FlatStyle.Flat;
      DailyRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      DailyRadioButton.FontStyle = FontStyleEnum.Regular;
      DailyRadioButton.ForeColor = Color.Black;
      DailyRadioButton.Location = new Point( 14, 4 );
      DailyRadioButton.Margin = new Padding( 3, 4, 3, 4 );
      DailyRadioButton.Name = StringResolver.Lookup( -499764675 );
      DailyRadioButton.Size = new Size( 56, 23 );
      DailyRadioButton.TabIndex = 2;
      DailyRadioButton.TabStop = true;
      DailyRadioButton.Text = StringResolver.Lookup( -499764694 );
      DailyRadioButton.UseVisualStyleBackColor = false;
      DailyRadioButton.CheckedChanged += new EventHandler( ScheduleDailyRadioButton_CheckChanged );
      //
      // OptionsParamsPanel
      //
      OptionsParamsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      OptionsParamsPanel.Controls.Add( OptionsParamsPanel1 );
      OptionsParamsPanel.Controls.Add( OptionsParamsPanel2 );
      OptionsParamsPanel.Controls.Add( ScheduleExpireParamsPanel4 );
      OptionsParamsPanel.Location = new Point( 128, 34 );
      OptionsParamsPanel.Margin = new Padding( 3, 4, 3, 4 );
      OptionsParamsPanel.Name = StringResolver.Lookup( -499764522 );
      OptionsParamsPanel.Size = new Size( 582, 170 );
      OptionsParamsPanel.TabIndex = 1;
      //
      // OptionsParamsPanel1
      //
      OptionsParamsPanel1.Controls.Add( WeeklyEveryNWeeksLabel2 );
      OptionsParamsPanel1.Controls.Add( WeeklyEveryNWeeksParam1Textbox );
      OptionsParamsPanel1.Controls.Add( WeeklyEveryNWeeksLabel1 );
      OptionsParamsPanel1.Controls.Add( WeeklyThursdayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklyMondayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklyFridayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklyMondayLabel );
      OptionsParamsPanel1.Controls.Add( WeeklySaturdayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklyTuesdayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklySundayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklyWednesdayLabel );
      OptionsParamsPanel1.Controls.Add( WeeklyThursdayLabel );
      OptionsParamsPanel1.Controls.Add( WeeklyFridayLabel );
      OptionsParamsPanel1.Controls.Add( WeeklyWednesdayCheckBox );
      OptionsParamsPanel1.Controls.Add( WeeklySaturdayLabel );
      OptionsParamsPanel1.Controls.Add( WeeklyTuesdayLabel );
      OptionsParamsPanel1.Controls.Add( WeeklySundayLabel );
      OptionsParamsPanel1.Dock = DockStyle.Fill;
      OptionsParamsPanel1.Location = new Point( 0, 0 );
      OptionsParamsPanel1.Margin = new Padding( 3, 4, 3, 4 );
      OptionsParamsPanel1.Name = StringResolver.Lookup( -499764492 );
      OptionsParamsPanel1.Size = new Size( 582, 170 );
      OptionsParamsPanel1.TabIndex = 1;
      //
      // WeeklyEveryNWeeksLabel2
      //
      WeeklyEveryNWeeksLabel2.AutoSize = true;
      WeeklyEveryNWeeksLabel2.BackColor = Color.Transparent;
      WeeklyEveryNWeeksLabel2.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyEveryNWeeksLabel2.FontStyle = FontStyleEnum.Regular;
      WeeklyEveryNWeeksLabel2.ForeColor = Color.Black;
      WeeklyEveryNWeeksLabel2.Location = new Point( 171, 24 );
      WeeklyEveryNWeeksLabel2.Name = StringResolver.Lookup( -499764508 );
      WeeklyEveryNWeeksLabel2.Size = new Size( 77, 19 );
      WeeklyEveryNWeeksLabel2.TabIndex = 16;
      WeeklyEveryNWeeksLabel2.Text = StringResolver.Lookup( -499764606 );
      WeeklyEveryNWeeksLabel2.TextAlign = ContentAlignment.MiddleLeft;
      WeeklyEveryNWeeksLabel2.Visible = false;
      //
      // WeeklyEveryNWeeksParam1Textbox
      //
      WeeklyEveryNWeeksParam1Textbox.AutoDisplayScrollBars = false;
      WeeklyEveryNWeeksParam1Textbox.BorderStyle = BorderStyle.FixedSingle;
      WeeklyEveryNWeeksParam1Textbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyEveryNWeeksParam1Textbox.ForeColor = Color.Black;
      WeeklyEveryNWeeksParam1Textbox.InputType = InputTypeEnum.Integer;
      WeeklyEveryNWeeksParam1Textbox.Location = new Point( 130, 21 );
      WeeklyEveryNWeeksParam1Textbox.Margin = new Padding( 0 );
      WeeklyEveryNWeeksParam1Textbox.Name = StringResolver.Lookup( -499764556 );
      WeeklyEveryNWeeksParam1Textbox.Size = new Size( 31, 25 );
      WeeklyEveryNWeeksParam1Textbox.TabIndex = 15;
      WeeklyEveryNWeeksParam1Textbox.TextAlign = HorizontalAlignment.Center;
      WeeklyEveryNWeeksParam1Textbox.Visible = false;
      //
      // WeeklyEveryNWeeksLabel1
      //
      WeeklyEveryNWeeksLabel1.AutoSize = true;
      WeeklyEveryNWeeksLabel1.BackColor = Color.Transparent;
      WeeklyEveryNWeeksLabel1.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyEveryNWeeksLabel1.FontStyle = FontStyleEnum.Regular;
      WeeklyEveryNWeeksLabel1.ForeColor = Color.Black;
      WeeklyEveryNWeeksLabel1.Location = new Point( 30, 24 );
      WeeklyEveryNWeeksLabel1.Name = StringResolver.Lookup( -499763875 );
      WeeklyEveryNWeeksLabel1.Size = new Size( 83, 19 );
      WeeklyEveryNWeeksLabel1.TabIndex = 14;
      WeeklyEveryNWeeksLabel1.Text = StringResolver.Lookup( -499763845 );
      WeeklyEveryNWeeksLabel1.TextAlign = ContentAlignment.MiddleRight;
      WeeklyEveryNWeeksLabel1.Visible = false;
      //
      // WeeklyThursdayCheckBox
      //
      WeeklyThursdayCheckBox.AutoSize = true;
      WeeklyThursdayCheckBox.BackColor = Color.Transparent;
      WeeklyThursdayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklyThursdayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklyThursdayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklyThursdayCheckBox.ForeColor = Color.Black;
      WeeklyThursdayCheckBox.Location = new Point( 10, 111 );
      WeeklyThursdayCheckBox.Margin = new Padding( 0 );
      WeeklyThursdayCheckBox.Name = StringResolver.Lookup( -499763860 );
      WeeklyThursdayCheckBox.Size = new Size( 12, 11 );
      WeeklyThursdayCheckBox.TabIndex = 3;
      WeeklyThursdayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklyMondayCheckBox
      //
      WeeklyMondayCheckBox.AutoSize = true;
      WeeklyMondayCheckBox.BackColor = Color.Transparent;
      WeeklyMondayCheckBox.CheckAlign = ContentAlignment.MiddleCenter;
      WeeklyMondayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklyMondayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklyMondayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklyMondayCheckBox.ForeColor = Color.Black;
      WeeklyMondayCheckBox.Location = new Point( 139, 69 );
      WeeklyMondayCheckBox.Margin = new Padding( 0 );
      WeeklyMondayCheckBox.Name = StringResolver.Lookup( -499763957 );
      WeeklyMondayCheckBox.Size = new Size( 12, 11 );
      WeeklyMondayCheckBox.TabIndex = 0;
      WeeklyMondayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklyFridayCheckBox
      //
      WeeklyFridayCheckBox.AutoSize = true;
      WeeklyFridayCheckBox.BackColor = Color.Transparent;
      WeeklyFridayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklyFridayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklyFridayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklyFridayCheckBox.ForeColor = Color.Black;
      WeeklyFridayCheckBox.Location = new Point( 139, 111 );
      WeeklyFridayCheckBox.Margin = new Padding( 0 );
      WeeklyFridayCheckBox.Name = StringResolver.Lookup( -499763932 );
      WeeklyFridayCheckBox.Size = new Size( 12, 11 );
      WeeklyFridayCheckBox.TabIndex = 4;
      WeeklyFridayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklyMondayLabel
      //
      WeeklyMondayLabel.AutoSize = true;
      WeeklyMondayLabel.BackColor = Color.Transparent;
      WeeklyMondayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyMondayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklyMondayLabel.ForeColor = Color.Black;
      WeeklyMondayLabel.Location = new Point( 159, 65 );
      WeeklyMondayLabel.Name = StringResolver.Lookup( -499763775 );
      WeeklyMondayLabel.Size = new Size( 60, 19 );
      WeeklyMondayLabel.TabIndex = 7;
      WeeklyMondayLabel.Text = StringResolver.Lookup( -499763719 );
      //
      // WeeklySaturdayCheckBox
      //
      WeeklySaturdayCheckBox.AutoSize = true;
      WeeklySaturdayCheckBox.BackColor = Color.Transparent;
      WeeklySaturdayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklySaturdayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklySaturdayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklySaturdayCheckBox.ForeColor = Color.Black;
      WeeklySaturdayCheckBox.Location = new Point( 268, 111 );
      WeeklySaturdayCheckBox.Margin = new Padding( 0 );
      WeeklySaturdayCheckBox.Name = StringResolver.Lookup( -499763740 );
      WeeklySaturdayCheckBox.Size = new Size( 12, 11 );
      WeeklySaturdayCheckBox.TabIndex = 5;
      WeeklySaturdayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklyTuesdayCheckBox
      //
      WeeklyTuesdayCheckBox.AutoSize = true;
      WeeklyTuesdayCheckBox.BackColor = Color.Transparent;
      WeeklyTuesdayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklyTuesdayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklyTuesdayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklyTuesdayCheckBox.ForeColor = Color.Black;
      WeeklyTuesdayCheckBox.Location = new Point( 268, 69 );
      WeeklyTuesdayCheckBox.Margin = new Padding( 0 );
      WeeklyTuesdayCheckBox.Name = StringResolver.Lookup( -499763837 );
      WeeklyTuesdayCheckBox.Size = new Size( 12, 11 );
      WeeklyTuesdayCheckBox.TabIndex = 1;
      WeeklyTuesdayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklySundayCheckBox
      //
      WeeklySundayCheckBox.AutoSize = true;
      WeeklySundayCheckBox.BackColor = Color.Transparent;
      WeeklySundayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklySundayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklySundayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklySundayCheckBox.ForeColor = Color.Black;
      WeeklySundayCheckBox.Location = new Point( 10, 69 );
      WeeklySundayCheckBox.Margin = new Padding( 0 );
      WeeklySundayCheckBox.Name = StringResolver.Lookup( -499763777 );
      WeeklySundayCheckBox.Size = new Size( 12, 11 );
      WeeklySundayCheckBox.TabIndex = 6;
      WeeklySundayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklyWednesdayLabel
      //
      WeeklyWednesdayLabel.AutoSize = true;
      WeeklyWednesdayLabel.BackColor = Color.Transparent;
      WeeklyWednesdayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyWednesdayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklyWednesdayLabel.ForeColor = Color.Black;
      WeeklyWednesdayLabel.Location = new Point( 417, 65 );
      WeeklyWednesdayLabel.Name = StringResolver.Lookup( -499764136 );
      WeeklyWednesdayLabel.Size = new Size( 79, 19 );
      WeeklyWednesdayLabel.TabIndex = 9;
      WeeklyWednesdayLabel.Text = StringResolver.Lookup( -499764107 );
      //
      // WeeklyThursdayLabel
      //
      WeeklyThursdayLabel.AutoSize = true;
      WeeklyThursdayLabel.BackColor = Color.Transparent;
      WeeklyThursdayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyThursdayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklyThursdayLabel.ForeColor = Color.Black;
      WeeklyThursdayLabel.Location = new Point( 30, 107 );
      WeeklyThursdayLabel.Name = StringResolver.Lookup( -499764123 );
      WeeklyThursdayLabel.Size = new Size( 65, 19 );
      WeeklyThursdayLabel.TabIndex = 10;
      WeeklyThursdayLabel.Text = StringResolver.Lookup( -499764193 );
      //
      // WeeklyFridayLabel
      //
      WeeklyFridayLabel.AutoSize = true;
      WeeklyFridayLabel.BackColor = Color.Transparent;
      WeeklyFridayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyFridayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklyFridayLabel.ForeColor = Color.Black;
      WeeklyFridayLabel.Location = new Point( 159, 107 );
      WeeklyFridayLabel.Name = StringResolver.Lookup( -499764212 );
      WeeklyFridayLabel.Size = new Size( 46, 19 );
      WeeklyFridayLabel.TabIndex = 11;
      WeeklyFridayLabel.Text = StringResolver.Lookup( -499764188 );
      //
      // WeeklyWednesdayCheckBox
      //
      WeeklyWednesdayCheckBox.AutoSize = true;
      WeeklyWednesdayCheckBox.BackColor = Color.Transparent;
      WeeklyWednesdayCheckBox.FlatStyle = FlatStyle.Flat;
      WeeklyWednesdayCheckBox.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      WeeklyWednesdayCheckBox.FontStyle = FontStyleEnum.Large;
      WeeklyWednesdayCheckBox.ForeColor = Color.Black;
      WeeklyWednesdayCheckBox.Location = new Point( 397, 69 );
      WeeklyWednesdayCheckBox.Margin = new Padding( 0 );
      WeeklyWednesdayCheckBox.Name = StringResolver.Lookup( -499764013 );
      WeeklyWednesdayCheckBox.Size = new Size( 12, 11 );
      WeeklyWednesdayCheckBox.TabIndex = 2;
      WeeklyWednesdayCheckBox.UseVisualStyleBackColor = false;
      //
      // WeeklySaturdayLabel
      //
      WeeklySaturdayLabel.AutoSize = true;
      WeeklySaturdayLabel.BackColor = Color.Transparent;
      WeeklySaturdayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklySaturdayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklySaturdayLabel.ForeColor = Color.Black;
      WeeklySaturdayLabel.Location = new Point( 288, 107 );
      WeeklySaturdayLabel.Name = StringResolver.Lookup( -499763983 );
      WeeklySaturdayLabel.Size = new Size( 63, 19 );
      WeeklySaturdayLabel.TabIndex = 12;
      WeeklySaturdayLabel.Text = StringResolver.Lookup( -499763989 );
      //
      // WeeklyTuesdayLabel
      //
      WeeklyTuesdayLabel.AutoSize = true;
      WeeklyTuesdayLabel.BackColor = Color.Transparent;
      WeeklyTuesdayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklyTuesdayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklyTuesdayLabel.ForeColor = Color.Black;
      WeeklyTuesdayLabel.Location = new Point( 288, 65 );
      WeeklyTuesdayLabel.Name = StringResolver.Lookup( -499764072 );
      WeeklyTuesdayLabel.Size = new Size( 59, 19 );
      WeeklyTuesdayLabel.TabIndex = 8;
      WeeklyTuesdayLabel.Text = StringResolver.Lookup( -499764045 );
      //
      // WeeklySundayLabel
      //
      WeeklySundayLabel.AutoSize = true;
      WeeklySundayLabel.BackColor = Color.Transparent;
      WeeklySundayLabel.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      WeeklySundayLabel.FontStyle = FontStyleEnum.Regular;
      WeeklySundayLabel.ForeColor = Color.Black;
      WeeklySundayLabel.Location = new Point( 30, 65 );
      WeeklySundayLabel.Name = StringResolver.Lookup( -499764063 );
      WeeklySundayLabel.Size = new Size( 54, 19 );
      WeeklySundayLabel.TabIndex = 13;
      WeeklySundayLabel.Text = StringResolver.Lookup( -499763367 );
      //
      // OptionsParamsPanel2
      //
      OptionsParamsPanel2.Controls.Add( DailyEveryWorkingdayTextbox );
      OptionsParamsPanel2.Controls.Add( DailyEveryNDaysParam2Textbox );
      OptionsParamsPanel2.Controls.Add( EveryRepetitionFrequencyNDayRadioButton );
      OptionsParamsPanel2.Controls.Add( EveryRepetitionFrequencyDayRadioButton );
      OptionsParamsPanel2.Controls.Add( DailyEveryNDaysTextbox3 );
      OptionsParamsPanel2.Controls.Add( DailyEveryNDaysParam1Textbox );
      OptionsParamsPanel2.Controls.Add( DailyEveryNDaysTextbox1 );
      OptionsParamsPanel2.Dock = DockStyle.Fill;
      OptionsParamsPanel2.Location = new Point( 0, 0 );
      OptionsParamsPanel2.Margin = new Padding( 3, 4, 3, 4 );
      OptionsParamsPanel2.Name = StringResolver.Lookup( -499763388 );
      OptionsParamsPanel2.Size = new Size( 582, 170 );
      OptionsParamsPanel2.TabIndex = 0;
      //
      // DailyEveryWorkingdayTextbox
      //
      DailyEveryWorkingdayTextbox.AutoDisplayScrollBars = false;
      DailyEveryWorkingdayTextbox.BorderStyle = BorderStyle.None;
      DailyEveryWorkingdayTextbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      DailyEveryWorkingdayTextbox.ForeColor = Color.Black;
      DailyEveryWorkingdayTextbox.Location = new Point( 36, 47 );
      DailyEveryWorkingdayTextbox.Margin = new Padding( 0 );
      DailyEveryWorkingdayTextbox.Name = StringResolver.Lookup( -499763339 );
      DailyEveryWorkingdayTextbox.ReadOnly = true;
      DailyEveryWorkingdayTextbox.Size = new Size( 132, 18 );
      DailyEveryWorkingdayTextbox.TabIndex = 2;
      DailyEveryWorkingdayTextbox.Text = StringResolver.Lookup( -499763433 );
      //
      // DailyEveryNDaysParam2Textbox
      //
      DailyEveryNDaysParam2Textbox.AutoDisplayScrollBars = false;
      DailyEveryNDaysParam2Textbox.BorderStyle = BorderStyle.FixedSingle;
      DailyEveryNDaysParam2Textbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      DailyEveryNDaysParam2Textbox.ForeColor = Color.Black;
      DailyEveryNDaysParam2Textbox.InputType = InputTypeEnum.Integer;
      DailyEveryNDaysParam2Textbox.Location = new Point( 365, 7 );
      DailyEveryNDaysParam2Textbox.Margin = new Padding( 0 );
      DailyEveryNDaysParam2Textbox.Name = StringResolver.Lookup( -499763441 );
      DailyEveryNDaysParam2Textbox.Size = new Size( 31, 25 );
      DailyEveryNDaysParam2Textbox.TabIndex = 5;
      DailyEveryNDaysParam2Textbox.TextAlign = HorizontalAlignment.Center;
      //
      // EveryRepetitionFrequencyNDayRadioButton
      //
      EveryRepetitionFrequencyNDayRadioButton.AutoSize = true;
      EveryRepetitionFrequencyNDayRadioButton.BackColor = Color.Transparent;
      EveryRepetitionFrequencyNDayRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
      EveryRepetitionFrequencyNDayRadioButton.Checked = true;
      EveryRepetitionFrequencyNDayRadioButton.FlatStyle = FlatStyle.Flat;
      EveryRepetitionFrequencyNDayRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      EveryRepetitionFrequencyNDayRadioButton.FontStyle = FontStyleEnum.Regular;
      EveryRepetitionFrequencyNDayRadioButton.ForeColor = Color.Black;
      EveryRepetitionFrequencyNDayRadioButton.Location = new Point( 12, 14 );
      EveryRepetitionFrequencyNDayRadioButton.Margin = new Padding( 0 );
      EveryRepetitionFrequencyNDayRadioButton.Name = StringResolver.Lookup( -499763248 );
      EveryRepetitionFrequencyNDayRadioButton.Size = new Size( 13, 12 );
      EveryRepetitionFrequencyNDayRadioButton.TabIndex = 0;
      EveryRepetitionFrequencyNDayRadioButton.TabStop = true;
      EveryRepetitionFrequencyNDayRadioButton.UseVisualStyleBackColor = false;
      //
      // EveryRepetitionFrequencyDayRadioButton
      //
      EveryRepetitionFrequencyDayRadioButton.AutoSize = true;
      EveryRepetitionFrequencyDayRadioButton.BackColor = Color.Transparent;
      EveryRepetitionFrequencyDayRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
      EveryRepetitionFrequencyDayRadioButton.FlatStyle = FlatStyle.Flat;
      EveryRepetitionFrequencyDayRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      EveryRepetitionFrequencyDayRadioButton.FontStyle = FontStyleEnum.Large;
      EveryRepetitionFrequencyDayRadioButton.ForeColor = Color.Black;
      EveryRepetitionFrequencyDayRadioButton.Location = new Point( 12, 51 );
      EveryRepetitionFrequencyDayRadioButton.Margin = new Padding( 0 );
      EveryRepetitionFrequencyDayRadioButton.Name = StringResolver.Lookup( -499763256 );
      EveryRepetitionFrequencyDayRadioButton.Size = new Size( 13, 12 );
      EveryRepetitionFrequencyDayRadioButton.TabIndex = 0;
      EveryRepetitionFrequencyDayRadioButton.UseVisualStyleBackColor = false;
      //
      // DailyEveryNDaysTextbox3
      //
      DailyEveryNDaysTextbox3.AutoDisplayScrollBars = false;
      DailyEveryNDaysTextbox3.BorderStyle = BorderStyle.None;
      DailyEveryNDaysTextbox3.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      DailyEveryNDaysTextbox3.ForeColor = Color.Black;
      DailyEveryNDaysTextbox3.Location = new Point( 124, 10 );
      DailyEveryNDaysTextbox3.Margin = new Padding( 0 );
      DailyEveryNDaysTextbox3.Name = StringResolver.Lookup( -499763232 );
      DailyEveryNDaysTextbox3.ReadOnly = true;
      DailyEveryNDaysTextbox3.Size = new Size( 205, 18 );
      DailyEveryNDaysTextbox3.TabIndex = 3;
      DailyEveryNDaysTextbox3.Text = StringResolver.Lookup( -499763298 );
      //
      // DailyEveryNDaysParam1Textbox
      //
      DailyEveryNDaysParam1Textbox.AutoDisplayScrollBars = false;
      DailyEveryNDaysParam1Textbox.BorderStyle = BorderStyle.FixedSingle;
      DailyEveryNDaysParam1Textbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      DailyEveryNDaysParam1Textbox.ForeColor = Color.Black;
      DailyEveryNDaysParam1Textbox.InputType = InputTypeEnum.Integer;
      DailyEveryNDaysParam1Textbox.Location = new Point( 83, 7 );
      DailyEveryNDaysParam1Textbox.Margin = new Padding( 0 );
      DailyEveryNDaysParam1Textbox.Name = StringResolver.Lookup( -499763287 );
      DailyEveryNDaysParam1Textbox.Size = new Size( 31, 25 );
      DailyEveryNDaysParam1Textbox.TabIndex = 3;
      DailyEveryNDaysParam1Textbox.TextAlign = HorizontalAlignment.Center;
      //
      // DailyEveryNDaysTextbox1
      //
      DailyEveryNDaysTextbox1.AutoDisplayScrollBars = false;
      DailyEveryNDaysTextbox1.BorderStyle = BorderStyle.None;
      DailyEveryNDaysTextbox1.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      DailyEveryNDaysTextbox1.ForeColor = Color.Black;
      DailyEveryNDaysTextbox1.Location = new Point( 36, 10 );
      DailyEveryNDaysTextbox1.Margin = new Padding( 0 );
      DailyEveryNDaysTextbox1.Name = StringResolver.Lookup( -499763638 );
      DailyEveryNDaysTextbox1.ReadOnly = true;
      DailyEveryNDaysTextbox1.Size = new Size( 47, 18 );
      DailyEveryNDaysTextbox1.TabIndex = 3;
      DailyEveryNDaysTextbox1.Text = StringResolver.Lookup( -499763608 );
      //
      // ScheduleExpireParamsPanel4
      //
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsDayComboBox );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyEveryNthDayOfEveryNthMonthTextBox3 );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsTextBox3 );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsComboBox );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyEveryNDayOfEveryNMonthRadioButton );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsTextBox1 );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyEveryNthDayOfEveryNthMonthParam2Textbox );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsRadioButton );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyEveryNthDayOfEveryNthMonthTextBox2 );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsParam3Textbox );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyEveryNthDayOfEveryNthMonthTextBox1 );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyTheNthXOfEveryNMonthsTextBox2 );
      ScheduleExpireParamsPanel4.Controls.Add( MonthlyEveryNthDayOfEveryNthMonthParam1Textbox );
      ScheduleExpireParamsPanel4.Dock = DockStyle.Fill;
      ScheduleExpireParamsPanel4.Location = new Point( 0, 0 );
      ScheduleExpireParamsPanel4.Margin = new Padding( 3, 4, 3, 4 );
      ScheduleExpireParamsPanel4.Name = StringResolver.Lookup( -499763692 );
      ScheduleExpireParamsPanel4.Size = new Size( 582, 170 );
      ScheduleExpireParamsPanel4.TabIndex = 2;
      //
      // MonthlyTheNthXOfEveryNMonthsDayComboBox
      //
      MonthlyTheNthXOfEveryNMonthsDayComboBox.BackColor = SystemColors.Window;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.DrawMode = DrawMode.OwnerDrawFixed;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyTheNthXOfEveryNMonthsDayComboBox.FontStyle = FontStyleEnum.Regular;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.FormattingEnabled = true;
      MonthlyTheNthXOfEveryNMonthsDayComboBox.Location = new Point( 163, 50 );
      MonthlyTheNthXOfEveryNMonthsDayComboBox.Margin = new Padding( 0 );
      MonthlyTheNthXOfEveryNMonthsDayComboBox.Name = StringResolver.Lookup( -499763705 );
      MonthlyTheNthXOfEveryNMonthsDayComboBox.Size = new Size( 126, 26 );
      MonthlyTheNthXOfEveryNMonthsDayComboBox.TabIndex = 3;
      //
      // MonthlyEveryNthDayOfEveryNthMonthTextBox3
      //
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.AutoDisplayScrollBars = false;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.BackColor = SystemColors.Window;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.BorderStyle = BorderStyle.None;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.ForeColor = Color.Black;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Location = new Point( 212, 7 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Margin = new Padding( 6, 0, 6, 0 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Name = StringResolver.Lookup( -499763501 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.ReadOnly = true;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Size = new Size( 328, 18 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.TabIndex = 8;
      MonthlyEveryNthDayOfEveryNthMonthTextBox3.Text = StringResolver.Lookup( -499763485 );
      //
      // MonthlyTheNthXOfEveryNMonthsTextBox3
      //
      MonthlyTheNthXOfEveryNMonthsTextBox3.AutoDisplayScrollBars = false;
      MonthlyTheNthXOfEveryNMonthsTextBox3.BackColor = SystemColors.Window;
      MonthlyTheNthXOfEveryNMonthsTextBox3.BorderStyle = BorderStyle.None;
      MonthlyTheNthXOfEveryNMonthsTextBox3.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyTheNthXOfEveryNMonthsTextBox3.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsTextBox3.Location = new Point( 402, 54 );
      MonthlyTheNthXOfEveryNMonthsTextBox3.Margin = new Padding( 6, 0, 6, 0 );
      MonthlyTheNthXOfEveryNMonthsTextBox3.Name = StringResolver.Lookup( -499763568 );
      MonthlyTheNthXOfEveryNMonthsTextBox3.ReadOnly = true;
      MonthlyTheNthXOfEveryNMonthsTextBox3.Size = new Size( 154, 18 );
      MonthlyTheNthXOfEveryNMonthsTextBox3.TabIndex = 8;
      MonthlyTheNthXOfEveryNMonthsTextBox3.Text = StringResolver.Lookup( -499763485 );
      //
      // MonthlyTheNthXOfEveryNMonthsComboBox
      //
      MonthlyTheNthXOfEveryNMonthsComboBox.BackColor = SystemColors.Window;
      MonthlyTheNthXOfEveryNMonthsComboBox.DrawMode = DrawMode.OwnerDrawFixed;
      MonthlyTheNthXOfEveryNMonthsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      MonthlyTheNthXOfEveryNMonthsComboBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyTheNthXOfEveryNMonthsComboBox.FontStyle = FontStyleEnum.Regular;
      MonthlyTheNthXOfEveryNMonthsComboBox.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsComboBox.FormattingEnabled = true;
      MonthlyTheNthXOfEveryNMonthsComboBox.Location = new Point( 69, 50 );
      MonthlyTheNthXOfEveryNMonthsComboBox.Margin = new Padding( 0 );
      MonthlyTheNthXOfEveryNMonthsComboBox.Name = StringResolver.Lookup( -499763523 );
      MonthlyTheNthXOfEveryNMonthsComboBox.Size = new Size( 94, 26 );
      MonthlyTheNthXOfEveryNMonthsComboBox.TabIndex = 2;
      //
      // MonthlyEveryNDayOfEveryNMonthRadioButton
      //
      MonthlyEveryNDayOfEveryNMonthRadioButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      MonthlyEveryNDayOfEveryNMonthRadioButton.AutoSize = true;
      MonthlyEveryNDayOfEveryNMonthRadioButton.BackColor = Color.Transparent;
      MonthlyEveryNDayOfEveryNMonthRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
      MonthlyEveryNDayOfEveryNMonthRadioButton.Checked = true;
      MonthlyEveryNDayOfEveryNMonthRadioButton.FlatStyle = FlatStyle.Flat;
      MonthlyEveryNDayOfEveryNMonthRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      MonthlyEveryNDayOfEveryNMonthRadioButton.FontStyle = FontStyleEnum.Large;
      MonthlyEveryNDayOfEveryNMonthRadioButton.ForeColor = Color.Black;
      MonthlyEveryNDayOfEveryNMonthRadioButton.Location = new Point( 12, 10 );
      MonthlyEveryNDayOfEveryNMonthRadioButton.Margin = new Padding( 0 );
      MonthlyEveryNDayOfEveryNMonthRadioButton.Name = StringResolver.Lookup( -499775159 );
      MonthlyEveryNDayOfEveryNMonthRadioButton.Size = new Size( 13, 12 );
      MonthlyEveryNDayOfEveryNMonthRadioButton.TabIndex = 0;
      MonthlyEveryNDayOfEveryNMonthRadioButton.TabStop = true;
      MonthlyEveryNDayOfEveryNMonthRadioButton.UseVisualStyleBackColor = false;
      //
      // MonthlyTheNthXOfEveryNMonthsTextBox1
      //
      MonthlyTheNthXOfEveryNMonthsTextBox1.AutoDisplayScrollBars = false;
      MonthlyTheNthXOfEveryNMonthsTextBox1.BorderStyle = BorderStyle.None;
      MonthlyTheNthXOfEveryNMonthsTextBox1.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyTheNthXOfEveryNMonthsTextBox1.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsTextBox1.Location = new Point( 30, 54 );
      MonthlyTheNthXOfEveryNMonthsTextBox1.Margin = new Padding( 0 );
      MonthlyTheNthXOfEveryNMonthsTextBox1.Name = StringResolver.Lookup( -499775133 );
      MonthlyTheNthXOfEveryNMonthsTextBox1.ReadOnly = true;
      MonthlyTheNthXOfEveryNMonthsTextBox1.Size = new Size( 29, 18 );
      MonthlyTheNthXOfEveryNMonthsTextBox1.TabIndex = 6;
      MonthlyTheNthXOfEveryNMonthsTextBox1.Text = StringResolver.Lookup( -499775220 );
      //
      // MonthlyEveryNthDayOfEveryNthMonthParam2Textbox
      //
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.AutoDisplayScrollBars = false;
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.BorderStyle = BorderStyle.FixedSingle;
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.ForeColor = Color.Black;
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.InputType = InputTypeEnum.Integer;
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Location = new Point( 175, 4 );
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Margin = new Padding( 0 );
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Name = StringResolver.Lookup( -499775178 );
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.Size = new Size( 31, 25 );
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.TabIndex = 5;
      MonthlyEveryNthDayOfEveryNthMonthParam2Textbox.TextAlign = HorizontalAlignment.Center;
      //
      // MonthlyTheNthXOfEveryNMonthsRadioButton
      //
      MonthlyTheNthXOfEveryNMonthsRadioButton.AutoSize = true;
      MonthlyTheNthXOfEveryNMonthsRadioButton.BackColor = Color.Transparent;
      MonthlyTheNthXOfEveryNMonthsRadioButton.CheckAlign = ContentAlignment.MiddleCenter;
      MonthlyTheNthXOfEveryNMonthsRadioButton.FlatStyle = FlatStyle.Flat;
      MonthlyTheNthXOfEveryNMonthsRadioButton.Font = new Font( StringResolver.Lookup( -499767049 ), 12f );
      MonthlyTheNthXOfEveryNMonthsRadioButton.FontStyle = FontStyleEnum.Large;
      MonthlyTheNthXOfEveryNMonthsRadioButton.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsRadioButton.Location = new Point( 12, 58 );
      MonthlyTheNthXOfEveryNMonthsRadioButton.Margin = new Padding( 0 );
      MonthlyTheNthXOfEveryNMonthsRadioButton.Name = StringResolver.Lookup( -499775011 );
      MonthlyTheNthXOfEveryNMonthsRadioButton.Size = new Size( 13, 12 );
      MonthlyTheNthXOfEveryNMonthsRadioButton.TabIndex = 0;
      MonthlyTheNthXOfEveryNMonthsRadioButton.UseVisualStyleBackColor = false;
      //
      // MonthlyEveryNthDayOfEveryNthMonthTextBox2
      //
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.AutoDisplayScrollBars = false;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.BackColor = SystemColors.Window;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.BorderStyle = BorderStyle.None;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.ForeColor = Color.Black;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Location = new Point( 106, 7 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Margin = new Padding( 6, 0, 6, 0 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Name = StringResolver.Lookup( -499774985 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.ReadOnly = true;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Size = new Size( 63, 18 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.TabIndex = 7;
      MonthlyEveryNthDayOfEveryNthMonthTextBox2.Text = StringResolver.Lookup( -499775097 );
      //
      // MonthlyTheNthXOfEveryNMonthsParam3Textbox
      //
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.AutoDisplayScrollBars = false;
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.BorderStyle = BorderStyle.FixedSingle;
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.InputType = InputTypeEnum.Integer;
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.Location = new Point( 365, 50 );
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.Margin = new Padding( 0 );
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.Name = StringResolver.Lookup( -499775052 );
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.Size = new Size( 31, 25 );
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.TabIndex = 6;
      MonthlyTheNthXOfEveryNMonthsParam3Textbox.TextAlign = HorizontalAlignment.Center;
      //
      // MonthlyEveryNthDayOfEveryNthMonthTextBox1
      //
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.AutoDisplayScrollBars = false;
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.BorderStyle = BorderStyle.None;
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.ForeColor = Color.Black;
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Location = new Point( 30, 7 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Margin = new Padding( 0 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Name = StringResolver.Lookup( -499775424 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.ReadOnly = true;
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Size = new Size( 29, 18 );
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.TabIndex = 6;
      MonthlyEveryNthDayOfEveryNthMonthTextBox1.Text = StringResolver.Lookup( -499775472 );
      //
      // MonthlyTheNthXOfEveryNMonthsTextBox2
      //
      MonthlyTheNthXOfEveryNMonthsTextBox2.AutoDisplayScrollBars = false;
      MonthlyTheNthXOfEveryNMonthsTextBox2.BackColor = SystemColors.Window;
      MonthlyTheNthXOfEveryNMonthsTextBox2.BorderStyle = BorderStyle.None;
      MonthlyTheNthXOfEveryNMonthsTextBox2.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyTheNthXOfEveryNMonthsTextBox2.ForeColor = Color.Black;
      MonthlyTheNthXOfEveryNMonthsTextBox2.Location = new Point( 296, 54 );
      MonthlyTheNthXOfEveryNMonthsTextBox2.Margin = new Padding( 6, 0, 6, 0 );
      MonthlyTheNthXOfEveryNMonthsTextBox2.Name = StringResolver.Lookup( -499775462 );
      MonthlyTheNthXOfEveryNMonthsTextBox2.ReadOnly = true;
      MonthlyTheNthXOfEveryNMonthsTextBox2.Size = new Size( 63, 18 );
      MonthlyTheNthXOfEveryNMonthsTextBox2.TabIndex = 7;
      MonthlyTheNthXOfEveryNMonthsTextBox2.Text = StringResolver.Lookup( -499775097 );
      //
      // MonthlyEveryNthDayOfEveryNthMonthParam1Textbox
      //
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.AutoDisplayScrollBars = false;
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.BorderStyle = BorderStyle.FixedSingle;
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.ForeColor = Color.Black;
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.InputType = InputTypeEnum.Integer;
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Location = new Point( 69, 4 );
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Margin = new Padding( 0 );
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Name = StringResolver.Lookup( -499775449 );
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.Size = new Size( 31, 25 );
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.TabIndex = 4;
      MonthlyEveryNthDayOfEveryNthMonthParam1Textbox.TextAlign = HorizontalAlignment.Center;
      //
      // ScheduleBoundryStartPanel
      //
      ScheduleBoundryStartPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      ScheduleBoundryStartPanel.Controls.Add( ScheduleStartTimeTextBox );
      ScheduleBoundryStartPanel.Controls.Add( ScheduleStartLabelTextBox );
      ScheduleBoundryStartPanel.Controls.Add( ScheduleStartDateTextBox );
      ScheduleBoundryStartPanel.Location = new Point( 128, 4 );
      ScheduleBoundryStartPanel.Margin = new Padding( 3, 4, 3, 4 );
      ScheduleBoundryStartPanel.Name = StringResolver.Lookup( -499775286 );
      ScheduleBoundryStartPanel.Size = new Size( 582, 31 );
      ScheduleBoundryStartPanel.TabIndex = 0;
      //
      // ScheduleStartTimeTextBox
      //
      ScheduleStartTimeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      ScheduleStartTimeTextBox.CustomFormat = null;
      ScheduleStartTimeTextBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ScheduleStartTimeTextBox.ForeColor = Color.Black;
      ScheduleStartTimeTextBox.Format = DateTimePickerFormat.Time;
      ScheduleStartTimeTextBox.Location = new Point( 517, 0 );
      ScheduleStartTimeTextBox.Margin = new Padding( 0 );
      ScheduleStartTimeTextBox.Name = StringResolver.Lookup( -499775264 );
      ScheduleStartTimeTextBox.ShowUpDown = true;
      ScheduleStartTimeTextBox.Size = new Size( 65, 27 );
      ScheduleStartTimeTextBox.TabIndex = 2;
      ScheduleStartTimeTextBox.Value = new DateTime( 2016, 5, 30, 0, 0, 0, 0 );
      //
      // ScheduleStartLabelTextBox
      //
      ScheduleStartLabelTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      ScheduleStartLabelTextBox.AutoDisplayScrollBars = false;
      ScheduleStartLabelTextBox.BorderStyle = BorderStyle.None;
      ScheduleStartLabelTextBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ScheduleStartLabelTextBox.ForeColor = Color.Black;
      ScheduleStartLabelTextBox.Location = new Point( 0, 4 );
      ScheduleStartLabelTextBox.Margin = new Padding( 0 );
      ScheduleStartLabelTextBox.Name = StringResolver.Lookup( -499775340 );
      ScheduleStartLabelTextBox.Size = new Size( 279, 18 );
      ScheduleStartLabelTextBox.TabIndex = 3;
      ScheduleStartLabelTextBox.Text = StringResolver.Lookup( -499775347 );
      ScheduleStartLabelTextBox.TextAlign = HorizontalAlignment.Right;
      //
      // ScheduleStartDateTextBox
      //
      ScheduleStartDateTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      ScheduleStartDateTextBox.CustomFormat = null;
      ScheduleStartDateTextBox.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ScheduleStartDateTextBox.ForeColor = Color.Black;
      ScheduleStartDateTextBox.Format = DateTimePickerFormat.Long;
      ScheduleStartDateTextBox.Location = new Point( 287, 0 );
      ScheduleStartDateTextBox.Margin = new Padding( 0 );
      ScheduleStartDateTextBox.Name = StringResolver.Lookup( -499775301 );
      ScheduleStartDateTextBox.ShowUpDown = false;
      ScheduleStartDateTextBox.Size = new Size( 226, 27 );
      ScheduleStartDateTextBox.TabIndex = 5;
      ScheduleStartDateTextBox.Value = new DateTime( 2016, 5, 30, 0, 0, 0, 0 );
      //
      // CancelButton
      //
      CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      CancelButton.FlatStyle = FlatStyle.Flat;
      CancelButton.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      CancelButton.ForeColor = Color.Black;
      CancelButton.Location = new Point( 596, 414 );
      CancelButton.Margin = new Padding( 3, 4, 3, 4 );
      CancelButton.Name = StringResolver.Lookup( -499761680 );
      CancelButton.Size = new Size( 120, 32 );
      CancelButton.TabIndex = 11;
      CancelButton.Text = StringResolver.Lookup( -499767119 );
      CancelButton.UseCompatibleTextRendering = true;
      CancelButton.UseVisualStyleBackColor = true;
      CancelButton.Click += new EventHandler( ScheduleConfigCancelButton_Click );
      //
      // OkButton
      //
      OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      OkButton.FlatStyle = FlatStyle.Flat;
      OkButton.Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      OkButton.ForeColor = Color.Black;
      OkButton.Location = new Point( 470, 414 );
      OkButton.Margin = new Padding( 3, 4, 3, 4 );
      OkButton.Name = StringResolver.Lookup( -499761696 );
      OkButton.Size = new Size( 120, 32 );
      OkButton.TabIndex = 9;
      OkButton.Text = StringResolver.Lookup( -499761684 );
      OkButton.UseCompatibleTextRendering = true;
      OkButton.UseVisualStyleBackColor = true;
      OkButton.Click += new EventHandler( ScheduleConfigOkButton_Click );
      //
      // ScheduleTriggerControl
      //
      AutoScaleDimensions = new SizeF( 7f, 17f );
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add( MainPanel );
      Font = new Font( StringResolver.Lookup( -499767049 ), 10f );
      ForeColor = Color.Black;
      Margin = new Padding( 3, 4, 3, 4 );
      Name = StringResolver.Lookup( -499775313 );
      Size = new Size( 720, 450 );
      MainPanel.ResumeLayout( false );
      ContentPanel.ResumeLayout( false );
      ScheduleBoundryEndPanel.ResumeLayout( false );
      ScheduleBoundryEndPanel.PerformLayout();
      RecurrencePatternPanel.ResumeLayout( false );
      RecurrencePatternPanel.PerformLayout();
      OptionsParamsPanel.ResumeLayout( false );
      OptionsParamsPanel1.ResumeLayout( false );
      OptionsParamsPanel1.PerformLayout();
      OptionsParamsPanel2.ResumeLayout( false );
      OptionsParamsPanel2.PerformLayout();
      ScheduleExpireParamsPanel4.ResumeLayout( false );
      ScheduleExpireParamsPanel4.PerformLayout();
      ScheduleBoundryStartPanel.ResumeLayout( false );
      ScheduleBoundryStartPanel.PerformLayout();
      ResumeLayout( false );
    }

    #endregion
  }
}
