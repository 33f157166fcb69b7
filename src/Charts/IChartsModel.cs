/*
 * Declares a spread-or-ratio choice and a chart model holding a name and a PersistToG flag.
 */
using Talrotro.OfficeTools.DataModel.Charts;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel.Charts
{
	public enum SpreadRatio
	{
		None,
		Spread,
		Ratio
	}

	public interface IChartsModel
	{
		string ChartName { get; set; }

		bool PersistToG { get; set; }
	}
}
