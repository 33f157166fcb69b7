namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using Basv;

    using eqfdmsrv;

    using Talrotro.Util;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// Shared utilities for Transparency implementations
    /// </summary>
    public class EqfdmTransparencyRequest : ITransparencyRequest, IDisposable
    {
        #region Fields

        /// <summary>
        /// Equity Fundamental Messages
        /// </summary>
        private Bas.IFundamentalRequest2 _fundamentalRequestBas;

        /// <summary>
        /// Tracks whether this instance has already freed its resources
        /// </summary>
        private bool _isDisposed = false;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EqfdmTransparencyRequest"/> class
        /// </summary>
        public EqfdmTransparencyRequest()
        {
            // Both Execute overloads recreate this when it is null, which is the state Dispose
            // leaves it in.
            this._fundamentalRequestBas = new FundamentalRequestBasv();
        }

        /// <summary>
        /// Allows an object to try to free resources and perform other cleanup 
        /// operations before it is reclaimed by garbage collection
        /// </summary>
        ~EqfdmTransparencyRequest()
        {
            // The finalizer passes false, so the request object is released only through an
            // explicit Dispose().
            Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieve the transparency of a fundamental item for a fiscal period through the BDH transparency request
        /// </summary>
        /// <returns>
        /// 0 if success, 1 otherwise
        /// </returns>
        public int Execute(
            Security security,
            ArdService3.TemplateLevelEnum templateLevel,
            int templateId,
            string currency,
            ArdService3.FilingStatusEnum filingStatus,
            ArdService3.ConsolidationLevelEnum consolidationLevel,
            string fieldId,
            string fiscalYear,
            string fiscalPeriod,
            out String baseUrl,
            out String[] fieldLabel,
            out String[] formula,
            out String[] transparencyText)
        {
            baseUrl = null;
            // Every out value starts as null, so each failure path returns 1 with nulls, except
            // for values already assigned before a throw.
            fieldLabel = formula = transparencyText = null;

            try
            {
                if (this._fundamentalRequestBas == null)
                {
                    this._fundamentalRequestBas = new FundamentalRequestBasv();
                }

                // The period string is fiscalPeriod followed by fiscalYear and is passed as both
                // start and end. The enums are mapped by member name, so a name with no match
                // throws and the method returns 1.
                GetTransparencyData[] items =
                    this._fundamentalRequestBas.GetBdhDataTransparency(
                           security.DisplayName,
                           fieldId,
                           null,
                           null,
                           CalendarTypeXSD.Company,
                           fiscalPeriod + fiscalYear,
                           fiscalPeriod + fiscalYear,
                           0,
                           (ParentConsolidatedChoice)Enum.Parse(typeof(ParentConsolidatedChoice), consolidationLevel.ToString()),
                           (FilingStatusType)Enum.Parse(typeof(FilingStatusType), filingStatus.ToString()),
                           currency,
                           null,
                           null).transparencyTreeData;

                // An empty or null tree throws here and is reported as 1. The URL comes from the
                // first item only, and the three arrays run parallel to items.
                baseUrl = items[0].url;
                fieldLabel = items.Select(item => item.fieldDescription).ToArray();
                formula = items.Select(item => item.operationId).ToArray();
                transparencyText = items.Select(item => item.value).ToArray();
                return 0;
            }
            catch
            {
                // Every exception, including a null security, collapses to 1 and the cause is
                // discarded.
                return 1;
            }
        }

        /// <summary>
        /// Retrieve transparency information using the EQFDM API
        /// </summary>
        /// <param name="ticker">
        /// ticker of the instrument to supply data for
        /// </param>
        /// <param name="fieldId">
        /// field id of the fundamental item to retrieve
        /// </param>
        /// <param name="fiscalYear">
        /// fiscal year of the fundametal item to retrieve
        /// </param>
        /// <param name="fiscalPeriod">
        /// fiscal period of the fundamental item to retrieve
        /// </param>
        /// <param name="fiscalPeriodRaw">
        /// raw fiscal period of the fundamental item to retrieve
        /// </param>
        /// <param name="periodicity">
        /// periodicity of the time series to generate
        /// </param>
        /// <param name="calendarType">
        /// section of calendar to work on when necessary
        /// </param>
        /// <param name="startDate">
        /// first date of the time seies to generate
        /// </param>
        /// <param name="endDate">
        /// last date of the time series to generate
        /// </param>
        /// <param name="offsetFromCurrent">
        /// offset from current fiscal year to retrieve
        /// </param>
        /// <param name="consolidationLevel">
        /// type of data to retrieve if applicable
        /// </param>
        /// <param name="filingStatus">
        /// status of the filing
        /// </param>
        /// <param name="currency">
        /// currency of the value of the item to retrieve
        /// </param>
        /// <param name="getTransparencyResponse">
        /// XML transparency response
        /// </param>
        /// <returns>
        /// 0 if success, 1 otherwise
        /// </returns>
        public int Execute(
            Security ticker,
            string fieldId,
            string fiscalYear,
            string fiscalPeriod,
            string fiscalPeriodRaw,
            string expectedValue,
            string periodicity,
            CalendarTypeXSD calendarType,
            string startDate,
            string endDate,
            int offsetFromCurrent,
            ParentConsolidatedChoice consolidationLevel,
            FilingStatusType filingStatus,
            string currency,
            string correlationId,
            bool isBdpRequest,                       
            Dictionary<string, string> overrides,
            ErrorInfoLoggerHandler errorInfoLogger,
            out IGetTransparencyResponse getTransparencyResponse,
            out bool isConsolidationLevelApplicable)
        {
            getTransparencyResponse = null;
            isConsolidationLevelApplicable = false;

            try
            {
                if (this._fundamentalRequestBas == null)
                {
                    this._fundamentalRequestBas = new FundamentalRequestBasv();
                }

                // Asked before the request kind is chosen, so this value is kept even when a later
                // step fails and 1 is returned.
                isConsolidationLevelApplicable = this._fundamentalRequestBas.IsConsolidationLevelApplicable(ticker.DisplayName);

                if (isBdpRequest)
                {
                    // BDP requests use only the display name, field id, expected value, overrides
                    // and correlation id; the period, date, consolidation, filing and currency
                    // arguments are not sent.
                    getTransparencyResponse =
                        this._fundamentalRequestBas.GetBdpDataTransparency(ticker.DisplayName, fieldId, expectedValue, overrides, correlationId);
                }
                else
                {
                    // Segment field ids go through two calls: first a seed, then the transparency
                    // for that seed. A null fieldId throws and gives 1.
                    if (fieldId.StartsWith("segp;"))
                    {
                        GetSegSeedResponse segSeedResponse =
                            this._fundamentalRequestBas.GetSegSeedRequest(
                                   ticker.DisplayName,
                                   fieldId,
                                   fiscalYear,
                                   fiscalPeriodRaw,
                                   expectedValue,
                                   periodicity,
                                   calendarType,
                                   startDate,
                                   endDate,
                                   offsetFromCurrent,
                                   consolidationLevel,
                                   filingStatus,
                                   currency,
                                   correlationId);

                        // A seed of 0 counts as no seed, so the second call is skipped.
                        if (segSeedResponse == null || segSeedResponse.seed == 0)
                        {
                            return 1;
                        }

                        TransparencyDataResponse transparencyDataResponse =
                            this._fundamentalRequestBas.GetSegTransparencyRequest(
                                   segSeedResponse.seed,
                                   ticker.DisplayName,
                                   fieldId,
                                   expectedValue,
                                   periodicity,
                                   calendarType,
                                   startDate,
                                   endDate,
                                   offsetFromCurrent,
                                   consolidationLevel,
                                   filingStatus,
                                   currency,
                                   correlationId);

                        // A false transparency flag means no data; a null transparencyData throws
                        // and is also reported as 1.
                        if (transparencyDataResponse == null ||
                            !transparencyDataResponse.transparencyData.transparency)
                        {
                            return 1;
                        }

                        GetTransparencyData transparencyData = new GetTransparencyData();

                        // The registry setting picks the V1 response wrapper; otherwise V2 is
                        // used. Only summary and tree data are filled on either.
                        if (ApiRegistrySettings.IsDisabledV2TransparencyRequest)
                        {
                            getTransparencyResponse = new GetTransparencyResponseWrapper(new GetTransparencyResponse());
                        }
                        else
                        {
                            getTransparencyResponse = new GetTransparencyResponseWrapperV2(new GetTransparencyResponseV2());
                        }
                        
                        getTransparencyResponse.summary = "Segment";
                        // Segment responses always hold exactly one tree item.
                        getTransparencyResponse.transparencyTreeData = new GetTransparencyData[1] { transparencyData };
                        transparencyData.url = "http://portal.example/ard_viewer/RenderWithSrcDoc.do?type=doc";

                        short parsedFiscalYear;
                        // The parse result is ignored: text that is not a number, or one above
                        // 32767, leaves the year at 0.
                        short.TryParse(fiscalYear, out parsedFiscalYear);
                        transparencyData.fiscalYear = parsedFiscalYear;

                        // The raw period is used here, not the formatted fiscalPeriod.
                        transparencyData.fiscalPeriod = fiscalPeriodRaw;
                        // Built as "<fieldId>-<segSequenceNumber>", e.g. field id "X" with
                        // sequence 3 gives "X-3".
                        transparencyData.fieldId =
                            transparencyDataResponse.transparencyData.fieldId +
                            "-" +
                            transparencyDataResponse.transparencyData.segSequenceNumber;
                        transparencyData.fieldDescription =
                            transparencyDataResponse.transparencyData.fieldLabel;
                        transparencyData.operationId = string.Empty;
                        transparencyData.value = transparencyDataResponse.transparencyData.value.ToString();
                        // Built as "<ardXmlId>;<sourceDocId>".
                        transparencyData.ardXmlId =
                            transparencyDataResponse.transparencyData.ardXmlId
                            + ";"
                            + transparencyDataResponse.transparencyData.sourceDocId;
                        transparencyData.currency = transparencyDataResponse.transparencyData.curr;
                        transparencyData.units = transparencyDataResponse.transparencyData.units.ToString();
                    }
                    else
                    {
                        getTransparencyResponse =
                            this._fundamentalRequestBas.GetBdhDataTransparency(
                                   ticker.DisplayName,
                                   fieldId,
                                   expectedValue,
                                   periodicity,
                                   calendarType,
                                   startDate,
                                   endDate,
                                   offsetFromCurrent,
                                   consolidationLevel,
                                   filingStatus,
                                   currency,
                                   overrides,
                                   correlationId);
                    }
                }
                
                // The logger is called only for a positive code with a non-empty message. A null
                // errorInfoLogger throws here, so 1 is returned even though a response arrived.
                if (getTransparencyResponse != null && getTransparencyResponse.errorInfo != null && getTransparencyResponse.errorInfo.ErrorCode > 0 && !string.IsNullOrEmpty(getTransparencyResponse.errorInfo.ErrorMessage))
                {
                    errorInfoLogger.Invoke(getTransparencyResponse.errorInfo);
                }

                // A response that carries error info still returns 0; only a missing response
                // returns 1.
                if (getTransparencyResponse == null)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                // Out values already assigned before the throw keep their values.
                return 1;
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Frees resources explicitly
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup already ran, so the finalizer would have nothing to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees resources held by this instance, either because 
        /// the Dispose() method was called or because the Garbage Collector 
        /// is freeing this instance.
        /// </summary>
        /// <param name="disposing">
        /// Indicates whether disposal was implicit (from Dispose()) or explicit (finalised by GC)
        /// </param>
        protected void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                // The request object is touched only on explicit disposal, never from the
                // finalizer.
                if (disposing)
                {
                    if (this._fundamentalRequestBas != null)
                    {
                        this._fundamentalRequestBas.Dispose();
                        // Cleared so Execute knows it must create a new one.
                        this._fundamentalRequestBas = null;
                    }
                }
            }
            // Marked on both paths, so a repeated Dispose() does nothing.
            this._isDisposed = true;
        }
        #endregion
    }
}
