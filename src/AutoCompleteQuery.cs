using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// The UniqueId returned by SendNewQuery is the handle that CancelQuery expects.
	/// </summary>
	public interface IAutoCompleteQuery
	{
        event AutoCompleteResultsEvent AutoCompleteResultsEventHandler;
        event AutoCompleteErrorEvent AutoCompleteErrorEventHandler;
        /// <summary>
		/// Sends a new query, with the old one cancelled
		/// </summary>
		UniqueId SendNewQuery(string security);

		/// <summary>
		/// Cancels the existing query
		/// </summary>
		/// <param name="uniqueId"></param>
        void CancelQuery(UniqueId uniqueId);
	}

	public delegate void AutoCompleteResultsEvent(Talrotro.OfficeTools.DataModel.autocsvc.record[] records);
	/// <summary>
	/// Errors arrive as a plain message string, separate from the results event.
	/// </summary>
	public delegate void AutoCompleteErrorEvent(string error);
}
