using System;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// IFieldDescriptionRequest provides execution of a field description request.  It hides the <c>Dispose()</c> method
	/// in <c>FieldDescriptionRequestProxy</c>. 
	/// </summary>
	public interface IFieldDescriptionRequest : IDisposable
	{
		/// <summary>
		/// Execute a field description request for a given fiscal year and period.
		/// </summary>
		/// <param name="security">The security.</param>
		/// <param name="templateLevel">The template level.</param>
		/// <param name="templateId">The template identifier (template category for template level standard labels).</param>
		/// <param name="currency">The currency.</param>
		/// <param name="filingStatus">The filing status.</param>
		/// <param name="consolidationLevel">The consolidation level.</param>
		/// <param name="fieldId">The field identifier.</param>
		/// <param name="fiscalYear">The fiscal year.</param>
		/// <param name="fiscalPeriod">The fiscal period.</param>
		/// <param name="fieldDescription">The returned field description is passed back in this parameter.</param>
		/// <returns>DPS status code, <c>0</c> for OK.</returns>
		int Execute(
			Security security,
			string templateLevel,
			int templateId,
			string currency,
			string filingStatus,
			string consolidationLevel,
			string fieldId,
			string fiscalYear,
			string fiscalPeriod,
			out string fieldDescription
			);
	}
}
