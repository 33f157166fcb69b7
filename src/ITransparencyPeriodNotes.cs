/*
 * Disposable request for one field's fiscal-period notes; Execute returns an int status and writes
 * the notes to an out string.
 */
using System;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	public interface ITransparencyPeriodNotesRequest : IDisposable
	{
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
			out String periodNotes
			);
	}
}
