/*
 * Holds the chart and workspace chosen from saved charts as two nested settings objects created in
 * the constructor. The outer properties expose those objects, but their setters ignore the value,
 * so callers change a selection by editing the nested objects' properties. PersistToG always reads
 * true, and ChartName reads through to the selected chart.
 */
using Talrotro.Util.Api.DataTypes;
using Talrotro.OfficeTools.DataModel.Basv;

namespace Talrotro.OfficeTools.DataModel.Charts
{
    public class SavedChartsModel : IChartsModel
    {
        #region Public Properties

        public class SelectedChart
        {
            /// <summary>
            /// Id starts at -1 and the name and override strings at empty; ChartType, the footer
            /// and auto-link strings stay null and OwnersUuid stays 0.
            /// </summary>
            public SelectedChart()
            {
                _chartId = -1;
                _chartName = "";
                _securityOverride = "";
                _themeOverrideOwnersUUID = "";
                _themeOverrideThemeID = "";
            }
            public int ChartId
            {
                get { return _chartId; }
                set { _chartId = value; }
            }

            public string ChartName
            {
                get { return _chartName; }
                set { _chartName = value; }
            }

            public string ChartType
            {
                get { return _chartType; }
                set { _chartType = value; }
            }

            public int OwnersUuid
            {
                get { return _ownersUuid; }
                set { _ownersUuid = value; }
            }

            public string SecurityOverride
            {
                get { return _securityOverride; }
                set { _securityOverride = value; }
            }

            public string ThemeOverrideOwnersUUID
            {
                get { return _themeOverrideOwnersUUID; }
                set { _themeOverrideOwnersUUID = value;  }
            }

            public string ThemeOverrideThemeID
            {
                get { return _themeOverrideThemeID; }
                set { _themeOverrideThemeID = value;  }
            }

            /// <summary>
            /// Held as a string, not a bool, and null until set.
            /// </summary>
            public string HideFooterText
            {
               get { return _hideFooterText; }
               set { _hideFooterText = value; }
            }

            public string HideFooterDate
            {
               get { return _hideFooterDate; }
               set { _hideFooterDate = value; }
            }
            
            public string AutoLinkSecurity
            {
                get { return _autoLinkSecurity; }
                set { _autoLinkSecurity = value; }
            }
            private int _chartId;
            private string _chartName;
            private string _chartType;
            private int _ownersUuid;
            private string _securityOverride;
            private string _themeOverrideOwnersUUID;
            private string _themeOverrideThemeID;
            private string _hideFooterText;
            private string _hideFooterDate;
            private string _autoLinkSecurity;
        }

        public class SelectedWorkspace
        {
            /// <summary>
            /// Id starts at -1 and the name at empty; membership type and shortcut stay null and
            /// WorkspaceUuid stays 0.
            /// </summary>
            public SelectedWorkspace()
            {
                _workspaceId = -1;
                _workspaceName = "";
            }

            public int WorkspaceId
            {
                get { return _workspaceId; }
                set { _workspaceId = value; }
            }

            public string WorkspaceName
            {
                get { return _workspaceName; }
                set { _workspaceName = value; }
            }

            public string WorkspaceMembershipType
            {
                get { return _workspaceMembershipType; }
                set { _workspaceMembershipType = value; }
            }

            public int WorkspaceUuid
            {
                get { return _workspaceUuid; }
                set { _workspaceUuid = value; }
            }

            public string WorkspaceShortcut
            {
                get { return _workspaceShortcut; }
                set { _workspaceShortcut = value; }
            }

            private int _workspaceId;
            private string _workspaceName;
            private string _workspaceMembershipType;
            private int _workspaceUuid;
            private string _workspaceShortcut;
        }

        public SavedChartsModel()
        {
            _selectedChart = new SelectedChart();
            _selectedWorkspace = new SelectedWorkspace();
        }

        /// <summary>
        /// The setter discards its value, so this always returns the object made in the
        /// constructor.
        /// </summary>
        public SelectedChart SelectedSavedChart
        {
            get { return _selectedChart; }
            set { }
        }

        public SelectedWorkspace SelectedSavedWorkspace
        {
            get { return _selectedWorkspace; }
            set { }
        }

        /// <summary>
        /// Always true; assignments have no effect.
        /// </summary>
        public bool PersistToG
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Reads the selected chart's name; set it through SelectedSavedChart.ChartName, since
        /// assigning here does nothing.
        /// </summary>
        public string ChartName
        {
            get { return _selectedChart.ChartName; }
            set { }
        }

        /// <summary>
        /// Never null, because the constructor creates both and the public setters never replace
        /// them.
        /// </summary>
        private SelectedChart _selectedChart;
        private SelectedWorkspace _selectedWorkspace;

        #endregion
    }
}
