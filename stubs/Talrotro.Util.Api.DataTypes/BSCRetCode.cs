// Stand-in for the terminal API's BSCRetCode: the status codes a request returns to the add-in.
namespace Talrotro.Util.Api.DataTypes
{
    public enum BSCRetCode
    {
        ok = 0,
        close = 1
    }
}
