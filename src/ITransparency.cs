/*
 * Declares a disposable transparency request with two Execute overloads, each returning an int
 * status and passing its results back through out parameters.
 */
using System;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// ITransparencyRequest provides execution of a transparency request. It hides the <c>Dispose()</c> method
	/// in <c>TransparencyRequestProxy</c>.
	/// </summary>
	public interface ITransparencyRequest : IDisposable
	{
		/// <summary>
		/// Template-based form: takes ArdService3 template level, filing status and consolidation
		/// settings for one field and fiscal period, and returns a base URL plus arrays of field
		/// labels, formulas and transparency text.
		/// </summary>
		int Execute(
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
			out String[] transparencyText
			);

		/// <summary>
		/// Settings-based form: takes eqfdmsrv settings like those of the BDH transparency and
		/// SEG-seed calls, plus an isBdpRequest flag, overrides and an ErrorInfoLoggerHandler. It
		/// outputs an IGetTransparencyResponse and a consolidation-applicability flag.
		/// </summary>
		int Execute(
			Security ticker,
			string fieldId,
			string fiscalYear,
			string fiscalPeriod,
			string fiscalPeriodRaw,
			string expectedValue,
			string periodicity,
			eqfdmsrv.CalendarTypeXSD calendarType,
			string startDate,
			string endDate,
			int offsetFromCurrent,
			eqfdmsrv.ParentConsolidatedChoice consolidationLevel,
			eqfdmsrv.FilingStatusType filingStatus,
			string currency,
			string correlationId,
			bool isBdpRequest,
			System.Collections.Generic.Dictionary<string, string> Overrides,
			ErrorInfoLoggerHandler errorInfoLogger,
			out eqfdmsrv.IGetTransparencyResponse getTransparencyResponse,
			out bool isConsolidationLevelApplicable);
	}
}
