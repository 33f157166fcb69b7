using System;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Delta-changeable configuration model for the fundamentals layout options
    /// </summary>
    public class FundamentalsLayoutOptionsModel
    {
        /// <summary>
        /// Carries no data; handlers read the new values from the sender.
        /// </summary>
        public class LayoutChange : EventArgs { }

        /// <summary>
        /// Serialized names are fixed by XmlType and XmlEnum, so renaming a member keeps existing
        /// XML readable as long as its attribute string stays the same.
        /// </summary>
        [XmlType("FundamentalsLayoutOptionsModelType")]
        public enum LayoutType
        {
            [XmlEnum("OneWorksheet")]OneWorksheet,
            [XmlEnum("MultipleWorksheets")]MultipleWorksheets,
            [XmlEnum("MultipleWorkbooks")]MultipleWorkbooks
        }

        public enum SheetsOption
        {
            ExistingBook,
            NewWorkbook
        }

        public enum ReportDir
        {
            Horizontal,
            Vertical
        }

        public enum MultiBookOption
        {
            PerTemplate,
            PerSecurity
        }

        public event EventHandler<LayoutChange> LayoutChangeEvent;

        private LayoutType layoutType;
        private ReportDir reportDir;
        private SheetsOption sheetsOption;
        private MultiBookOption multibookOption;

        private bool permitOneWorksheetOptions;
        private bool permitMultipleWorksheetsOptions;
        private bool permitMultipleWorkbooksOptions;

        public FundamentalsLayoutOptionsModel() 
        {
            // These go through the setters so the permit flags get computed. Each differs from the
            // field's zero default, so FireEvent is called, but no handler can be attached yet.
            this.Layout = LayoutType.MultipleWorksheets;
            this.Direction = ReportDir.Vertical;
            this.SheetsLayoutOption = SheetsOption.NewWorkbook;
            this.MultibookOption = MultiBookOption.PerSecurity;            
        }

        public LayoutType Layout {
            set {
                // Compared before assigning: setting the current value again still recomputes the
                // flags but raises no event.
                bool changedEvent = !(this.layoutType == value);

                this.layoutType = value;

                // Exactly one permit flag is true at a time. They are only updated here, so
                // writing layoutType directly would leave them stale.
                this.permitOneWorksheetOptions = (this.layoutType == LayoutType.OneWorksheet);
                this.permitMultipleWorksheetsOptions = (this.layoutType == LayoutType.MultipleWorksheets);
                this.permitMultipleWorkbooksOptions = (this.layoutType == LayoutType.MultipleWorkbooks);

                // Fire event
                this.FireEvent(changedEvent);
            }
            get { return this.layoutType; }
        }
        public ReportDir Direction { 
            set
            {
                bool changedEvent = !(this.reportDir == value);

                this.reportDir = value;

                // Fire event
                this.FireEvent(changedEvent);
            }
            get { return this.reportDir; }
        }

        public SheetsOption SheetsLayoutOption { 
            set
            {
                bool changedEvent = !(this.sheetsOption == value);

                this.sheetsOption = value;

                // Fire event
                this.FireEvent(changedEvent);
            }
            get { return this.sheetsOption; }
        }
        public MultiBookOption MultibookOption {
            set
            {
                bool changedEvent = !(this.multibookOption == value);

                this.multibookOption = value;

                // Fire event
                this.FireEvent(changedEvent);
            }
            get { return this.multibookOption; }
        }

        public bool PermitOneWorkSheetOptions
        {
            get { return this.permitOneWorksheetOptions; }
        }
        public bool PermitMultipleWorkSheetOptions
        {
            get { return this.permitMultipleWorksheetsOptions; }
        }
        public bool PermitMultipleWorkbooksOptions
        {
            get { return this.permitMultipleWorkbooksOptions; }
        }

        /// <summary>
        /// Determines if layout options require a new workbook (book) to be created
        /// </summary>
        /// <param name="firstSecurity"></param>
        /// <param name="firstTemplate"></param>
        /// <returns></returns>
        public bool CreateNewWorkbook(bool firstSecurity, bool firstTemplate)
        {
                            // The layout is "Multiple Worksheets" and the layout target is (1) "New Workbook" and we are processing the first template of the first security, or
            return  (this.Layout == LayoutType.MultipleWorksheets && 
                     this.SheetsLayoutOption == SheetsOption.NewWorkbook &&
                     firstSecurity && firstTemplate)
                ||
                    // The layout is "Multiple Workbooks" and the layout method is "per template", or
                    (this.Layout == LayoutType.MultipleWorkbooks && this.MultibookOption == MultiBookOption.PerTemplate)
                ||
                    // The layout is "Multiple Workbooks" and the layout method is "per security" and we are processing the first template
                    (this.Layout == LayoutType.MultipleWorkbooks && this.MultibookOption == MultiBookOption.PerSecurity && firstTemplate);
        }

        /// <summary>
        /// Determine if we should create a new worksheet, given the current condition
        /// </summary>
        /// <param name="firstSecurity"></param>
        /// <param name="firstTemplate"></param>
        /// <returns></returns>
        public bool CreateNewWorksheet(bool firstSecurity, bool firstTemplate)
        {
            // Both multi layouts start a sheet for every template; OneWorksheet starts one only at
            // the first template.
            return (this.Layout == LayoutType.MultipleWorkbooks)
                || (this.Layout == LayoutType.MultipleWorksheets)
                || (this.Layout == LayoutType.OneWorksheet && firstTemplate);
        }

        /// <summary>
        /// Handlers run synchronously inside the setter, after the field (and for Layout the permit
        /// flags) is updated, so they see the new state.
        /// </summary>
        private void FireEvent(bool changed)
        {
            if (changed && this.LayoutChangeEvent != null)
                this.LayoutChangeEvent(this, new LayoutChange());
        }
    }
}
