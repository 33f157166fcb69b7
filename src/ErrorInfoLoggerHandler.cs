using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// Receives error information returned by a transparency request.
	/// </summary>
	public delegate void ErrorInfoLoggerHandler(eqfdmsrv.ErrorInfoResponse errorInfo);
}
