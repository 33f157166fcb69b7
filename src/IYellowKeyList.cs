/*
 * Read-only indexed list of MARKETSECTOR values, with its count in Length.
 */
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	public interface IYellowKeyList
	{
		int Length { get; }
		MARKETSECTOR this[int index] { get; }
	}
}
