/*
 * Edits per-sector smart tag menus, a screen number and an enabled flag, and persists them. Load
 * builds the model from the default menus, the recommended functions and the user's saved menus,
 * starting on the equity sector. The UI then switches sectors through CurrentMarketSector and
 * edits SelectedMenu, whose Changed event copies the items back into the user's menu object.
 * Sectors the user has not edited show copies of the defaults and stay null in the user's menu.
 * Every change sets an updated flag, and Save persists only when that flag is set, then may rerun
 * the smart tag installer.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util.Excel;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Diagnostics;

namespace Talrotro.OfficeTools.DataModel
{
    public class SmartTagModel
    {
        private const string FALSE = "0";
        private const string TRUE = "1";
        private const string OFFICE_TOOLS_SETTINGS_SUBKEY = @"Office Tools\Settings";

        /// <summary>
        /// Only these ten sectors get lists built from the saved menus; GetMenuItem and SetMenuItem
        /// also handle exactly these ten.
        /// </summary>
        public static MARKETSECTOR[] CURRENT_USABLE_SECTORS = new[]
        {
            MARKETSECTOR.GOVT, MARKETSECTOR.CORP, MARKETSECTOR.MTGE, MARKETSECTOR.M_MKT, MARKETSECTOR.MUNI,
            MARKETSECTOR.PFD, MARKETSECTOR.EQUITY, MARKETSECTOR.COMDTY, MARKETSECTOR.INDEX, MARKETSECTOR.CURNCY
        };
        /// <summary>
        /// Load sets this from the stored configuration; a model built directly through the
        /// constructor starts with false.
        /// </summary>
        bool enabled;
        public delegate void CloseParentDelegate();
        public event EventHandler MarketSectorChanged;
        public event EventHandler MenuReset;
        readonly ISetting<bool> settingReader;
        
        SmartTagMenu _usersMenus;
        SmartTagMenu _defaultMenus;
        SmartTagMenu _recommendedFunctions;
        MARKETSECTOR _currentMarketSector;
        /// <summary>
        /// The list shown for _currentMarketSector, and the only list whose Changed event is
        /// subscribed.
        /// </summary>
        MarketSectorMenuItemList _selectedMenu;
        /// <summary>
        /// One list per user-customised or currently shown sector. A default copy is dropped again
        /// when the user leaves its sector without editing it.
        /// </summary>
        Dictionary<MARKETSECTOR, MarketSectorMenuItemList> _marketSectorMenus;
        /// <summary>
        /// True while _selectedMenu is an unedited copy of the defaults; the user's menu then holds
        /// null for that sector.
        /// </summary>
        bool _isDefault;
        /// <summary>
        /// Set by every change and checked by Save; nothing here clears it.
        /// </summary>
        bool updated;

        CloseParentDelegate closeParent;
        public CloseParentDelegate CloseParent
        {
            get { return closeParent; }
            set { closeParent = value; }
        }

        public static SmartTagModel Load(Application app)
        {
            return Load(app, RegistrySettings.SmartTagEnabled);
        }

        public static SmartTagModel Load(Application app, ISetting<bool> settingReader)
        {
            SmartTagMenu defaultMenus = SmartTagMenuSerializer.DefaultMenu;
            SmartTagMenu recommendedFunctions = SmartTagMenuSerializer.RecommendedFunctions;
            SmartTagMenu selectedMenus = SmartTagMenuWebServiceSerializer.DeserilializeSmartTagMenu();

            // A missing menu or a screen of 0 or less writes 1, so the registry always receives a
            // screen of at least 1.
            if (selectedMenus != null && selectedMenus.Screen > 0)
            {
                UpdateScreenValueToRegistry(selectedMenus.Screen);
            }
            else
            {
                UpdateScreenValueToRegistry(1);
            }

            var model = new SmartTagModel(MARKETSECTOR.EQUITY, selectedMenus, defaultMenus, recommendedFunctions, settingReader);
            var enableDisableConfig = new SmartTagEnableDisableConfig(settingReader, app);
            model.enabled = enableDisableConfig.Enabled;
            return model;
        }

        public void Save(Application app)
        {
            // With no change since construction, Save skips everything, including the registry
            // write and the installer.
            if (updated)
            {
                SmartTagEnableDisableConfig config = new SmartTagEnableDisableConfig(settingReader, app);
                config.Enabled = enabled;

                if (_usersMenus != null && _usersMenus.Screen > 0)
                {
                    UpdateScreenValueToRegistry(_usersMenus.Screen);
                }
                else 
                {
                    UpdateScreenValueToRegistry(1);
                }
                
                SmartTagMenuWebServiceSerializer.SerializedSmartTagMenu(_usersMenus);
                ReinstallSmartTag(app);
            }
        }

        public SmartTagModel(MARKETSECTOR marketSector, SmartTagMenu usersMenus,
            SmartTagMenu defaultMenus, SmartTagMenu recommendedFunctions, ISetting<bool> settingReader)
        {
            _defaultMenus = defaultMenus;
            _recommendedFunctions = recommendedFunctions;
            // A null saved menu becomes an empty one, so every sector falls back to defaults when
            // it is shown.
            if (usersMenus == null)
            {
                _usersMenus = new SmartTagMenu();
            }
            else
            {
                _usersMenus = usersMenus;
            }
            // This must run before CurrentMarketSector is set, because the setter reads and
            // updates _marketSectorMenus.
            InitializeMenus();
            CurrentMarketSector = marketSector;
            this.settingReader = settingReader;
        }

        /// <summary>
        /// Returns false when the shown sector's list is empty, for example after its last item is
        /// removed.
        /// </summary>
        public bool Validate()
        {
            return _selectedMenu.MarketSectorMenuItems.Length > 0;
        }

        void _selectedMenu_Changed(object sender, EventArgs e)
        {
            // The first edit turns a default copy into a user menu. Clearing _isDefault keeps the
            // list when the sector changes, and SetMenuItem stores the items so Save writes them.
            if (_isDefault)
            {
                _isDefault = false;
            }
            SetMenuItem(_usersMenus, _currentMarketSector, _selectedMenu.MarketSectorMenuItems);
            SetUpdated();
        }

        void InitializeMenus()
        {
            MarketSectorMenuItemList selectedMenu = null;
            _marketSectorMenus = new Dictionary<MARKETSECTOR, MarketSectorMenuItemList>();
            foreach (var sector in CURRENT_USABLE_SECTORS)
            {
                String[] items = GetMenuItem(_usersMenus, sector);
                // Sectors with null items get no entry here; the CurrentMarketSector setter
                // creates a default-based list when such a sector is shown.
                if (items != null)
                {
                    selectedMenu = new MarketSectorMenuItemList(items);
                    _marketSectorMenus.Add(sector, selectedMenu);
                }
            }
        }

        private static void UpdateScreenValueToRegistry(int screenNumber)
        {
            TalrotroRegistryKey<HKeyCurrentUser> registryLocation = new TalrotroRegistryKey<HKeyCurrentUser>(
                OFFICE_TOOLS_SETTINGS_SUBKEY, false);

            // Writes the screen to the ddeScreenId value under the current user's Office Tools
            // settings key, with 1 as the setting's default.
            PersistentSettingRegistry<int> screenIndex = new PersistentSettingRegistry<int>(registryLocation, "ddeScreenId", 1);
            screenIndex.Value = screenNumber;
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    SetUpdated();
                }
            }
        }

        public SmartTagMenu UserMenus
        {
            get
            {
                return _usersMenus;
            }
        }

        public MARKETSECTOR CurrentMarketSector
        {
            get { return _currentMarketSector; }
            set
            {
                if (_selectedMenu != null)
                {
                    // Unsubscribing first stops edits to the old list from being written into the
                    // user menu under the new sector.
                    _selectedMenu.Changed -= _selectedMenu_Changed;
                }
                // An unedited default copy is discarded so the next visit clones the defaults
                // again instead of reusing it.
                if (_isDefault)
                {
                    _marketSectorMenus.Remove(_currentMarketSector);
                }
                _currentMarketSector = value;
                // TryGetValue writes straight into _selectedMenu. On a miss, the field is replaced
                // by a fresh default copy that is registered in the dictionary.
                if (!_marketSectorMenus.TryGetValue(_currentMarketSector, out _selectedMenu))
                {
                    SetSelectedMenuToDefault();
                }
                else
                {
                    _isDefault = false;
                }
                _selectedMenu.Changed += _selectedMenu_Changed;
                if (MarketSectorChanged != null)
                    MarketSectorChanged(this, new EventArgs());
            }
        }

        public int SelectedScreen
        {
            get
            {
                return _usersMenus.Screen;
            }

            set
            {
                // Only screens 1 to 4 are accepted; for example, 0 or 5 throws before anything
                // changes.
                if (value < 1 || value > 4)
                {
                    throw new ArgumentException("Invalid value for screen");
                }
                if (_usersMenus.Screen != value)
                {
                    _usersMenus.Screen = value;
                    SetUpdated();
                }
            }
        }

        public MarketSectorMenuItemList SelectedMenu
        {
            get { return _selectedMenu; }
        }

        public String[] RecommendedFunctions
        {
            // Read straight from the recommended-function menu, so it is null for a sector that
            // menu lacks.
            get { return GetMenuItem(_recommendedFunctions, _currentMarketSector); }
        }

        public void ResetMenu()
        {
            // Setting _isDefault before reassigning the same sector makes the setter discard the
            // current list, edited or not, and build a fresh default copy. The user's entry for
            // the sector becomes null, so Save stores no custom items for it.
            _isDefault = true;
            SetMenuItem(_usersMenus, _currentMarketSector, null);
            CurrentMarketSector = _currentMarketSector;
            if (MenuReset != null)
                MenuReset(this, new EventArgs());
            SetUpdated();
        }

        void SetSelectedMenuToDefault()
        {
            // The defaults are cloned and then copied into a new list, so edits never reach
            // _defaultMenus. The default menu must have items for every sector that can become
            // current, because Clone is called on the returned array.
            MarketSectorMenuItemList selectedMenu = new MarketSectorMenuItemList((string[])GetMenuItem(_defaultMenus, _currentMarketSector).Clone());
            _marketSectorMenus.Add(_currentMarketSector, selectedMenu);
            _isDefault = true;
            _selectedMenu = selectedMenu;
        }

        private String[] GetMenuItem(SmartTagMenu menu, MARKETSECTOR marketSector)
        {
            switch (marketSector)
            {
                case MARKETSECTOR.COMDTY: return menu.ComdtyMenuItem;
                case MARKETSECTOR.CORP: return menu.CorpMenuItem;
                case MARKETSECTOR.CURNCY: return menu.CurncyMenuItem;
                case MARKETSECTOR.EQUITY: return menu.EquityMenuItem;
                case MARKETSECTOR.GOVT: return menu.GovtMenuItem;
                case MARKETSECTOR.INDEX: return menu.IndexMenuItem;
                case MARKETSECTOR.M_MKT: return menu.MMktMenuItem;
                case MARKETSECTOR.MTGE: return menu.MtgeMenuItem;
                case MARKETSECTOR.MUNI: return menu.MuniMenuItem;
                case MARKETSECTOR.PFD: return menu.PfdMenuItem;
            }
            // Any sector outside the ten cases yields null.
            return null;
        }

        private void SetMenuItem(SmartTagMenu menu, MARKETSECTOR marketSector, String[] menuItems)
        {
            switch (marketSector)
            {
                case MARKETSECTOR.COMDTY: menu.ComdtyMenuItem = menuItems;
                    break;
                case MARKETSECTOR.CORP: menu.CorpMenuItem = menuItems;
                    break;
                case MARKETSECTOR.CURNCY: menu.CurncyMenuItem = menuItems;
                    break;
                case MARKETSECTOR.EQUITY: menu.EquityMenuItem = menuItems;
                    break;
                case MARKETSECTOR.GOVT: menu.GovtMenuItem = menuItems;
                    break;
                case MARKETSECTOR.INDEX: menu.IndexMenuItem = menuItems;
                    break;
                case MARKETSECTOR.M_MKT: menu.MMktMenuItem = menuItems;
                    break;
                case MARKETSECTOR.MTGE: menu.MtgeMenuItem = menuItems;
                    break;
                case MARKETSECTOR.MUNI: menu.MuniMenuItem = menuItems;
                    break;
                case MARKETSECTOR.PFD: menu.PfdMenuItem = menuItems;
                    break;
            }
        }

        void SetUpdated()
        {
            updated = true;
        }

        static void ReinstallSmartTag(Application app)
        {
            // The installer is looked for under the common program files folder and runs only when
            // the reinstall setting is on and the file exists. It runs hidden and is waited on, so
            // Save blocks until it exits. After that, the active cell is activated through
            // CommandVBA with a repeat count of 10.
            var executablePath = Path.Combine(System.Environment.GetEnvironmentVariable("CommonProgramFiles"),
                                          @"Microsoft Shared\Smart Tag\SmartTagInstall.exe");

            if (ApiRegistrySettings.EnableSTagReinstall && File.Exists(executablePath))
            {
                Process installer = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = executablePath;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                installer.StartInfo = startInfo;
                installer.Start();

                installer.WaitForExit();
                installer.Dispose();

                var command = new CommandVBA(() => ExcelUtilVba.ActivateActiveCell(app));
                command.ExecuteCommandRepeat(10);
            }
        }
    }
}
