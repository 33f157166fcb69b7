/*
 * Gives read-only access to one MultiSecurityDefinitionItems value for chart code.
 */
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel.Charts
{
	public interface IMultiSecurityDefinitionItemsModel
	{
		MultiSecurityDefinitionItems MultiSecurityDefinitionItems { get; }
	}
}
