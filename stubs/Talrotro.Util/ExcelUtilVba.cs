// Stand-in for the maker's Excel helpers (Talrotro.Util ExcelUtilVba) over the Excel stand-in.
using Microsoft.Office.Interop.Excel;

namespace Talrotro.Util
{
    public static class ExcelUtilVba
    {
        public static bool GetSTRecognize(Application app)
        {
            return app.SmartTagsRecognized;
        }

        public static void SetSTRecognize(Application app, bool recognize)
        {
            app.SmartTagsRecognized = recognize;
        }

        /// <summary>Activates the active cell again, so Excel looks at its content afresh; throws while there is none.</summary>
        public static void ActivateActiveCell(Application app)
        {
            app.ActiveCell.Activate();
        }
    }
}
