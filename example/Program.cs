/*
 * Prints, for the security and template id given on the command line, the template's field list
 * and an annual fundamentals report. One FundamentalRequestBasv serves both calls and is disposed
 * at the end. The report is fetched and checked before any fields are printed, so a null answer or
 * an error response exits with code 1, and wrong argument counts exit with 2.
 */
using System;
using System.Linq;
using eqfdmsrv;
using Talrotro.OfficeTools.DataModel.Bas;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel.Example
{
    /// <summary>Prints a template's fields and the last five years of its fundamentals report for a security.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Talrotro.OfficeTools.DataModel.Example.exe \"SECURITY\" TEMPLATE_ID");
                return 2;
            }
            string security = args[0];
            // A non-numeric template id throws FormatException here instead of returning code 2.
            int templateId = int.Parse(args[1]);

            using (var fundamentals = new FundamentalRequestBasv())
            {
                // The range from -4FY through +0FY covers five fiscal years, listed
                // chronologically.
                Response report = fundamentals.GetFundamentalsReport(security, templateId, DisplayOrder.Chronological,
                    Periodicity.Annual, "", FilingStatusType.MostRecent, CalendarTypeXSD.Company, ParentConsolidatedChoice.Unspecified,
                    new ExtendedDateRange(new ExtendedDate("-4FY"), new ExtendedDate("+0FY")), false);
                if (report == null)
                {
                    Console.Error.WriteLine("No answer from the fundamentals service (is TALROTRO_HFN_PROXY set?)");
                    return 1;
                }
                var error = report.Item as ErrorInfoResponse;
                if (error != null)
                {
                    Console.Error.WriteLine("Error {0}: {1}", error.ErrorCode, error.ErrorMessage);
                    return 1;
                }

                Console.WriteLine("Fields of template {0} for {1}:", templateId, security);
                foreach (FundamentalField field in fundamentals.GetListOfFieldID(security, templateId))
                    Console.WriteLine("  {0,-28} {1}", field.FieldId, field.Label);

                var data = (DataResponseType)report.Item;
                Console.WriteLine();
                // Each column header is right-aligned to 10 characters after a 38-wide label cell,
                // so columns "2020" and "2021" print as six spaces then 2020, six spaces then
                // 2021.
                Console.WriteLine("{0,-38}{1}", "Report:", string.Concat((data.columns ?? new string[0]).Select(c => c.PadLeft(10))));
                // Two spaces plus a 36-wide label also make 38 characters, which keeps each row
                // under the header. TrimEnd drops the trailing padding when a row has no values.
                foreach (DataRowType row in data.dataRows ?? new DataRowType[0])
                    Console.WriteLine(("  " + row.label.PadRight(36) + string.Concat((row.values ?? new string[0]).Select(v => v.PadLeft(10)))).TrimEnd());
            }
            return 0;
        }
    }
}
