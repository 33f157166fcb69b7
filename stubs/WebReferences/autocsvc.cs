// Stand-in for the data model's autocsvc web reference: the auto-complete record type.
namespace Talrotro.OfficeTools.DataModel.autocsvc
{
    public class record
    {
    }
}
