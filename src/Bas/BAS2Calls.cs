namespace Talrotro.OfficeTools.DataModel.Bas
{
    /// <summary>
    /// The values are set explicitly and are not sequential, so moving or adding members leaves
    /// these two unchanged; changing a number changes what GetTemplates receives through its
    /// templatesType argument.
    /// </summary>
    public enum TemplatesType
    {
        FeaturedTemplates = 1245958,
        SegmentAnalysis = 374908
    }
}
namespace Talrotro.OfficeTools.DataModel.Bas
{
    public interface IFundamentalRequest2
    {
        /// <summary>
        /// Disposes the object.
        /// </summary>
        void Dispose();

        /// <summary>
        /// This method is used to obtain historical ARD data to populate
        /// an historical ARD report.
        /// </summary>
        /// <remarks>This method passes <c>templateId</c> to <c>eqfdmsrv</c>.</remarks>
        /// <param name="security">Security identifier currently only type 'C' is supported by this service hook.</param>
        /// <param name="templateId">This field is the user defined identifier for a fundamentals template to be executed.</param>
        /// <param name="filingStatus">A <c>FilingStatusType</c> value describing the fundamental data filing type desired.</param>
        /// <param name="beginDate">Start date of an historical period.</param>
        /// <param name="periodicity">A <c>Periodicity</c> value describes the format this data should be presented in, for example is it presented monthly, quarterly, yearly, etc.</param>
        /// <param name="consolidationType">A <c>ParentConsolidatedChoice</c> value describing the consolidation level desired for company setup.</param>
        /// <param name="calendarType">A <c>CalendarTypeXSD</c> value describing the calendarization convention assumed by the presented data.</param>
        /// <param name="displayOrder">A <c>DisplayOrder</c> value describes the desired way to present data chronologically or comparatively.</param>
        /// <param name="currency">A desired reporting currency must be specified.  The value must comply with the underlying data source.  Valid examples: "", "USD", "EUR", "ORIGINAL".</param>
        /// <returns>The historical ARD data. This data does not contain the startDate and endDate values for the economic periods; the startDate and endDate values are present in the supplied fundamentals template.</returns>
        /// 
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getARDReport",
        RequestElementName = "GetARDReport",
        RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetARDReportResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DataResponse")]
        eqfdmsrv.DataResponseType GetARDReport([System.Xml.Serialization.XmlElementAttribute()] string security,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")] int templateId,
            eqfdmsrv.FilingStatusType filingStatus,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string beginDate,
            eqfdmsrv.Periodicity periodicity,
            eqfdmsrv.ParentConsolidatedChoice consolidationType,
            eqfdmsrv.CalendarTypeXSD calendarType,
            eqfdmsrv.DisplayOrder displayOrder,
            [System.Xml.Serialization.XmlElementAttribute()] string currency,
            bool isArd);

        /// <summary>
        /// This method is used to obtain the transparency data of BDH (Talrotro Data History).
        /// </summary>
        /// <param name="ticker">A valid ticker.</param>
        /// <param name="fieldId">A valid BDH field.</param>
        /// <param name="expectedValue">A value retrieved from a recent BDH request.</param>
        /// <param name="periodicity">The "per" setting that was used for a recent BDH request.</param>
        /// <param name="calendarType">The "Calendarization" setting that was used for a recent BDH request.</param>
        /// <param name="startDate">The "startDt" setting that was used for a recent BDH request.</param>
        /// <param name="endDate">The "endDt" setting that was used for a recent BDH request.</param>
        /// <param name="offsetFromCurrent">A valid nonzero number of periods between the retrieved value and the most recent data available.</param>
        /// <param name="consolidationLevel">The consolidation setting that was used for a recent BDH request.</param>
        /// <param name="filingStatus">The filing status setting that was used for a recent BDH request.</param>
        /// <param name="currency">The currency setting that was used for a recent BDH request.</param>
        /// <param name="overrides">The overrides of the static data field</param>
        /// <param name="correlationId">A string correlation id that must uniquely identify this request and will be returned in the response.</param>
        /// <returns>The transparency data for the value retrieved by the prior BDH request. This data will not contain startDate and endDate information for economic periods.</returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getBdhDataTransparency",
        RequestElementName = "BdhDataTransparency", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "BdhDataTransparencyResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        eqfdmsrv.IGetTransparencyResponse GetBdhDataTransparency([System.Xml.Serialization.XmlElementAttribute()] string ticker,
            [System.Xml.Serialization.XmlElementAttribute()] string fieldId,
            [System.Xml.Serialization.XmlElementAttribute()] string expectedValue,
            [System.Xml.Serialization.XmlElementAttribute()] string periodicity,
            eqfdmsrv.CalendarTypeXSD calendarType,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string startDate,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string endDate,
            int offsetFromCurrent,
            eqfdmsrv.ParentConsolidatedChoice consolidationLevel,
            eqfdmsrv.FilingStatusType filingStatus,
            [System.Xml.Serialization.XmlElementAttribute()] string currency,
            [System.Xml.Serialization.XmlElementAttribute("overrides")] System.Collections.Generic.Dictionary<string, string> overrides,
            [System.Xml.Serialization.XmlElementAttribute()] string correlationId);

        /// <summary>
        /// This method is used to obtain transparency data of BDP (Talrotro Data Point).
        /// </summary>
        /// <param name="ticker">A valid ticker.</param>
        /// <param name="fieldId">A valid BDP field.</param>
        /// <param name="expectedValue">The value for the field that was returned in a prior BDP request.</param>
        /// <param name="overrides">The static data overrides</param>
        /// <param name="correlationId">A string correlation id that must uniquely identify this request and will be returned in the response.</param>
        /// <returns>The transparency data for the value retrieved by the prior BDP request. This data will not contain startDate and endDate information for economic periods.</returns>
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(eqfdmsrv.AsReportedTransparencyResponse))]
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(eqfdmsrv.ImpliedTransparencyResponse))]
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(eqfdmsrv.AsPresentedTransparencyResponse))]
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(eqfdmsrv.InstanceDocumentTransparencyResponse))]
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(eqfdmsrv.DocumentTransparencyResponse))]
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(eqfdmsrv.StockScreenerTransparencyResponse))]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getBdpDataTransparency",
        RequestElementName = "BdpDataTransparency", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "BdpDataTransparencyResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        eqfdmsrv.IGetTransparencyResponse GetBdpDataTransparency([System.Xml.Serialization.XmlElementAttribute()] string ticker,
            [System.Xml.Serialization.XmlElementAttribute()] string fieldId,
            [System.Xml.Serialization.XmlElementAttribute()] string expectedValue,
            [System.Xml.Serialization.XmlElementAttribute("overrides")] System.Collections.Generic.Dictionary<string, string> overrides,
            [System.Xml.Serialization.XmlElementAttribute()] string correlationId);

        /// <summary>
        /// This method is used to obtain data to populate the FIELD DESCRIPTION area in 
        /// the <c>fundamentals.xls</c> and <c>ardreport.xls</c> templates.
        /// A financial field that may provide multiple data items within the reporting period; this function will return the description of the specific field, 
        /// this function is not supported for all workstation enablers
        /// ARD2 - this method does not support WKS.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getFieldDescription",
        RequestElementName = "FieldDescription", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "FieldDescriptionResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FieldDescriptionResponse")]
        eqfdmsrv.Response GetFieldDescription([System.Xml.Serialization.XmlElementAttribute()] string security,
            [System.Xml.Serialization.XmlElementAttribute()] string fieldId);

        /// <summary>
        /// This method is typically used to populate the DATA area in the <c>fundamentals.xls</c> and <c>ardreport.xls</c> templates.
        /// </summary>
        /// <remarks>This method passes <c>templateId</c> to <c>eqfdmsrv</c>.</remarks>
        /// <param name="security">The security identifier. Defaults to IBM US Equity in the UI.</param>
        /// <param name="templateId">This field is the user defined identifier for a fundamentals template to be executed. Defaults to five in the UI.</param>
        /// <param name="displayOrder">A <c>DisplayOrder</c> value describes the desired way to present data chonologically or comparatively.</param>
        /// <param name="periodicity">A <c>Periodicity</c> value describes the format this data should be presented in, for example is it presented monthly, quarterly, yearly, etc.</param>
        /// <param name="currency">A desired reporting currency must be specified.  The value must comply with the underlying data source.  Valid examples: "", "USD", "EUR", "ORIGINAL".</param>
        /// <param name="filingStatus">A <c>FilingStatusType</c> value describing the fundamental data filing type desired.</param>
        /// <param name="calendarType">A <c>CalendarTypeXSD</c> value describing the calendarization convention assumed by the presented data.</param>
        /// <param name="consolidationType">A <c>ParentConsolidatedChoice</c> value describing the consolidation level desired for company setup.</param>
        /// <param name="dateRange">This field is an instance of a <c>ExtendedDateRange</c> object; it contains two <c>BasDateTime</c> predicates.  The data row will hide columns that correspond to date boundary.</param>
        /// <param name="getFieldMnemonic">This field is a boolean indicating whether the <c>mnemonic</c> value is provided as part of the <c>GetTemplateResponse</c>.
        /// <br /><br />
        /// The presentation of mnemonics for standard segments is available (e.g. <c>GateriaResults</c> for Gaming Machines Segment).
        /// The standard T-data segments which display a mnemonic (when <c>getFieldMnemonic</c> is set to “True”) are:
        /// <code>
        /// Gaming Machines = GateriaResults
        /// Movie Exhibition = CinemarkResults
        /// Residential Homebuilding = HomebuildersResults
        /// Health Maintenance Organizations = HMOResults
        /// Regional Telecommunications Providers = TelecomsResults
        /// Non-Captive Diversified Banks = BanksResults
        /// Software = SoftwareResults
        /// Specialty Pharmaceutical Companies = PharmaSpecialityResults
        /// Generic Pharmaceutical Companies = PharmaGenericResults
        /// Full Service Casinos = HarrahsResults
        /// </code></param>
        /// <returns>The fundamental data.</returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getFundamentalsReport",
        RequestElementName = "GetFundamentalsReport", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetFundamentalsReportResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FundamentalsDataResponse")]
        eqfdmsrv.Response GetFundamentalsReport([System.Xml.Serialization.XmlElementAttribute()] string security,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")] int templateId,
            eqfdmsrv.DisplayOrder displayOrder,
            eqfdmsrv.Periodicity periodicity,
            [System.Xml.Serialization.XmlElementAttribute()] string currency,
            eqfdmsrv.FilingStatusType filingStatus,
            eqfdmsrv.CalendarTypeXSD calendarType,
            eqfdmsrv.ParentConsolidatedChoice consolidationType,
            Talrotro.Util.Api.DataTypes.ExtendedDateRange dateRange,
            bool getFieldMnemonic);

        /// <summary>
        /// This method is typically used to populate the DATA area in the <c>fundamentals.xls</c> and <c>ardreport.xls</c> templates.
        /// </summary>
        /// <remarks>This method passes <c>templateId</c> to <c>eqfdmsrv</c>.</remarks>
        /// <param name="security">The security identifier. Defaults to IBM US Equity in the UI.</param>
        /// <param name="templateId">This field is the user defined identifier for a fundamentals template to be executed. Defaults to five in the UI.</param>
        /// <param name="displayOrder">A <c>DisplayOrder</c> value describes the desired way to present data chonologically or comparatively.</param>
        /// <param name="periodicity">A <c>Periodicity</c> value describes the format this data should be presented in, for example is it presented monthly, quarterly, yearly, etc.</param>
        /// <param name="currency">A desired reporting currency must be specified.  The value must comply with the underlying data source.  Valid examples: "", "USD", "EUR", "ORIGINAL".</param>
        /// <param name="filingStatus">A <c>FilingStatusType</c> value describing the fundamental data filing type desired.</param>
        /// <param name="calendarType">A <c>CalendarTypeXSD</c> value describing the calendarization convention assumed by the presented data.</param>
        /// <param name="consolidationType">A <c>ParentConsolidatedChoice</c> value describing the consolidation level desired for company setup.</param>
        /// <param name="dateRange">This field is an instance of a <c>ExtendedDateRange</c> object; it contains two <c>BasDateTime</c> predicates.  The data row will hide columns that correspond to date boundary.</param>
        /// <param name="getFieldMnemonic">This field is a boolean indicating whether the <c>mnemonic</c> value is provided as part of the <c>GetTemplateResponse</c>.
        /// <br /><br />
        /// The presentation of mnemonics for standard segments is available (e.g. <c>GateriaResults</c> for Gaming Machines Segment).
        /// The standard T-data segments which display a mnemonic (when <c>getFieldMnemonic</c> is set to “True”) are:
        /// <code>
        /// Gaming Machines = GateriaResults
        /// Movie Exhibition = CinemarkResults
        /// Residential Homebuilding = HomebuildersResults
        /// Health Maintenance Organizations = HMOResults
        /// Regional Telecommunications Providers = TelecomsResults
        /// Non-Captive Diversified Banks = BanksResults
        /// Software = SoftwareResults
        /// Specialty Pharmaceutical Companies = PharmaSpecialityResults
        /// Generic Pharmaceutical Companies = PharmaGenericResults
        /// Full Service Casinos = HarrahsResults
        /// </code></param>
        /// <param name="isCustomTemplate">This field is a boolean indicating whether the <c>customtemplate</c> value is provided as part of the <c>FundamentalsDataResponse</c>.
        /// <br /><br />
        /// The presentation of customtemplate for standard segments is available (e.g. <c>GateriaResults</c> for Gaming Machines Segment).
        /// The standard T-data segments which display a mnemonic (when <c>isCustomTemplate</c> is set to “True”, <c>SegmentName</c> will have CustomTemplate as a suffix) are:
        /// <code>
        /// Gaming Machines = GateriaResultsCustomTemplate
        /// Movie Exhibition = CinemarkResultsCustomTemplate
        /// Residential Homebuilding = HomebuildersResultsCustomTemplate
        /// Health Maintenance Organizations = HMOResultsCustomTemplate
        /// Regional Telecommunications Providers = TelecomsResultsCustomTemplate
        /// Non-Captive Diversified Banks = BanksResultsCustomTemplate
        /// Software = SoftwareResultsCustomTemplate
        /// Specialty Pharmaceutical Companies = PharmaSpecialityResultsCustomTemplates
        /// Generic Pharmaceutical Companies = PharmaGenericResultsCustomTemplate
        /// Full Service Casinos = HarrahsResultsCustomTemplate
        /// </code></param>
        /// <returns>The fundamental data.</returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getFundamentalsReport",
        RequestElementName = "GetFundamentalsReport", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetFundamentalsReportResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FundamentalsDataResponse")]
        eqfdmsrv.Response GetFundamentalsReport([System.Xml.Serialization.XmlElementAttribute()] string security,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")] string templateId,
            eqfdmsrv.DisplayOrder displayOrder,
            eqfdmsrv.Periodicity periodicity,
            [System.Xml.Serialization.XmlElementAttribute()] string currency,
            eqfdmsrv.FilingStatusType filingStatus,
            eqfdmsrv.CalendarTypeXSD calendarType,
            eqfdmsrv.ParentConsolidatedChoice consolidationType,
            Talrotro.Util.Api.DataTypes.ExtendedDateRange dateRange,
            bool getFieldMnemonic,
            bool isCustomTemplate);

        //public method to get list of fundamental fields for XBBG
        System.Collections.Generic.List<FundamentalField> GetListOfFieldID(string security, int templateId);

        /// <summary>
        /// This method is used to obtain fundamental financial honnotes, 
        /// these notes provide insight about how a specific datum was reff
        /// to support table definition more information is needed to make a fully qualified constraint set
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getPeriodNotes",
        RequestElementName = "PeriodNotes", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetPeriodNotesResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("PeriodNotesResponse")]
        eqfdmsrv.Response GetPeriodNotes([System.Xml.Serialization.XmlElementAttribute()] string security,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")] short fiscalPeriod,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")] short fiscalYear);

        /// <summary>
        /// This method is used to obtain a SEG-seed from which the transparency data of BDH could be obtained.
        /// SEG-seed is the encryption of parameters supported in the transparency feature of BDH, e.g. static data fields, 
        /// "per" setting, "Calendarization" setting, "Currency" setting, "filing status" setting and "consolidation" setting.
        /// </summary>
        /// <param name="ticker">A valid ticker.</param>
        /// <param name="fieldId">A valid BDH field.</param>
        /// <param name="fiscalYear">The year setting that was used for a recent BDH request.</param>
        /// <param name="fiscalPeriodRaw">The retrieved value from a prior BDH request.</param>
        /// <param name="expectedValue">A value retrieved from a recent BDH request.</param>
        /// <param name="periodicity">The "per" setting that was used for a recent BDH request.</param>
        /// <param name="calendarType">The "Calendarization" Type to be used for the request.</param>
        /// <param name="startDate">The "startDt" setting that was used for a recent BDH request.</param>
        /// <param name="endDate">The "endDt" setting that was used for a recent BDH request.</param>
        /// <param name="offsetFromCurrent">A valid nonzero number of periods between the retrieved value and the most recent data available.</param>
        /// <param name="consolidationLevel">The consolidation setting that was used for a recent BDH request.</param>
        /// <param name="filingStatus">The filing status setting that was used for a recent BDH request.</param>
        /// <param name="currency">The currency setting that was used for a recent BDH request.</param>
        /// <param name="correlationId">A string correlation id that must uniquely identify this request and will be returned in the response.</param>
        /// <returns>The SEG-seed for the value retrieved by the prior BDH request.</returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getSegSeedRequest",
        RequestElementName = "GetSegSeedRequest", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetSegSeeResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSegSeedResponse")]
        eqfdmsrv.GetSegSeedResponse GetSegSeedRequest([System.Xml.Serialization.XmlElementAttribute()] string ticker,
            [System.Xml.Serialization.XmlElementAttribute()] string fieldId,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string fiscalYear,
            [System.Xml.Serialization.XmlElementAttribute()] string fiscalPeriodRaw,
            [System.Xml.Serialization.XmlElementAttribute()] string expectedValue,
            [System.Xml.Serialization.XmlElementAttribute()] string periodicity,
            eqfdmsrv.CalendarTypeXSD calendarType,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string startDate,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string endDate,
            int offsetFromCurrent,
            eqfdmsrv.ParentConsolidatedChoice consolidationLevel,
            eqfdmsrv.FilingStatusType filingStatus,
            [System.Xml.Serialization.XmlElementAttribute()] string currency,
            [System.Xml.Serialization.XmlElementAttribute()] string correlationId);

        /// <summary>
        /// This method is used to obtain the transparency data which the SEG-seed represents.
        /// </summary>
        /// <param name="seed">The SEG-seed from a prior BDH-get-seg-seed-request.</param>
        /// <param name="ticker">A valid ticker.</param>
        /// <param name="fieldId">A valid BDH field.</param>
        /// <param name="expectedValue">A value retrieved from a recent BDH request.</param>
        /// <param name="periodicity">The "per" setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="calendarType">The "Calendarization" setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="startDate">The "startDt" setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="endDate">The "endDt" setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="offsetFromCurrent">A valid nonzero number of periods between the retrieved value and the most recent data available.</param>
        /// <param name="consolidationLevel">The consolidation setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="filingStatus">The filing status setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="currency">The currency setting that was used for a recent BDH-get-seg-seed-request.</param>
        /// <param name="correlationId">A string correlation id that must uniquely identify this request and will be returned in the response.</param>
        /// <returns>The transparency data which the SEG-seed represents.</returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/GetSegTransparencyRequest",
        RequestElementName = "GetSegTransparencyRequest", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetSegTransparencyResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSegTransparencyResponse")]
        eqfdmsrv.TransparencyDataResponse GetSegTransparencyRequest(int seed,
            [System.Xml.Serialization.XmlElementAttribute()] string ticker,
            [System.Xml.Serialization.XmlElementAttribute()] string fieldId,
            [System.Xml.Serialization.XmlElementAttribute()] string expectedValue,
            [System.Xml.Serialization.XmlElementAttribute()] string periodicity,
            eqfdmsrv.CalendarTypeXSD calendarType,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string startDate,
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")] string endDate,
            int offsetFromCurrent,
            eqfdmsrv.ParentConsolidatedChoice consolidationLevel,
            eqfdmsrv.FilingStatusType filingStatus,
            [System.Xml.Serialization.XmlElementAttribute()] string currency,
            [System.Xml.Serialization.XmlElementAttribute()] string correlationId);

        /// <summary>
        /// This method is used to obtain a template list
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.example/services/eqfdmsrv/getTemplateListRequest",
        RequestElementName = "GetTemplateList", RequestNamespace = "http://soap.example/services/eqfdmsrv/",
        ResponseElementName = "GetTemplateListResponse",
        ResponseNamespace = "http://soap.example/services/eqfdmsrv/",
        Use = System.Web.Services.Description.SoapBindingUse.Literal,
        ParameterStyle = global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTemplateListResponse")]
        eqfdmsrv.MetaDataResponseType GetTemplateList();

        /// <summary>
        /// This method is used to get segment analysis template names
        /// </summary>
        System.Collections.Generic.List<FundamentalTemplateData> GetTemplates(string security, TemplatesType templatesType);

        /// <summary>
        /// This method is used to check the eligibility of a security for consolidation level attribute.
        /// </summary>
        System.Boolean IsConsolidationLevelApplicable(string security);
    }
}
