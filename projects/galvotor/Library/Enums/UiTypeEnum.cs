/*
 * Numbers each UI element kind in ranges: 500s for forms, panels and layout descriptors, 1000s for
 * controls, 1100 for a test control, 1500s for action, column, data source, parameter, role and
 * script descriptors, and 2000s for collections and menu items. IDefinition reports one of these
 * through IDefinitionType. Every member has an explicit value, so reordering the lines changes no
 * number.
 */
namespace galvotor.Library.Enums
{
    public enum UiTypeEnum
    {
        BaseForm = 500,
        BodyDescriptor = 501,
        ButtonGroup = 502,
        EditForm = 503,
        GroupDescriptor = 504,
        HomeGroupDescriptor = 505,
        Layout5Descriptor = 506,
        MenuContainer = 507,
        MultiPanel = 508,
        MultiPanelPanel = 509,
        Panel = 510,
        PanelHolder = 511,
        RepetitiveControlGroupDescriptor = 512,


        /// <summary>
        /// Controls run one by one from 1000 to 1044; an unvalued member added after
        /// DataGridPushControl would take 1045, one more than the member before it.
        /// </summary>
        ActionControl = 1000,
        BaseControl = 1001,
        ButtonControl = 1002,
        CheckBoxControl = 1003,
        CheckboxGrid = 1004,
        ColorBoxControl = 1005,
        DataGridControl = 1006,
        DataGridLookupControl = 1007,
        DateBoxControl = 1008,
        DropDownButtonControl = 1009,
        FileControl = 1010,
        GridButtonControl = 1011,
        GridColumnActionControl = 1012,
        GridSeperatorButtonControl = 1013,
        HtmlControl = 1014,
        LabelControl = 1015,
        LinkControl = 1016,
        LookupControl = 1017,
        MemoBoxControl = 1018,
        MenuControl = 1019,
        MenuItemControl = 1020,
        MultiSelectControl = 1021,
        NumberBoxControl = 1022,
        PasswordControl = 1023,
        RadioGroupControl = 1024,
        ReportDesignerDescriptor = 1025,
        SchedulerActionControl = 1026,
        SchedulerButtonControl = 1027,
        SchedulerControl = 1028,
        SelectBoxControl = 1029,
        SettingsControl = 1030,
        TextBoxControl = 1031,
        TreeControl = 1032,
        TreeListButtonControl = 1033,
        TreeListColumnActionControl = 1034,
        TreeListControl = 1035,
        WizardControl = 1036,
        WizardLinkControl = 1037,
        ClientSideUserControl = 1038,
        ImageControl = 1039,
        DataGridMultiLevelControl = 1040,
        FileManagerControl = 1041,
        TypeParserControl = 1042,
        ObjectHolderControl = 1043,
        DataGridPushControl = 1044,

        /// <summary>
        /// TestControl stands alone at 1100, outside the control run.
        /// </summary>
        TestControl = 1100,

        ActionDescriptor = 1500,
        DataGridColumnDescription = 1501,
        DataSourceDescriptor = 1502,
        ListOfParameterDescriptors = 1503,
        ListParameterDescriptor = 1504,
        /// <summary>
        /// 1505 is skipped here, and ParameterDescriptor goes on at 1507.
        /// </summary>
        MessageDataGridColumnDescription = 1506,
        ParameterDescriptor = 1507,
        RolesDescriptor = 1508,
        ScriptDescriptor = 1509,

        /// <summary>
        /// Collections and menu items start at 2000.
        /// </summary>
        ControlCollection = 2000,
        NavigationMenuItem = 2001
    }
}
