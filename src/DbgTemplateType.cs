/*
 * Lists template output kinds, named by file extension: xls, doc, htm, dat.
 */
namespace Talrotro.OfficeTools.DataModel
{
	public enum DbgTemplateType
	{
		xls,
		doc,
		htm,
		dat
	};
}
