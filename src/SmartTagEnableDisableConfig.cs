/*
 * Combines a stored boolean setting with Excel's smart-tag recognition flag. Enabled reads true
 * only when both are on, and writing true turns recognition on before storing the setting.
 */
using Talrotro.Util;
using Microsoft.Office.Interop.Excel;

namespace Talrotro.OfficeTools.DataModel
{
    public class SmartTagEnableDisableConfig
    {
        readonly ISetting<bool> settingReader;

        readonly Application app;

        public SmartTagEnableDisableConfig(ISetting<bool> settingReader, Application app)
        {
            this.settingReader = settingReader;
            this.app = app;
        }

        public bool Enabled
        {
            get { return settingReader.Value && ExcelUtilVba.GetSTRecognize(app); }
            set
            {
                if (value)
                {
                    ExcelUtilVba.SetSTRecognize(app, value);
                }
                // Writing false stores the setting but leaves Excel's flag as it was; the getter
                // still reads false because both must be true.
                settingReader.Value = value;
            }
        }
    }
}
