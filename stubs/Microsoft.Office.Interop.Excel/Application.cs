// Stand-in for Excel's Application (Microsoft.Office.Interop.Excel): only the state the add-in's Excel helpers read and write.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        /// <summary>Whether Excel recognizes smart tags in cells.</summary>
        public bool SmartTagsRecognized { get; set; }

        /// <summary>The selected cell of the active sheet; null while no workbook is open.</summary>
        public Range ActiveCell { get; set; }
    }

    public class Range
    {
        private readonly Application application;

        public Range(Application application)
        {
            this.application = application;
        }

        /// <summary>Makes this cell the active cell of its application.</summary>
        public void Activate()
        {
            application.ActiveCell = this;
        }
    }
}
