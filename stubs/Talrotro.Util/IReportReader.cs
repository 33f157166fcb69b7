// Stand-in for the maker's IReportReader: how the add-in's Excel layer lets the data model read a report off a worksheet.
namespace Talrotro.Util
{
    public interface IReportReader
    {
        /// <summary>The text of the cell at the address's top-left corner; empty when the cell is.</summary>
        string ReadReport(ExcelAddress address);

        /// <summary>The filled block of cells around the address (Excel's current region).</summary>
        ExcelAddress GetCurrentRegion(ExcelAddress address);
    }
}
