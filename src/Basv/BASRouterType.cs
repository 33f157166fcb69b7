/*
 * Router choices; ServiceInformation maps one to a base URL through BasvUrlBuilder.GetURL.
 */
namespace Talrotro.OfficeTools.DataModel.Basv
{
    public enum BASRouterType
    {
        Dev,
        Alpha,
        Beta,
        Prod,
        Node
    };
}
