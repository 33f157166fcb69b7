/*
 * Builds typed requests for a fundamentals data service, wraps each one in an eqfdmsrv Request
 * envelope whose ItemElementName names the payload kind, and sends it through one connector that
 * each instance creates lazily. The public methods return field lists, report data, templates,
 * transparency results, segment seeds, field descriptions, period notes and template metadata.
 * Several of them first send a security info request and copy its bbid, coco values, industry,
 * GAAP or user consolidation preference into the main request. Each request is stamped with client
 * identification through FundamentalRequestClientId before it is sent. When the static logDT flag
 * is on, requests and replies are written as paired XML files under the temp folder, and Dispose
 * releases the shared connector.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using eqfdmsrv;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util;
using System.IO;
using System.Xml.Serialization;
using NLog;
using Talrotro.OfficeTools.DataModel.Bas;
#endregion

namespace Talrotro.OfficeTools.DataModel.Basv
{
    public class FundamentalRequestBasv : IFundamentalRequest2, IDisposable
    {
       /// <summary>
       /// Static NLog logger shared by all instances. The catch blocks below log through it before
       /// they return null.
       /// </summary>
       private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

       #region members declarations

       /// <summary>
       /// Endpoint description built once in the constructor. InitConnector wraps it in a new
       /// ServiceProxy whenever it has to create a connector.
       /// </summary>
       private IServiceInformation serviceConfig;
       /// <summary>
       /// Set by Dispose(bool) so that a repeated Dispose call, or the finalizer after an explicit
       /// Dispose, does not dispose the connector a second time.
       /// </summary>
       private bool _isDisposed;
       /// <summary>
       /// One connector carries every request this instance sends. It is null after Dispose, which
       /// is why each public method calls InitConnector before sending.
       /// </summary>
       private IBasvConnector<Request, Response> _eqfdmsrvConnector;

       /// <summary>
       /// Read once, when the type is first used, from the current user's "DT" registry value under
       /// the Office Tools settings key, with a default of 0. Only a stored value of 1 turns on the
       /// XML dumps written by DebugLogging, and later registry changes have no effect until the
       /// process restarts.
       /// </summary>
       private static Boolean logDT = 1 == new PersistentSettingRegistry<Int32>(new TalrotroRegistryKey<HKeyCurrentUser>("Office Tools\\Settings", false), "DT", 0).Value;
       
       /// <summary>
       /// Passed as the timeout argument to every SendRequest call in this class.
       /// </summary>
       private int _timeout = 10000;
        #endregion

        #region Constructor
        /// <summary>
        /// constructor - initializes the service configuration and the connector
        /// </summary>
        public FundamentalRequestBasv()
        {
           // Assigns the same value as the field initializer, so both places must change together
           // to alter the timeout.
           this._timeout = 10000;

            string serviceUrl = "http://fundamentals.example:10799/eqfdmsrv/1/96";

            // The service information is created once per instance, and every connector built
            // later reuses it.
            serviceConfig = new ServiceInformation(serviceUrl);

            // The connector is created eagerly here. After that, InitConnector only builds a new
            // one if Dispose has cleared the field.
            InitConnector();
         }
         #endregion

        #region IDisposable

        /// <summary>
        /// The finalizer passes false, so Dispose(bool) only marks the instance as disposed and
        /// leaves the managed connector alone.
        /// </summary>
        ~FundamentalRequestBasv()
       {
           this.Dispose(false);
       }

       private void InitConnector()
       {
          // Lazy creation guard: a BasvProxyConnector over a fresh ServiceProxy is built only when
          // the field is null. After Dispose, the next request therefore opens a new connector
          // instead of failing.
          if (_eqfdmsrvConnector == null)
          {
             _eqfdmsrvConnector = new BasvProxyConnector<Request, Response>(new ServiceProxy(serviceConfig));
           }
        }

        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetListOfFieldID
        //--------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the list of field IDs and labels for a specific security and template. This is done by executing FA-ARDR and looking at
        /// the first two columns of rows returned in the data response.
        /// </summary>
        /// <param name="security"></param>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public List<FundamentalField> GetListOfFieldID(string security, Int32 templateId)
        {
            // The result holds each distinct fieldId and label pair in row order. It stays empty
            // when neither data request returns rows.
            List<FundamentalField> fieldList = new List<FundamentalField>();

            // Get all the rows for the data response. Get the rows with no consolidation level specified first, then if none returned, get the rows for the parent
            DataRowType[] dataRows = GetDataRowTypes(security, templateId, ParentConsolidatedChoice.Unspecified);
            // A null array means the first request produced no DataResponseType rows (no response,
            // another item type, or null dataRows). Only in that case is a second round trip made
            // at the Parent level.
            if (dataRows == null)
            {
               dataRows = GetDataRowTypes(security, templateId, ParentConsolidatedChoice.Parent);
            }

            // create our list if field Ids / labels that correspond with the data rows for the security and template
            foreach (DataRowType dataRow in dataRows ?? new DataRowType[0])
            {
                // Skip any rows that aren't actually fields. The headers include rows that - though they do not have
                // field types - have costs and essentially titles for the columns.
                if ((!string.IsNullOrEmpty(dataRow.fieldId)) &&
                   (!(dataRow.label.ToLower().Trim() == "high")) && 
                   (!(dataRow.label.ToLower().Trim()=="low"))
                   )
                {
                    // A row passes the filter only when it has a fieldId and its label,
                    // lower-cased and trimmed, is neither "high" nor "low". For example, a label
                    // of " High " is skipped.
                    FundamentalField field = new FundamentalField { FieldId = dataRow.fieldId, Label = dataRow.label };
                    // List.Contains uses FundamentalField's equality, so a repeated row is added
                    // only once as judged by that comparison.
                    if (!fieldList.Contains(field))
                    {
                        fieldList.Add(field);
                    }
                }
            }

            return fieldList;
        }

        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetARDReport
        //--------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets an ARD report for a security, template, and set of report options.
        /// </summary>
        public eqfdmsrv.DataResponseType GetARDReport(
            string security,
            Int32 templateId,
            eqfdmsrv.FilingStatusType filingStatus,
            string beginDate,
            eqfdmsrv.Periodicity periodicity,
            eqfdmsrv.ParentConsolidatedChoice consolidationType,
            eqfdmsrv.CalendarTypeXSD calendarType,
            eqfdmsrv.DisplayOrder displayOrder,
            string currency,
            Boolean isArd)
        {
            // Holds the optional security info reply first and then the data reply. Only the final
            // value is inspected after the ARD/non-ARD branch.
            Response response = null;
            // Stays null unless the Unspecified branch gets a security info reply. When it is set,
            // it is passed to the non-ARD path so that path does not send a second security info
            // request.
            GetSecurityInfoResponse securityInfoResponse = null;

            // if no consolidation level was specified, first do a security info request to get the user's setting.
            if (consolidationType == ParentConsolidatedChoice.Unspecified)
            {
                // Create our request
                GetSecurityInfoRequest req = new GetSecurityInfoRequest();
                req.ticker = security;
                req.callerPWHO = "API";
                // User preferences are requested so that the reply carries userPcChoice, which
                // drives the consolidation mapping below.
                req.getUserPreferences = GetUserPreferences.Yes;
                req.getUserPreferencesSpecified = true;
                if (req.clientIdentification == null)
                {
                    req.clientIdentification = new ClientIdentification();
                }
                // The client identification object is created if absent and then filled by the
                // shared helper, as every request in this class does.
                FundamentalRequestClientId.SetClientId(req.clientIdentification);

                // send the request
                InitConnector();
                Request request = new Request();
                request.ItemElementName = ItemChoiceType1.GetSecurityInfoRequest;
                request.Item = req;
                // A null response, or a reply of another item type, leaves consolidationType as
                // Unspecified, and the data request below is sent with that value.
                response = this._eqfdmsrvConnector.SendRequest(request, _timeout, false);
                if (response != null)
                {
                    if (response.Item is GetSecurityInfoResponse)
                    {
                        securityInfoResponse = response.Item as GetSecurityInfoResponse;

                        // Determine the consolidation level from the user's PC choice.
                        if (securityInfoResponse.userPcChoiceSpecified)
                        {
                            // A stored Parent choice is resolved through the market convention.
                            // Increasing sends Consolidated, Decreasing sends Parent, and any
                            // other convention keeps Unspecified.
                            if (securityInfoResponse.userPcChoice == ParentConsolidatedChoice.Parent)
                            {
                                switch (securityInfoResponse.marketConvention)
                                {
                                    case ParentConsolidatedIndicator.Increasing:
                                        consolidationType = ParentConsolidatedChoice.Consolidated;
                                        break;
                                    case ParentConsolidatedIndicator.Decreasing:
                                        consolidationType = ParentConsolidatedChoice.Parent;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (securityInfoResponse.userPcChoice == ParentConsolidatedChoice.Consolidated)
                            {
                                // The stored choice is translated rather than copied: Consolidated
                                // is sent as Parent here, and Default is sent as Consolidated
                                // below. GetFundamentalsReport applies the same translation unless
                                // its registry switch disables it.
                                consolidationType = ParentConsolidatedChoice.Parent;
                            }
                            else if (securityInfoResponse.userPcChoice == ParentConsolidatedChoice.Default)
                            {
                                consolidationType = ParentConsolidatedChoice.Consolidated;
                            }

                        }
                    }
                }
            }

           
             // The ARD path goes through GetFundamentalsData with suppressNA true. That method
             // fixes the currency to USD, so the currency argument only affects the non-ARD path.
             if (isArd)
             {
                response = GetFundamentalsData(security, templateId, filingStatus, beginDate, periodicity,
                    consolidationType, calendarType, true, displayOrder);
            }
            else
            {
                // The non-ARD path adds bbid, coco, industry and GAAP from the security info
                // reply. It derives growth periods from beginDate, which must therefore have a
                // shape like "-4FY". It returns null when no security info can be obtained.
                response = GetSecurityInfoFundamentalsData(securityInfoResponse, security, templateId, filingStatus, beginDate, periodicity,
                   consolidationType, calendarType, true, displayOrder, currency);
            }

            if (response != null)
            {
                // A null response, or any item other than a DataResponseType, yields null for the
                // caller.
                if (response.Item is eqfdmsrv.DataResponseType)
                {
                    return response.Item as eqfdmsrv.DataResponseType;
                }

            }

            return null;
        }

        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetTemplates
        //--------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets a list of templates for a security and a given template type.
        /// </summary>
        /// <param name="security"></param>
        /// <param name="templatesType"></param>
        /// <returns></returns>
        public List<FundamentalTemplateData> GetTemplates(string security, TemplatesType templatesType)
        {
            // Null is the result for every failure: no response, no GetTemplatesResponse, no
            // templates array, no group with the requested label, or a matching group whose
            // templateList is null.
            List<FundamentalTemplateData> templatesData = null;
            GetTemplatesResponse getTemplatesResponse;
            Response response;

            // Send the get templates request
            response = GetFATemplates(security);
            // GetFATemplates returns the security info response when that first step fails, so
            // this as-cast turns such a reply into null.
            getTemplatesResponse = response == null ? null : response.Item as GetTemplatesResponse;
            if (getTemplatesResponse == null || getTemplatesResponse.templates == null)
            {
                return templatesData;
            }

            // Find list of templates of the requested type in the response.
            for (int index = 0; index < getTemplatesResponse.templates.Length; ++index)
            {
                // Groups are matched by comparing their integer label with the TemplatesType
                // value. Only the first matching group is used, because both paths inside this if
                // leave the loop.
                if (getTemplatesResponse.templates[index].label == (int)templatesType)
                {
                    Templates templates = getTemplatesResponse.templates[index];
                    if (templates.templateList == null)
                    {
                        break;
                    }

                    // Create list of templates
                    templatesData = new List<FundamentalTemplateData>();
                    // The loop variable is an array index, not a template id; the id comes from
                    // each entry's id field. For example, three entries give three
                    // FundamentalTemplateData items in array order.
                    for (int templateId = 0; templateId < templates.templateList.Length; ++templateId)
                    {
                        templatesData.Add(new FundamentalTemplateData
                            {
                                TemplateId = templates.templateList[templateId].id,
                                TemplateName = templates.templateList[templateId].labelText,
                                Mnemonic = templates.templateList[templateId].mnemonic
                            });
                    }
                    break;
                }
            }

            return templatesData;
        }
         
        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetBdhDataTransparency
        //--------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sends a transparency request for the specified BDH fundamental metric.
        /// </summary>
        public IGetTransparencyResponse GetBdhDataTransparency(
            string ticker,
            string fieldId,
            string expectedValue,
            string periodicity,
            CalendarTypeXSD calendarType,
            string startDate,
            string endDate,
            Int32 offsetFromCurrent,
            ParentConsolidatedChoice consolidationLevel,
            FilingStatusType filingStatus,
            string currency,
            Dictionary<string, string> overrides,
            string correlationId)
        {
            // Any exception while building, sending or unwrapping is logged, and the method
            // returns null. This includes an unknown periodicity name or a null ticker.
            try
            {
                InitConnector();

                // create the transparency request
                IGetTransparencyRequest getTransparencyRequest = CreateTransparencyRequest();
                // Upper-cases the ticker and then restores the casing of the suffix, so "abc us
                // equity" becomes "ABC US Equity". Every occurrence of "EQUITY" in the upper-cased
                // string is replaced.
                getTransparencyRequest.ticker = ticker.ToUpper().Replace("EQUITY", "Equity");
                getTransparencyRequest.transparencyMetricId = fieldId;
                getTransparencyRequest.expectedValue = expectedValue;

                // Converting (pssible) periodicity string to enum value.
                if (!string.IsNullOrEmpty(periodicity))
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that is not in Periodicity, which the catch below turns into null. A null or
                    // empty string leaves periodicitySpecified false, so no periodicity is
                    // serialized.
                    getTransparencyRequest.periodicity = (Periodicity)Enum.Parse(typeof(Periodicity), periodicity);
                    getTransparencyRequest.periodicitySpecified = true;
                }
                getTransparencyRequest.currency = currency;
                getTransparencyRequest.calendarType = calendarType;
                getTransparencyRequest.calendarTypeSpecified = true;
                // Both dates are converted by
                // FundamentalParametersAdapter.AdaptBDHBlendingDateFormat before they are set on
                // the request.
                getTransparencyRequest.startDate = FundamentalParametersAdapter.AdaptBDHBlendingDateFormat(startDate);
                getTransparencyRequest.endDate = FundamentalParametersAdapter.AdaptBDHBlendingDateFormat(endDate);
                getTransparencyRequest.offsetFromCurrent = offsetFromCurrent;
                // The offset is always flagged as specified, so a value of 0 is still sent.
                getTransparencyRequest.offsetFromCurrentSpecified = true;
                getTransparencyRequest.correlationId = correlationId;
                // For Unspecified, the Specified flag stays false and XmlSerializer leaves the
                // consolidation level out of the request.
                if (consolidationLevel != ParentConsolidatedChoice.Unspecified)
                 {
                    getTransparencyRequest.consolidationLevel = consolidationLevel;
                    getTransparencyRequest.consolidationLevelSpecified = true;
                }
                getTransparencyRequest.filingStatus = filingStatus;
                // The filing status is always sent, including its default value.
                getTransparencyRequest.filingStatusSpecified = true;
                if (getTransparencyRequest.clientId == null)
                {
                    getTransparencyRequest.clientId = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(getTransparencyRequest.clientId);
                // Overrides are copied only when a dictionary is given and the registry switch has
                // not disabled them. Each pair becomes one HistrtOverride in dictionary
                // enumeration order, so the array length equals overrides.Count.
                if (overrides != null && !ApiRegistrySettings.IsDisabledV2TransparencyOverrides)
                {
                    getTransparencyRequest.overrides = new HistrtOverride[overrides.Count];
                    int index = 0;
                    foreach (KeyValuePair<string, string> pair in overrides)
                    {
                        getTransparencyRequest.overrides[index] = new HistrtOverride();
                        getTransparencyRequest.overrides[index].name = pair.Key;
                        getTransparencyRequest.overrides[index].value = pair.Value;
                        index++;
                    }
                }

                // Send the transparency request
                eqfdmsrv.Request request = new eqfdmsrv.Request();
                // The element name here, the payload type from CreateTransparencyRequest and the
                // response wrapper below all read IsDisabledV2TransparencyRequest. All three must
                // resolve to the same V1 or V2 choice.
                request.ItemElementName = ApiRegistrySettings.IsDisabledV2TransparencyRequest ? ItemChoiceType1.GetTransparencyRequest : ItemChoiceType1.GetTransparencyRequestV2;
                // underlying is the concrete V1 or V2 request inside the wrapper, and that object,
                // not the wrapper, is what gets serialized.
                request.Item = getTransparencyRequest.underlying;
                // One guid names both dump files, for example {guid}_req.xml and {guid}_rsp.xml,
                // so each request can be matched with its reply.
                string guid = Guid.NewGuid().ToString();
                if (logDT) DebugLogging(typeof(eqfdmsrv.Request), request, guid, "req");
                eqfdmsrv.Response response = this._eqfdmsrvConnector.SendRequest(request, _timeout, false);
                if (logDT) DebugLogging(typeof(eqfdmsrv.Response), response, guid, "rsp");
                // If the reply item is not of the expected type, the as-cast passes null into the
                // wrapper rather than throwing here.
                if (ApiRegistrySettings.IsDisabledV2TransparencyRequest)
                {
                    // V1
                    return new GetTransparencyResponseWrapper(response.Item as GetTransparencyResponse);
                }
                else
                {
                    // V2
                    return new GetTransparencyResponseWrapperV2(response.Item as GetTransparencyResponseV2);
                }

            }
            catch (Exception e)
            {

                LOGGER.ErrorException("FundamentalRequestBasv - BDH transparency error:", e);
                return null;
            }

        }

        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetBdpDataTransparency
        //--------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sends a transparency request for the specified BDP fundamental metric.
        /// </summary>
        public IGetTransparencyResponse GetBdpDataTransparency(
            string ticker,
            string fieldId,
            string expectedValue,
            Dictionary<string, string> overrides,
            string correlationId)
        {
            // Follows the BDH flow but sets only the ticker, metric id, expected value,
            // correlation id and overrides. Periodicity, dates, consolidation and filing status
            // are not sent, and any exception is logged and becomes null.
            try
            {
                InitConnector();

                // create the transparency request
                IGetTransparencyRequest getTransparencyRequest = CreateTransparencyRequest();
                // The same ticker casing rule as the BDH method, so "abc us equity" is sent as
                // "ABC US Equity".
                getTransparencyRequest.ticker = ticker.ToUpper().Replace("EQUITY", "Equity");
                getTransparencyRequest.transparencyMetricId = fieldId;
                getTransparencyRequest.expectedValue = expectedValue;
                getTransparencyRequest.correlationId = correlationId;
                if (getTransparencyRequest.clientId == null)
                {
                    getTransparencyRequest.clientId = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(getTransparencyRequest.clientId);
                // Unlike the BDH method, overrides are copied whenever a dictionary is given, with
                // no registry switch checked.
                if (overrides != null)
                {
                    getTransparencyRequest.overrides = new HistrtOverride[overrides.Count];
                    int index = 0;
                    foreach (KeyValuePair<string, string> pair in overrides)
                    {
                        getTransparencyRequest.overrides[index] = new HistrtOverride();
                        getTransparencyRequest.overrides[index].name = pair.Key;
                        getTransparencyRequest.overrides[index].value = pair.Value;
                        // When the injection setting is on, two override keys are also copied into
                        // dedicated fields. EQY_FUND_YEAR sets fiscalYear and its Specified flag
                        // only if it parses as an Int32, so "abc" leaves both unset.
                        // EQY_FUND_PERIOD is copied as given.
                        if (ApiRegistrySettings.IsEnabledForInjectDateOverridesInDTRequest)
                        {
                            if (pair.Key == "EQY_FUND_YEAR")
                            {
                                int year = 0;
                                if (Int32.TryParse(pair.Value, out year))
                                {
                                    getTransparencyRequest.fiscalYear = year;
                                    getTransparencyRequest.fiscalYearSpecified = true;
                                }
                            }
                            else if (pair.Key == "EQY_FUND_PERIOD")
                            {
                                getTransparencyRequest.fiscalPeriod = pair.Value;
                            }
                        }
                        // The index advances for every pair, including the two injected keys, so
                        // those keys are still sent in the overrides array as well.
                        index++;
                    }
                }

                // Send the transparency request
                eqfdmsrv.Request request = new eqfdmsrv.Request();
                request.ItemElementName = ApiRegistrySettings.IsDisabledV2TransparencyRequest ? ItemChoiceType1.GetTransparencyRequest : ItemChoiceType1.GetTransparencyRequestV2;
                request.Item = getTransparencyRequest.underlying;
                string guid = Guid.NewGuid().ToString();
                if (logDT) DebugLogging(typeof(eqfdmsrv.Request), request, guid, "req");
                Response response = this._eqfdmsrvConnector.SendRequest(request, _timeout, false);
                if (logDT) DebugLogging(typeof(eqfdmsrv.Response), response, guid, "rsp");
                if (ApiRegistrySettings.IsDisabledV2TransparencyRequest)
                {
                    // V1
                    return new GetTransparencyResponseWrapper(response.Item as GetTransparencyResponse);
                }
                else
                {
                    // V2
                    return new GetTransparencyResponseWrapperV2(response.Item as GetTransparencyResponseV2);
                }
            }
            catch (Exception e)
            {

                LOGGER.ErrorException("FundamentalRequestBas - BDP transparency error:", e);
                return null;
            }
        }

        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetSegSeedRequest
        //--------------------------------------------------------------------------------------------------------------------------
        public GetSegSeedResponse GetSegSeedRequest(string ticker,
            string fieldId,
            string fiscalYear,
            string fiscalPeriodRaw,
            string expectedValue,
            string periodicity,
            CalendarTypeXSD calendarType,
            string startDate,
            string endDate,
            Int32 offsetFromCurrent,
            ParentConsolidatedChoice consolidationLevel,
            FilingStatusType filingStatus,
            string currency,
            string correlationId)
        {
            // Any exception is logged and the method returns null. For example, an
            // IndexOutOfRangeException is thrown when fieldId has fewer than six ';'-separated
            // parts.
            try
            {
                // Parce the metric id string into its component parts.
                string[] fieldIdParts = fieldId.Split(';');
                // fieldId parts are read as 1 naic, 2 brandid, 3 geoid, 4 seqKey and 5 measureId.
                // For example, "m;null;12;null;7;3" gives brandid "12", seqKey 7 and measureId 3,
                // and leaves naic and geoid unset.
                short year;
                // A fiscal year that is not numeric, or lies outside -32768..32767, ends the call
                // with null before any request is sent.
                if (!short.TryParse(fiscalYear, out year)) return null;
                Int32 tagVal = 0;
                // Non-numeric tag or measure parts fall back to 0 instead of failing the call.
                if (!Int32.TryParse(fieldIdParts[4], out tagVal)) tagVal = 0;
                Int32 measureVal = 0;
                if (!Int32.TryParse(fieldIdParts[5], out measureVal)) measureVal = 0;


                InitConnector();

                // Make a security info request to get bbid
                GetSecurityInfoResponse getSecurity = GetSecurityInfoResponse(ticker);
                if (getSecurity == null) return null;
                

                GetSegSeedRequest getSegSeedRequest = new GetSegSeedRequest();
                getSegSeedRequest.bbid = getSecurity.fundamentalBbid;
                // A part that starts with "null" is treated as absent and leaves its property
                // unset.
                if(!fieldIdParts[2].StartsWith("null")) getSegSeedRequest.brandid = fieldIdParts[2];
                // Only Default is sent as Parent. Every other choice, including Parent and
                // Unspecified, is sent as Consolidated.
                getSegSeedRequest.consolidationStatus = (consolidationLevel == ParentConsolidatedChoice.Default ? ParentConsolidationLevel.Parent : ParentConsolidationLevel.Consolidated);
                // The raw period string fills both fperiod and periodType.
                getSegSeedRequest.fperiod = fiscalPeriodRaw;
                // The filing status is sent as the name of its enum member, taken from ToString.
                getSegSeedRequest.fstatus = filingStatus.ToString();
                getSegSeedRequest.fyear = year;
                if (!fieldIdParts[3].StartsWith("null")) getSegSeedRequest.geoid = fieldIdParts[3];
                getSegSeedRequest.measureId = measureVal;
                getSegSeedRequest.measureIdSpecified = true;
                if (!fieldIdParts[1].StartsWith("null")) getSegSeedRequest.naic = fieldIdParts[1];
                getSegSeedRequest.periodDateSpecified = false;
                getSegSeedRequest.periodType = fiscalPeriodRaw;
                getSegSeedRequest.seqKey = tagVal;
                if (getSegSeedRequest.clientIdentification == null)
                {
                    getSegSeedRequest.clientIdentification = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(getSegSeedRequest.clientIdentification);

                // Send the seg seed request with data from the security info request
                eqfdmsrv.Request request = new eqfdmsrv.Request();
                request.ItemElementName = ItemChoiceType1.GetSegSeedRequest;
                request.Item = getSegSeedRequest;
                
                string guid = Guid.NewGuid().ToString();
                if (logDT)
                    DebugLogging(typeof(eqfdmsrv.Request), request, guid, "req");

                eqfdmsrv.Response response = this._eqfdmsrvConnector.SendRequest(request, _timeout, false);

                if (logDT)
                    DebugLogging(typeof(eqfdmsrv.Response), response, guid, "rsp");

                // Returns null when the reply item is not a GetSegSeedResponse.
                return response.Item as GetSegSeedResponse;
            }
            catch (Exception e)
            {
                LOGGER.ErrorException("FundamentalRequestBas - SegSeed transparency error:", e);
                return null;
            }
            
        }

        /// <summary>
        /// Sends a segment transparency request keyed by a seed obtained from GetSegSeedRequest.
        /// The request is built from the seed and currency, with values in millions and GAAP and
        /// language left unspecified.
        /// </summary>
        public TransparencyDataResponse GetSegTransparencyRequest(int seed,
            string ticker,
            string fieldId,
            string expectedValue,
            string periodicity,
            CalendarTypeXSD calendarType,
            string startDate,
            string endDate,
            Int32 offsetFromCurrent,
            ParentConsolidatedChoice consolidationLevel,
            FilingStatusType filingStatus,
            string currency,
            string correlationId)
            {
            // Any exception is logged and turned into a null result.
            try
            {
                InitConnector();

                SegTransparencyRequest skSegTransparency = new SegTransparencyRequest();
                skSegTransparency.currency = currency;
                skSegTransparency.gaapSpecified = false;
                skSegTransparency.langSpecified = false;
                skSegTransparency.segSeed = seed;
                skSegTransparency.unit = Unit.Millions;

                if (skSegTransparency.clientIdentification == null)
                {
                    skSegTransparency.clientIdentification = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(skSegTransparency.clientIdentification);


                eqfdmsrv.Request request = new eqfdmsrv.Request();
                request.ItemElementName = ItemChoiceType1.SegTransparencyRequest;
                request.Item = skSegTransparency;

                string guid = Guid.NewGuid().ToString();
                if (logDT)
                    DebugLogging(typeof(eqfdmsrv.Request), request, guid, "req");

                eqfdmsrv.Response response = this._eqfdmsrvConnector.SendRequest(request, _timeout, false);

                if (logDT)
                    DebugLogging(typeof(eqfdmsrv.Response), response, guid, "rsp");

                // Returns null when the reply item is not a TransparencyDataResponse.
                return response.Item as TransparencyDataResponse;
            }
            catch (Exception e)
            {
                LOGGER.ErrorException("FundamentalRequestBas - Seg transparency error:", e);
                return null;
            }
        }

        //--------------------------------------------------------------------------------------------------------------------------
        // Method: IFundamentalRequest.GetFundamentalsReport
        //--------------------------------------------------------------------------------------------------------------------------
        public Response GetFundamentalsReport(
            string security,
            int templateId,
            DisplayOrder displayOrder,
            Periodicity periodicity,
            string currency,
            FilingStatusType filingStatus,
            CalendarTypeXSD calendarType,
            eqfdmsrv.ParentConsolidatedChoice consolidationType,
            ExtendedDateRange dateRange,
            bool getFieldMnemonic)
        {
            // This method has no try/catch, so connector, date-format or dump exceptions reach the
            // caller. It returns the raw Response rather than the unwrapped item.
            InitConnector();
            DataRequestType dataRequestType = new DataRequestType();
            dataRequestType.templateId = templateId;
            dataRequestType.ticker = security;
            dataRequestType.currency = currency;
            dataRequestType.filingStatus1 = filingStatus;
            dataRequestType.filingStatus2 = filingStatus;
            dataRequestType.dateRange = new DateRange();
            // Relative dates become offset strings through GetFormattedDateRange, and absolute
            // ones use ExtendedDate.ToString.
            dataRequestType.dateRange.beginDate = GetFormattedDateRange(dateRange.StartDate);
            dataRequestType.dateRange.endDate = GetFormattedDateRange(dateRange.EndDate);
            dataRequestType.periodicity = periodicity;
            dataRequestType.displayOrder = displayOrder;
            // consecutiveNARule depends on periodicity: Annual gives 2, Quarterly 3, anything else
            // 4. GetFundamentalsData and GetSecurityInfoFundamentalsData use the same table, so
            // all three must change together.
            switch (periodicity)
            {
                case Periodicity.Annual:
                    dataRequestType.consecutiveNARule = 2;
                    break;
                case Periodicity.Quarterly:
                    dataRequestType.consecutiveNARule = 3;
                    break;
                default:
                    dataRequestType.consecutiveNARule = 4;
                    break;
            }
            dataRequestType.consecutiveNARuleSpecified = true;
            // This is the initial value only; the two blocks below may overwrite it.
            dataRequestType.consolidationStatus = consolidationType;
            dataRequestType.calenderType = calendarType;
            dataRequestType.allowDynamicT12 = true;
            dataRequestType.checkForGrowthAvgAllNa = true;

            // Field mnemonics are included only when the caller asks. NA suppression is explicitly
            // off and quick fields are disallowed.
            dataRequestType.getFieldMnemonic = getFieldMnemonic;
            dataRequestType.suppressArdNA = false;
            dataRequestType.suppressArdNASpecified = true;
            dataRequestType.allowQuickFields = false;

            if (dataRequestType.clientIdentification == null)
            {
                dataRequestType.clientIdentification = new ClientIdentification();
            }
            FundamentalRequestClientId.SetClientId(dataRequestType.clientIdentification);

            // Set the pgo option in the request based on the template ID
            if (templateId == 123456901 || templateId == 123456902)
            {
                // Only these two template ids get a PGEO option: the first maps to PGDL and the
                // second to GODL. Every other id leaves withPGEO unspecified.
                dataRequestType.withPGEO = templateId == 123456901 ? OptionPGEO.PGDL : OptionPGEO.GODL;
                dataRequestType.withPGEOSpecified = true;
                
                // Set the pc options in the request for PGO/GODL being sent as ARD's
                if (consolidationType == ParentConsolidatedChoice.Consolidated)
                {
                    dataRequestType.consolidationStatus = ParentConsolidatedChoice.Parent;
                }
            }

            // Unless the registry switch disables it, the caller's original value is translated:
            // Consolidated is sent as Parent, Default as Consolidated, and Parent or Unspecified
            // pass through. Because this block runs last, Default with a PGEO template ends as
            // Consolidated.
            if (!ApiRegistrySettings.IsDisabledDLDataRequestHack)
            {
                if(consolidationType == ParentConsolidatedChoice.Consolidated)
                {
                    dataRequestType.consolidationStatus = ParentConsolidatedChoice.Parent;
                }

                if(consolidationType == ParentConsolidatedChoice.Default)
                {
                    dataRequestType.consolidationStatus = ParentConsolidatedChoice.Consolidated;
                }
            }

            // Send the request
            string guid = Guid.NewGuid().ToString();
            // This overload dumps the inner DataRequestType rather than the Request envelope, so
            // its req file has a different root element from the other methods' dumps.
            if (logDT) DebugLogging(typeof(DataRequestType), dataRequestType, guid, "req");

            eqfdmsrv.Request request = new eqfdmsrv.Request();
            request.ItemElementName = ItemChoiceType1.DataRequest;
            request.Item = dataRequestType;           

            Response response = this._eqfdmsrvConnector.SendRequest(request, _timeout, false);

            if (logDT) DebugLogging(typeof(Response), response, guid, "rsp");

            return response;
        }
        /// <summary>
        /// The DL overload takes a string template id and sends a DlDataRequest, choosing the quick
        /// or standard template type from isCustomTemplate. It has no try/catch, so a date string
        /// that is not numeric makes Convert.ToInt32 throw to the caller.
        /// </summary>
        public eqfdmsrv.Response GetFundamentalsReport(
    string security,
    string templateId,
    DisplayOrder displayOrder,
    Periodicity periodicity,
    string currency,
    FilingStatusType filingStatus,
    CalendarTypeXSD calendarType,
    eqfdmsrv.ParentConsolidatedChoice consolidationType,
    ExtendedDateRange dateRange,
    bool getFieldMnemonic,
    bool isCustomTemplate)
        {
            InitConnector();
            DlDataRequest req = new DlDataRequest();

            req.templateType = isCustomTemplate? TemplateType.quickTemplate : TemplateType.standardTemplate;
            req.templateId = templateId;
            req.ticker = security;
            req.currency = currency;
            req.filingStatus = filingStatus;
            // Periodicities without a DL counterpart become Indifferent; see
            // ConvertToDlPeriodicity.
            req.periodicity = ConvertToDlPeriodicity(periodicity);
            if (req.clientIdentification == null)
            {
                req.clientIdentification = new ClientIdentification();
            }
            FundamentalRequestClientId.SetClientId(req.clientIdentification);

            // If either end of the range is relative, only endDate and a period count are sent,
            // and beginDate stays unspecified. The count is the start date's offset count, so an
            // offset of 4 units gives numPeriods 4.
            if (dateRange.StartDate.IsRelative || dateRange.EndDate.IsRelative)
            {
                req.endDate = Convert.ToInt32(dateRange.EndDate.ToString());
                req.endDateSpecified = true;
                req.numPeriods = GetNumberOfPeriods(dateRange.StartDate);
            }
            else
            {
                // An absolute range sends both ends as integers converted from
                // ExtendedDate.ToString, together with a fixed period count.
                req.endDate = Convert.ToInt32(dateRange.EndDate.ToString());
                req.endDateSpecified = true;
                req.beginDate = Convert.ToInt32(dateRange.StartDate.ToString());
                req.beginDateSpecified = true;
                req.numPeriods = 50; // to match what we do on terminal
            }

            // The consolidation level is sent as given, without the translation that the
            // DataRequestType overload applies.
            req.pc = consolidationType;
            req.calenderType = calendarType;
            // fetch the calculated items
            req.cdp = true;
            req.referenceItems = true;

            // If the template id specified is either the Product or Geographic build template, specify them accordingly on the request.
            if (templateId == "700001")
            {
                req.product = PgeoRequestType.PGDL;
            }
            else if (templateId == "700002")
            {
                req.geographic = PgeoRequestType.PGDL;
            }


            // Send the request
            String guid = Guid.NewGuid().ToString();
            if (logDT) DebugLogging(typeof(DlDataRequest), req, guid, "req");

            eqfdmsrv.Request request = new eqfdmsrv.Request();
            request.ItemElementName = ItemChoiceType1.DlDataRequest;
            request.Item = req;
            eqfdmsrv.Response response = this._eqfdmsrvConnector.SendRequest(request, this._timeout, false);

            if (logDT) DebugLogging(typeof(Response), response, guid, "rsp");

            // For ascending order, the columns and the row values are reversed.
            if (response == null)
            {
                // A null response, or a reply that is not a DlDataResponse, is returned unchanged;
                // reordering applies only to DL replies.
                return response;
            }
           DlDataResponse dataResponse = response.Item as DlDataResponse;
            if (dataResponse == null)
            {
                return response;
            }

            // The columns array is reversed in place, and then each row reverses only its first
            // min(columns, values) entries. For example, 3 columns and 5 values reverse positions
            // 0 to 2 and leave positions 3 and 4 in place. Rows with a null field or null values
            // are skipped.
            if (response != null && displayOrder == DisplayOrder.Ascending)
            {


                if (dataResponse.columns != null)
                {
                    Array.Reverse(dataResponse.columns);
                }
                if (dataResponse.rows != null)
                {
                    Array.ForEach(dataResponse.rows, r =>
                    {
                        if (r.@field != null && r.@field.values != null && dataResponse.columns != null)
                        {
                            Array.Reverse(r.@field.values, 0, Math.Min(dataResponse.columns.Length, r.@field.values.Length));
                        }
                    });
                }
            }

            return response;
        }

        /// <summary>
        /// Returns the raw Response for one field's description, with the ticker cased as in the
        /// transparency methods. Any exception is logged and null is returned.
        /// </summary>
        public eqfdmsrv.Response GetFieldDescription(string security, string fieldId)
        {
            try
            {
                InitConnector();

                // Create our request
                FieldDescriptionRequestType req = new FieldDescriptionRequestType();
                req.ticker = security.ToUpper().Replace("EQUITY", "Equity");
                req.fieldId = fieldId;
                if (req.clientIdentification == null)
                {
                    req.clientIdentification = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(req.clientIdentification);

                // Send the request
                Request request = new Request();
                request.ItemElementName = ItemChoiceType1.FieldDescriptionRequest;
                request.Item = req;
                return _eqfdmsrvConnector.SendRequest(request, _timeout, false);

            }
            catch (Exception e)
            {

                LOGGER.ErrorException("FundamentalRequestBas - Field Description error:", e);
            }
            return null;
        }

        /// <summary>
        /// Requests notes for one fiscal period and year and returns the raw Response. Any
        /// exception is logged and null is returned.
        /// </summary>
        public eqfdmsrv.Response GetPeriodNotes(string security, short fiscalPeriod, short fiscalYear)
        {
            try
            {
                InitConnector();

                // Create our request
                PeriodNotesRequestType req = new PeriodNotesRequestType();
                req.ticker = security.ToUpper().Replace("EQUITY", "Equity");
                req.fperiod = fiscalPeriod;
                req.fyear = fiscalYear;
                if (req.clientIdentification == null)
                {
                    req.clientIdentification = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(req.clientIdentification);

                // Send the request
                Request request = new Request();
                request.ItemElementName = ItemChoiceType1.PeriodNotesRequest;
                request.Item = req;
                return _eqfdmsrvConnector.SendRequest(request, _timeout, false);

            }
            catch (Exception e)
            {

                LOGGER.ErrorException("FundamentalRequestBas - Period notes error:", e);
            }
            return null;
        }

        /// <summary>
        /// Returns the template metadata, or null when the reply is another type or anything
        /// throws.
        /// </summary>
        public MetaDataResponseType GetTemplateList()
        {
            try
            {
                InitConnector();

                // Create our request
                MetaDataRequestType req = new MetaDataRequestType();
                req.ticker = "IBM US Equity"; // dummy required item
                if (req.clientIdentification == null)
                {
                    req.clientIdentification = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(req.clientIdentification);

                // Send the request
                Request request = new Request();
                request.ItemElementName = ItemChoiceType1.MetaDataRequest;
                request.Item = req;
                eqfdmsrv.Response response = _eqfdmsrvConnector.SendRequest(request, _timeout, false);

                return response.Item as MetaDataResponseType;
            }
            catch (Exception e)
            {

                LOGGER.ErrorException("FundamentalRequestBas - Template list error:", e);
                return null;
            }
        }

        /// <summary>
        /// Returns true only when a security info reply exists and its consolidatedCoco is not -1.
        /// A failed lookup counts as not applicable.
        /// </summary>
        public bool IsConsolidationLevelApplicable(string security)
        {
            GetSecurityInfoResponse response = GetSecurityInfoResponse(security);

            if (response == null)
               return false;

            if (response.consolidatedCoco == -1)
            {
                return false;
            }

     
            return true;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates a new transparency request for the type set in the setting
        /// </summary>
        /// <returns></returns>
        private static IGetTransparencyRequest CreateTransparencyRequest()
        {
            // Wraps a V1 or V2 request behind one interface so that callers fill a single set of
            // properties. The setting read here must match the element name and response wrapper
            // that the callers choose later.
            if (ApiRegistrySettings.IsDisabledV2TransparencyRequest)
            {
                // V1
                return new GetTransparencyRequestWrapper(new GetTransparencyRequest());
            }
            else
            {
                // V2
                return new GetTransparencyRequestWrapperV2(new GetTransparencyRequestV2());
            }

        }

        /// <summary>
        /// Maps request periodicities to DL ones, with FiscalYearToDate becoming ScalarTotal. Any
        /// value not listed falls back to the initial Indifferent.
        /// </summary>
        private DlPeriodicity ConvertToDlPeriodicity(Periodicity periodicity)
        {
            DlPeriodicity dlPeriodicity = DlPeriodicity.Indifferent;
            switch (periodicity)
            {
                case Periodicity.Annual:
                    dlPeriodicity = DlPeriodicity.Annual;
                    break;
                case Periodicity.FiscalYearToDate:
                    dlPeriodicity = DlPeriodicity.ScalarTotal;
                    break;
                case Periodicity.Indifferent:
                    dlPeriodicity = DlPeriodicity.Indifferent;
                    break;
                case Periodicity.Latest:
                    dlPeriodicity = DlPeriodicity.Latest;
                    break;
                case Periodicity.Quarterly:
                    dlPeriodicity = DlPeriodicity.Quarterly;
                    break;
            }
            return dlPeriodicity;
        }

        /// <summary>
        /// Converts an ExtendedDate object into the relevant string to send to the Fundamentals server.
        /// </summary>
        /// <param name="extendedDate"></param>
        /// <returns></returns>
        private string GetFormattedDateRange(ExtendedDate extendedDate)
        {
            // Relative dates become a sign, count and unit letter: Minus, 4, Year gives "-4A", and
            // Plus, 2, Quarter gives "+2Q". An unmapped unit adds no letter, giving for example
            // "-4".
            if (extendedDate.IsRelative)
            {
                return string.Format("{0}{1}{2}",
                    ((extendedDate.Offset.Direction == OffsetDirection.Minus) ? "-" : "+"),
                    extendedDate.Offset.Count,
                    ConvertPeriodUnit(extendedDate.Offset.PeriodUnit));
            }
            else
            {
                return extendedDate.ToString();
            }
        }

        /// <summary>
        /// Gets the number of periods from an extended date
        /// </summary>
        /// <param name="extendedDate"></param>
        /// <returns></returns>
        private int GetNumberOfPeriods(ExtendedDate extendedDate)
        {
            // Only the offset count is used, and direction and period unit are ignored, so "-4A"
            // and "+4Q" both give 4.
            return Convert.ToInt32(extendedDate.Offset.Count);
        }

        /// <summary>
        /// Converts a period unit, in the form of an enum value, to a string value to be sent to the Fundamentals server.
        /// </summary>
        /// <param name="periodUnit"></param>
        /// <returns></returns>
        private string ConvertPeriodUnit(PeriodUnit periodUnit)
        {
            // Each unit maps to one letter. Year maps to "A", and any other unit gives an empty
            // string.
            switch (periodUnit)
            {
                case PeriodUnit.Day:
                    return "D";
                case PeriodUnit.Month:
                    return "M";
                case PeriodUnit.Quarter:
                    return "Q";
                case PeriodUnit.SemiAnnual:
                    return "S";
                case PeriodUnit.Week:
                    return "W";
                case PeriodUnit.Year:
                    return "A";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the list of data rows for a specified security, template, and parent / consolidated choice.
        /// </summary>
        /// <param name="security"></param>
        /// <param name="templateId"></param>
        /// <param name="consolidation"></param>
        /// <returns></returns>
        private DataRowType[] GetDataRowTypes(string security, Int32 templateId, ParentConsolidatedChoice consolidation)
        {
            // Fixed parameters for listing field rows: default filing status, "-4FY" as the begin
            // date, annual periodicity, company calendar, suppressNA false and ascending order.
            Response response = GetFundamentalsData(security, templateId, FilingStatusType.Default, "-4FY",
                eqfdmsrv.Periodicity.Annual, consolidation, CalendarTypeXSD.Company, false, DisplayOrder.Ascending);

            if (response != null)
            {
                if (response.Item is DataResponseType)
                {
                    // dataRows itself may be null, which GetListOfFieldID treats the same as no
                    // response.
                    return (response.Item as DataResponseType).dataRows;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets fundamentals ARD data for a specified security and template, as well as the dispaly selections made in the ARD control.
        /// </summary>
        /// <param name="security"></param>
        /// <param name="templateId"></param>
        /// <param name="filingStatus"></param>
        /// <param name="beginDate"></param>
        /// <param name="periodicity"></param>
        /// <param name="consolidationType"></param>
        /// <param name="calendarType"></param>
        /// <param name="suppressNA"></param>
        /// <param name="displayOrder"></param>
        /// <returns></returns>
        private Response GetFundamentalsData(string security,
                                             Int32 templateId,
                                             FilingStatusType filingStatus,
                                             string beginDate,
                                             Periodicity periodicity,
                                             ParentConsolidatedChoice consolidationType,
                                             CalendarTypeXSD calendarType,
                                             bool suppressNA,
                                             DisplayOrder displayOrder)
        {

            // Shared by GetARDReport and GetDataRowTypes. It sends a DataRequestV2 with an empty
            // endDate, has no try/catch, and returns the raw Response.
            InitConnector();

            DataRequestType dataRequestType = new DataRequestType();
            dataRequestType.templateId = templateId;
            dataRequestType.ticker = security;
            // The currency is fixed here, so callers on this path cannot change it.
            dataRequestType.currency = "USD";
            dataRequestType.filingStatus1 = filingStatus;
            dataRequestType.filingStatus2 = filingStatus;
            dataRequestType.dateRange = new DateRange();
            dataRequestType.dateRange.beginDate = beginDate;
            dataRequestType.dateRange.endDate = "";
            dataRequestType.periodicity = periodicity;
            dataRequestType.displayOrder = displayOrder;

            // Same periodicity-to-rule table as both GetFundamentalsReport overload and
            // GetSecurityInfoFundamentalsData.
            switch (periodicity)
            {
                case Periodicity.Annual:
                    dataRequestType.consecutiveNARule = 2;
                    break;
                case Periodicity.Quarterly:
                    dataRequestType.consecutiveNARule = 3;
                    break;
                default:
                    dataRequestType.consecutiveNARule = 4;
                    break;
            }
            dataRequestType.consecutiveNARuleSpecified = true;
            dataRequestType.consolidationStatus = consolidationType;
            dataRequestType.calenderType = calendarType;
            dataRequestType.allowDynamicT12 = true;
            dataRequestType.checkForGrowthAvgAllNa = true;
            dataRequestType.suppressArdNA = suppressNA;
            dataRequestType.suppressArdNASpecified = true;

            if (dataRequestType.clientIdentification == null)
            {
                dataRequestType.clientIdentification = new ClientIdentification();
            }
            FundamentalRequestClientId.SetClientId(dataRequestType.clientIdentification);


            eqfdmsrv.Request request = new eqfdmsrv.Request();
            request.ItemElementName = ItemChoiceType1.DataRequestV2;
            
            request.Item = dataRequestType;
            string guid = Guid.NewGuid().ToString();
            if (logDT)
                DebugLogging(typeof(eqfdmsrv.Request), request, guid, "req");

            eqfdmsrv.Response response = this._eqfdmsrvConnector.SendRequest(request, this._timeout, false);

            if (logDT)
                DebugLogging(typeof(eqfdmsrv.Response), response, guid, "rsp");

            return response;
        }

        /// <summary>
        /// Builds the fuller non-ARD DataRequestV2, which needs a security info reply for bbid,
        /// industry, GAAP and coco. Returns null when no such reply can be obtained.
        /// </summary>
        private Response GetSecurityInfoFundamentalsData(
            GetSecurityInfoResponse securityInfoResponse,
            string security,
            Int32 templateId,
            FilingStatusType filingStatus,
            string beginDate,
            Periodicity periodicity,
            ParentConsolidatedChoice consolidationType,
            CalendarTypeXSD calendarType,
            bool suppressNA,
            DisplayOrder displayOrder,
            string currency)
        {
            // Make a security info request to get GO default, if one was not supplied.
            if (securityInfoResponse == null)
            {
                // Fetched only when the caller passed none. GetARDReport passes the reply it
                // already has when consolidation started as Unspecified.
                securityInfoResponse = GetSecurityInfoResponse(security);
            }
            if (securityInfoResponse == null)
            {
                return null;
            }

            InitConnector();

            DataRequestType dataRequestType = new DataRequestType();
            dataRequestType.templateId = templateId;
            dataRequestType.ticker = security;
            dataRequestType.currency = currency;
            dataRequestType.filingStatus1 = filingStatus;
            dataRequestType.filingStatus2 = filingStatus;
            dataRequestType.dateRange = new DateRange();
            dataRequestType.dateRange.beginDate = beginDate;
            dataRequestType.dateRange.endDate = "";
            dataRequestType.periodicity = periodicity;
            dataRequestType.displayOrder = displayOrder;
            switch (periodicity)
            {
                case Periodicity.Annual:
                    dataRequestType.consecutiveNARule = 2;
                    break;
                case Periodicity.Quarterly:
                    dataRequestType.consecutiveNARule = 3;
                    break;
                default:
                    dataRequestType.consecutiveNARule = 4;
                    break;
            }
            dataRequestType.consecutiveNARuleSpecified = true;
            dataRequestType.consolidationStatus = consolidationType;
            dataRequestType.calenderType = calendarType;
            dataRequestType.allowDynamicT12 = true;
            dataRequestType.checkForGrowthAvgAllNa = true;
            dataRequestType.suppressArdNA = suppressNA;
            dataRequestType.suppressArdNASpecified = true;
            dataRequestType.numEstimatesRequested = 0;
            dataRequestType.fieldList = null;
            dataRequestType.showOperationIds = true;
            dataRequestType.showOperationIdsSpecified = true;
            dataRequestType.thousandsSeparator = ThousandsSeparator.Comma;
            dataRequestType.scaling = UserDefaultScaling.Default;
            dataRequestType.pPeriodChoice = periodicity;
            dataRequestType.pPeriodChoiceSpecified = true;
            dataRequestType.industry = securityInfoResponse.specialIndustryType;
            dataRequestType.industrySpecified = true;
            dataRequestType.lang = 1;
            dataRequestType.langSpecified = true;
            dataRequestType.bbid = securityInfoResponse.fundamentalBbid;
            dataRequestType.bbidSpecified = true;

            // Set the appropriate COCO and PC options    
            if (consolidationType == ParentConsolidatedChoice.Consolidated)
            {
                // The coco depends on the level: Consolidated uses consolidatedCoco and Default
                // uses parentCoco, each narrowed to Int16 by a cast. Other levels leave coco
                // unspecified and keep the status set above.
                dataRequestType.coco = (Int16)securityInfoResponse.consolidatedCoco;
                dataRequestType.consolidationStatus = ParentConsolidatedChoice.Consolidated;
                dataRequestType.cocoSpecified = true;
            }
            else if (consolidationType == ParentConsolidatedChoice.Default)
            {
                dataRequestType.coco = (Int16)securityInfoResponse.parentCoco;
                dataRequestType.consolidationStatus = ParentConsolidatedChoice.Default;
                dataRequestType.cocoSpecified = true;
            }

            // Specity how to deal with ARD rows that have trailing values on the first column, but don't have a value for all columns.
            // Detailed explanation: On ARD columns with trailing values (i.e. CAGR), Companies may be requesting these columns for some
            // new data item which they are calculating for every LTM period. That item, for older periods has no value as they can't
            // calculate it. Usually the row is removed because ARD removes the row when the first column substantive value is empty, but that is common when there are trailing values.
            // Additionally, formulae-based fields will have NA values for certain estimates that cannot be calculated with the data present.
            // In those cases the user would want A optional way to display the historical columns even though the row has NA for all columns
            // except the trailing ones. GrowthOrAverageType can be set to NONE to display the row even if all columns are NA.
            dataRequestType.growthOrAverage = new GrowthOrAverage();
            dataRequestType.growthOrAverage.type = GrowthOrAverageType.None;
            // The growth period count is taken from beginDate by dropping the first character and
            // the last two: "-4FY" becomes "4FY", then "4", then 4. A shorter or non-numeric
            // beginDate throws here, and nothing in this method catches it.
            string formattedDate = beginDate.Remove(0, 1);
            string parsedFormattedDate = formattedDate.Substring(0, formattedDate.Length - 2);
            dataRequestType.growthOrAverage.numPeriods = Convert.ToInt32(parsedFormattedDate);

            // Set rest of options
            dataRequestType.withPGEO = FundamentalDataMapper.GetPGEO(templateId);
            dataRequestType.withPGEOSpecified = true;
            dataRequestType.gaap = securityInfoResponse.userPrefGaap;
            dataRequestType.gaapSpecified = true;
            dataRequestType.secret = null;
            // allowDynamicT12 and checkForGrowthAvgAllNa are assigned again with the same values
            // as above, so both places must stay in step.
            dataRequestType.allowDynamicT12 = true;
            dataRequestType.allowCustomFields = false;
            dataRequestType.checkForGrowthAvgAllNa = true;
            dataRequestType.includeCdp = true;
            dataRequestType.includeRefItems = true;
            if (dataRequestType.clientIdentification == null)
            {
                dataRequestType.clientIdentification = new ClientIdentification();
            }
            FundamentalRequestClientId.SetClientId(dataRequestType.clientIdentification);

            eqfdmsrv.Request request = new eqfdmsrv.Request();
            request.ItemElementName = ItemChoiceType1.DataRequestV2;
            request.Item = dataRequestType;
            // This path writes no debug dump and has no try/catch, so connector exceptions reach
            // GetARDReport's caller.
            Response response = this._eqfdmsrvConnector.SendRequest(request, this._timeout, false);
           
            return response;
        }

        /// <summary>
        /// Makes a security info request and returns the relevant response.
        /// </summary>
        /// <param name="security"></param>
        /// <returns></returns>
        private GetSecurityInfoResponse GetSecurityInfoResponse(string security)
        {
            // Sends the same request shape as the inline lookup in GetARDReport. Returns null on
            // any exception or when the reply is another type.
            try
            {
                InitConnector();

                // Create our request
                GetSecurityInfoRequest req = new GetSecurityInfoRequest();
                req.ticker = security;
                req.callerPWHO = "API";
                req.getUserPreferences = GetUserPreferences.Yes;
                req.getUserPreferencesSpecified = true;
                if (req.clientIdentification == null)
                {
                    req.clientIdentification = new ClientIdentification();
                }
                FundamentalRequestClientId.SetClientId(req.clientIdentification);
               
                // send the request
                Request request = new Request();
                request.ItemElementName = ItemChoiceType1.GetSecurityInfoRequest;              
                request.Item = req;

                Response response = this._eqfdmsrvConnector.SendRequest(request, this._timeout, false);
                return response.Item as GetSecurityInfoResponse;
            }
            catch (Exception e)
            {
                // Handle exceptions in a semi-graceful manner
                LOGGER.ErrorException("FundamentalRequestBas - Security info error:", e);
            }
            return null;
        }

        /// <summary>
        /// Makes a get templates request and returns the relevant response.
        /// </summary>
        /// <param name="security"></param>
        /// <returns></returns>
        private Response GetFATemplates(string security)
        {
            // Makes two sequential calls through the same connector. This security info request
            // differs from GetSecurityInfoResponse: it asks for IncludeGo preferences and annual
            // periods, and it sets lang 1.
            InitConnector();

            // Create our request
            GetSecurityInfoRequest req = new GetSecurityInfoRequest();
            req.ticker = security;
            req.callerPWHO = "API";
            req.getUserPreferences = GetUserPreferences.IncludeGo;
            req.getPeriods = GetPeriods.Annual;
            req.getGuidance = false;
            req.getRelativeIndices = false;
            req.lang = 1;
            req.langSpecified = true;
            
            if (req.clientIdentification == null)
            {
                req.clientIdentification = new ClientIdentification();
            }
            FundamentalRequestClientId.SetClientId(req.clientIdentification);

            // Send the request                   
            Request secRequest = new Request();
            secRequest.ItemElementName = ItemChoiceType1.GetSecurityInfoRequest;
            secRequest.Item = req;
            Response secResponse = this._eqfdmsrvConnector.SendRequest(secRequest, this._timeout, false);
            GetSecurityInfoResponse secResp = secResponse == null ? null : secResponse.Item as GetSecurityInfoResponse;
            if (secResp == null)
            {
                // On failure, the security info response (or null) is returned instead of a
                // templates reply, so callers must check the item type.
                return secResponse;
            }

            // Create the GetTemplates request specifying dynamic SS reports.
            GetTemplatesRequest templateRequest = new GetTemplatesRequest();
            templateRequest.mnemonic = "SS";
            templateRequest.ticker = security;
            templateRequest.coco = 1;
            // The templates request copies bbid, company type and special industry type from the
            // first reply.
            templateRequest.bbid = secResp.fundamentalBbid;
            templateRequest.companyType = secResp.companyType;
            templateRequest.specialIndustryType = secResp.specialIndustryType;
            templateRequest.type = GetTemplatesRequestType.Any;
            templateRequest.typeSpecified = true;
            templateRequest.searchTerm = null;
            templateRequest.lang = 1;
            templateRequest.langSpecified = true;
            templateRequest.gaapSpecified = false;
            templateRequest.expandNodeIds = null;
            if (templateRequest.clientIdentification == null)
            {
                templateRequest.clientIdentification = new ClientIdentification();
            }
            FundamentalRequestClientId.SetClientId(templateRequest.clientIdentification);
            
            // Send the request
            secRequest.ItemElementName = ItemChoiceType1.GetTemplatesRequest;
            secRequest.Item = templateRequest;
            return this._eqfdmsrvConnector.SendRequest(secRequest, this._timeout, false);
        }

        /// <summary>
        /// Serializes the object with XmlSerializer for the given type, decodes the bytes as UTF-8
        /// and writes them to dt\{guid}_{suffix}.xml under the temp path. The folder is created on
        /// first use, and a file with the same name is overwritten. IO errors are not caught here:
        /// inside the transparency and seg methods they end in those methods' catch blocks as null,
        /// and in the data methods they reach the caller.
        /// </summary>
        private void DebugLogging(Type t, object toLog, String log_guid, string suffix)
        {
            XmlSerializer serializer = new XmlSerializer(t);
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, toLog);
                UTF8Encoding utf8enc = new UTF8Encoding();
                if (!Directory.Exists(String.Format("{0}\\dt", Path.GetTempPath())))
                    Directory.CreateDirectory(String.Format("{0}\\dt", Path.GetTempPath()));
                using (StreamWriter file = new StreamWriter(String.Format("{0}\\dt\\{1}_{2}.xml", Path.GetTempPath(), log_guid, suffix)))
                {
                    file.WriteLine(utf8enc.GetString(stream.ToArray()));
                }
            }
        }

        /// <summary>
        /// Disposes the connector, then suppresses finalization because the finalizer would have
        /// nothing left to release.
        /// </summary>
        public void Dispose()
        {
           //Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit path (disposing true) touches the connector. Nulling the field lets a
        /// later InitConnector build a new connector. _isDisposed is set on every call and does not
        /// block further requests.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (_eqfdmsrvConnector != null)
                    {
                        _eqfdmsrvConnector.Dispose();
                        _eqfdmsrvConnector = null;
                    }
                 }
            }
            _isDisposed = true;
        }


        #endregion private methods

    }
}
