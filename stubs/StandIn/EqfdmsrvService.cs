// Stand-in for the terminal's fundamentals service (eqfdmsrv): reads an eqfdmsrv.Request and answers an eqfdmsrv.Response
// built from the request's parameters and Data/eqfdmsrv.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;
using eqfdmsrv;

namespace Talrotro.StandIn
{
    public class EqfdmsrvService : IStandInService
    {
        private const int UnknownSecurity = 1;
        private const int NoData = 2;
        private const int NotServed = 3;

        private static readonly XmlSerializer RequestSerializer = new XmlSerializer(typeof(Request));
        private static readonly XmlSerializer ResponseSerializer = new XmlSerializer(typeof(Response));

        private XElement data;

        public void Register(StandInServer server)
        {
            data = XElement.Load(Path.Combine(server.DataDirectory, "eqfdmsrv.xml"));
            server.Register("/eqfdmsrv/", Handle);
        }

        private StandInResponse Handle(StandInRequest httpRequest)
        {
            var request = (Request)RequestSerializer.Deserialize(new MemoryStream(httpRequest.Body));
            var body = new MemoryStream();
            ResponseSerializer.Serialize(body, new Response { Item = Answer(request) });
            return new StandInResponse(200, "text/xml", body.ToArray());
        }

        private object Answer(Request request)
        {
            switch (request.ItemElementName)
            {
                case ItemChoiceType1.GetSecurityInfoRequest:
                    var info = (GetSecurityInfoRequest)request.Item;
                    return ForSecurity(info.ticker, s => SecurityInfo(s, info));
                case ItemChoiceType1.DataRequest:
                case ItemChoiceType1.DataRequestV2:
                    var dataRequest = (DataRequestType)request.Item;
                    return ForSecurity(dataRequest.ticker, s => Data(s, dataRequest));
                case ItemChoiceType1.DlDataRequest:
                    var dlRequest = (DlDataRequest)request.Item;
                    return ForSecurity(dlRequest.ticker, s => DlData(s, dlRequest));
                case ItemChoiceType1.GetTemplatesRequest:
                    var templates = (GetTemplatesRequest)request.Item;
                    return ForSecurity(templates.ticker, s => Templates(templates.companyType));
                case ItemChoiceType1.MetaDataRequest:
                    return ForSecurity(((MetaDataRequestType)request.Item).ticker, s => new MetaDataResponseType
                    {
                        templates = data.Elements("template")
                            .Select(t => new MetaDataTemplate { templateId = (int)t.Attribute("id"), templateName = (string)t.Attribute("name") })
                            .ToArray()
                    });
                case ItemChoiceType1.FieldDescriptionRequest:
                    var field = (FieldDescriptionRequestType)request.Item;
                    return ForSecurity(field.ticker, s => Text(
                        data.Elements("field").FirstOrDefault(f => (string)f.Attribute("id") == field.fieldId),
                        "No description of field " + field.fieldId));
                case ItemChoiceType1.PeriodNotesRequest:
                    var notes = (PeriodNotesRequestType)request.Item;
                    return ForSecurity(notes.ticker, s => Text(
                        s.Elements("notes").FirstOrDefault(n => (short)n.Attribute("fyear") == notes.fyear && (short)n.Attribute("fperiod") == notes.fperiod),
                        string.Format("No period notes for {0} fiscal year {1} period {2}", notes.ticker, notes.fyear, notes.fperiod)));
                case ItemChoiceType1.GetTransparencyRequest:
                case ItemChoiceType1.GetTransparencyRequestV2:
                    var transparency = (GetTransparencyRequest)request.Item;
                    return ForSecurity(transparency.ticker, s => Transparency(s, transparency));
                case ItemChoiceType1.GetSegSeedRequest:
                    var seed = (GetSegSeedRequest)request.Item;
                    XElement owner = data.Elements("security").FirstOrDefault(s => (int)s.Attribute("bbid") == seed.bbid);
                    return owner == null ? (object)Error(UnknownSecurity, "Unknown security of bbid " + seed.bbid) : SegSeed(owner, seed);
                case ItemChoiceType1.SegTransparencyRequest:
                    var segSeed = ((SegTransparencyRequest)request.Item).segSeed;
                    XElement segment = data.Descendants("segment").FirstOrDefault(s => (int)s.Attribute("seed") == segSeed);
                    return segment == null ? (object)Error(NoData, "No segment of seed " + segSeed) : SegTransparency(segment);
                default:
                    return Error(NotServed, "The stand-in does not answer " + request.ItemElementName);
            }
        }

        private object ForSecurity(string ticker, Func<XElement, object> answer)
        {
            XElement security = data.Elements("security")
                .FirstOrDefault(s => string.Equals((string)s.Attribute("ticker"), ticker, StringComparison.OrdinalIgnoreCase));
            return security == null ? Error(UnknownSecurity, "Unknown security " + ticker) : answer(security);
        }

        private static ErrorInfoResponse Error(int code, string message)
        {
            return new ErrorInfoResponse { ErrorCode = code, ErrorMessage = message };
        }

        private static object Text(XElement text, string missing)
        {
            return text == null ? (object)Error(NoData, missing) : new ResponseGenResponse { responseHeader = text.Value };
        }

        private static GetSecurityInfoResponse SecurityInfo(XElement security, GetSecurityInfoRequest request)
        {
            return new GetSecurityInfoResponse
            {
                userPcChoice = (ParentConsolidatedChoice)Enum.Parse(typeof(ParentConsolidatedChoice), (string)security.Attribute("userPcChoice")),
                userPcChoiceSpecified = request.getUserPreferencesSpecified,
                marketConvention = (ParentConsolidatedIndicator)Enum.Parse(typeof(ParentConsolidatedIndicator), (string)security.Attribute("marketConvention")),
                consolidatedCoco = (int)security.Attribute("consolidatedCoco"),
                parentCoco = (int)security.Attribute("parentCoco"),
                fundamentalBbid = (int)security.Attribute("bbid"),
                specialIndustryType = (int)security.Attribute("specialIndustryType"),
                userPrefGaap = (int)security.Attribute("userPrefGaap"),
                companyType = (int)security.Attribute("companyType")
            };
        }

        private GetTemplatesResponse Templates(int companyType)
        {
            return new GetTemplatesResponse
            {
                templates = data.Elements("group")
                    .Where(g => g.Attribute("companyType") == null || (int)g.Attribute("companyType") == companyType)
                    .Select(g => new Templates
                    {
                        label = (int)g.Attribute("label"),
                        templateList = g.Elements("item").Select(i => Template((string)i.Attribute("template"))).ToArray()
                    })
                    .ToArray()
            };
        }

        private TemplateListItem Template(string id)
        {
            XElement template = data.Elements("template").First(t => (string)t.Attribute("id") == id);
            return new TemplateListItem { id = (int)template.Attribute("id"), labelText = (string)template.Attribute("name"), mnemonic = (string)template.Attribute("mnemonic") };
        }

        /// <summary>
        /// The rows a report of the security has at a consolidation level (its report for that level, else its report for
        /// every level; null when it has none at that level); false when the security has no such report at all.
        /// </summary>
        private static bool TryGetRows(XElement security, string attribute, string value, ParentConsolidatedChoice level, out XElement[] rows)
        {
            List<XElement> reports = security.Elements("report").Where(r => (string)r.Attribute(attribute) == value).ToList();
            XElement report = reports.FirstOrDefault(r => (string)r.Attribute("pc") == level.ToString())
                ?? reports.FirstOrDefault(r => r.Attribute("pc") == null);
            rows = report == null ? null : report.Elements("row").ToArray();
            return reports.Count > 0;
        }

        private static List<int> PeriodEnds(XElement security)
        {
            return ((string)security.Attribute("periods")).Split(' ').Select(int.Parse).ToList();
        }

        private static string[] Columns(List<int> ends, List<int> periods)
        {
            return periods.Select(i => "FY " + ends[i] / 10000).ToArray();
        }

        private static string[] Values(XElement row, List<int> periods)
        {
            string values = (string)row.Attribute("values");
            return values == null ? null : periods.Select(i => values.Split(' ')[i]).ToArray();
        }

        private static object Data(XElement security, DataRequestType request)
        {
            if (request.periodicity != Periodicity.Annual && request.periodicity != Periodicity.Annually)
                return Error(NoData, "Only annual figures are available for " + request.ticker);

            string attribute = "template", value = request.templateId.ToString();
            if (request.withPGEOSpecified && (request.withPGEO == OptionPGEO.PGDL || request.withPGEO == OptionPGEO.GODL))
            {
                attribute = "segments";
                value = request.withPGEO == OptionPGEO.PGDL ? "product" : "geographic";
            }
            XElement[] rows;
            if (!TryGetRows(security, attribute, value, request.consolidationStatus, out rows))
                return Error(NoData, string.Format("No {0} {1} for {2}", attribute, value, request.ticker));

            List<int> ends = PeriodEnds(security);
            int first = PeriodIndex(ends, request.dateRange.beginDate, true);
            int last = PeriodIndex(ends, request.dateRange.endDate, false);
            List<int> periods = first < 0 || last < first ? new List<int>() : Enumerable.Range(first, last - first + 1).ToList();
            if (request.displayOrder == DisplayOrder.ReverseChronological)
                periods.Reverse();

            return new DataResponseType
            {
                columns = Columns(ends, periods),
                dataRows = rows == null ? null : rows.Select(r => new DataRowType
                {
                    fieldId = (string)r.Attribute("fieldId"),
                    label = (string)r.Attribute("label"),
                    values = Values(r, periods)
                }).ToArray()
            };
        }

        /// <summary>
        /// The period a date of a data request's range picks: none given is the first or the last period; a relative date
        /// ("-4FY", "+0A") counts periods from the last one; a date (yyyyMMdd) picks the first period ending on or after it
        /// (a begin date) or the last one ending on or before it (an end date).
        /// </summary>
        private static int PeriodIndex(List<int> ends, string date, bool begin)
        {
            if (string.IsNullOrEmpty(date))
                return begin ? 0 : ends.Count - 1;
            Match relative = Regex.Match(date, @"^([-+])(\d+)");
            if (relative.Success)
            {
                int offset = int.Parse(relative.Groups[2].Value) * (relative.Groups[1].Value == "-" ? -1 : 1);
                return Math.Max(0, Math.Min(ends.Count - 1, ends.Count - 1 + offset));
            }
            int day = int.Parse(date);
            return begin ? ends.FindIndex(e => e >= day) : ends.FindLastIndex(e => e <= day);
        }

        /// <summary>
        /// The transparency items of the field for the periods asked, in a response of the request's version: a BDH request
        /// asks a range ("FY2022" to "FY2023": that period in each fiscal year from the first to the last), a BDP request a
        /// fiscal year and period (when not given, "FY" in the field's latest year). When there are none the response
        /// carries an error of its own.
        /// </summary>
        private static GetTransparencyResponse Transparency(XElement security, GetTransparencyRequest request)
        {
            var entries = security.Elements("transparency").Where(t => (string)t.Attribute("fieldId") == request.transparencyMetricId);
            string period;
            int first, last;
            if (!string.IsNullOrEmpty(request.startDate))
            {
                Period(request.startDate, out period, out first);
                Period(request.endDate, out _, out last);
            }
            else
            {
                period = request.fiscalPeriod ?? "FY";
                first = last = request.fiscalYearSpecified ? request.fiscalYear
                    : entries.Where(t => (string)t.Attribute("fperiod") == period).Select(t => (int)t.Attribute("fyear")).DefaultIfEmpty().Max();
            }

            GetTransparencyResponse response = request is GetTransparencyRequestV2 ? new GetTransparencyResponseV2() : new GetTransparencyResponse();
            response.summary = string.Format("{0} {1} {2} {3}-{4}", request.ticker, request.transparencyMetricId, period, first, last)
                + (request.overrides == null ? "" : "; overrides " + string.Join(", ", request.overrides.Select(o => o.name + "=" + o.value)));
            response.transparencyTreeData = entries
                .Where(t => (string)t.Attribute("fperiod") == period && (int)t.Attribute("fyear") >= first && (int)t.Attribute("fyear") <= last)
                .OrderBy(t => (int)t.Attribute("fyear"))
                .SelectMany(t => t.Elements("item").Select(i => new GetTransparencyData
                {
                    url = (string)t.Attribute("url"),
                    fiscalYear = (int)t.Attribute("fyear"),
                    fiscalPeriod = period,
                    fieldId = (string)i.Attribute("fieldId"),
                    fieldDescription = (string)i.Attribute("label"),
                    operationId = (string)i.Attribute("operationId"),
                    value = (string)i.Attribute("value"),
                    ardXmlId = (string)t.Attribute("ardXmlId"),
                    currency = (string)t.Attribute("currency"),
                    units = (string)t.Attribute("units")
                }))
                .ToArray();
            if (response.transparencyTreeData.Length == 0)
                response.errorInfo = Error(NoData, string.Format("No transparency of {0} for {1} in {2} {3}-{4}", request.transparencyMetricId, request.ticker, period, first, last));
            return response;
        }

        /// <summary>A period of a BDH date such as "FY2023" or "FQ4 2023": its name and fiscal year (0 when there is none).</summary>
        private static void Period(string date, out string name, out int year)
        {
            Match period = Regex.Match(date ?? "", @"^(\D+?)\s*(\d{4})$");
            name = period.Groups[1].Value;
            year = period.Success ? int.Parse(period.Groups[2].Value) : 0;
        }

        /// <summary>The seed of the security's segment item that the request's field id parts, fiscal year and period name identify; 0 when none.</summary>
        private static GetSegSeedResponse SegSeed(XElement security, GetSegSeedRequest request)
        {
            XElement segment = security.Elements("segment").FirstOrDefault(s =>
                (string)s.Attribute("naic") == request.naic && (string)s.Attribute("brandid") == request.brandid
                && (string)s.Attribute("geoid") == request.geoid && (int)s.Attribute("seqKey") == request.seqKey
                && (int)s.Attribute("measureId") == request.measureId && (short)s.Attribute("fyear") == request.fyear
                && (string)s.Attribute("fperiod") == request.fperiod);
            return new GetSegSeedResponse { seed = segment == null ? 0 : (int)segment.Attribute("seed") };
        }

        private static TransparencyDataResponse SegTransparency(XElement segment)
        {
            return new TransparencyDataResponse
            {
                transparencyData = new TransparencyData
                {
                    transparency = (bool)segment.Attribute("transparency"),
                    fieldId = (string)segment.Attribute("fieldId"),
                    segSequenceNumber = (int)segment.Attribute("seqKey"),
                    fieldLabel = (string)segment.Attribute("label"),
                    value = (double)segment.Attribute("value"),
                    ardXmlId = (string)segment.Attribute("ardXmlId"),
                    sourceDocId = (string)segment.Attribute("sourceDocId"),
                    curr = (string)segment.Attribute("currency"),
                    units = (Unit)Enum.Parse(typeof(Unit), (string)segment.Attribute("units"))
                }
            };
        }

        private static object DlData(XElement security, DlDataRequest request)
        {
            if (request.periodicity != DlPeriodicity.Annual && request.periodicity != DlPeriodicity.Indifferent)
                return Error(NoData, "Only annual figures are available for " + request.ticker);

            string attribute = "template", value = request.templateId;
            if (request.product == PgeoRequestType.PGDL || request.geographic == PgeoRequestType.PGDL)
            {
                attribute = "segments";
                value = request.product == PgeoRequestType.PGDL ? "product" : "geographic";
            }
            XElement[] rows;
            if (!TryGetRows(security, attribute, value, request.pc, out rows))
                return Error(NoData, string.Format("No {0} {1} for {2}", attribute, value, request.ticker));

            // Latest first: back from the end date, at most numPeriods periods, none ending before the begin date.
            List<int> ends = PeriodEnds(security);
            var periods = new List<int>();
            int last = request.endDateSpecified ? ends.FindLastIndex(e => e <= request.endDate) : ends.Count - 1;
            for (int i = last; i >= 0 && periods.Count < request.numPeriods && (!request.beginDateSpecified || ends[i] >= request.beginDate); i--)
                periods.Add(i);

            return new DlDataResponse
            {
                columns = Columns(ends, periods),
                rows = rows == null ? null : rows.Where(r => r.Attribute("fieldId") != null).Select(r => new DlDataRow
                {
                    field = new DlDataField { id = (string)r.Attribute("fieldId"), label = (string)r.Attribute("label"), values = Values(r, periods) }
                }).ToArray()
            };
        }
    }
}
