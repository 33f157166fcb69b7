namespace Talrotro.OfficeTools.DataModel.Bas
{
    /// <summary>A util which can be used to encapsulate the potentially volotile entitlement information in one place.</summary>
    public class FundamentalRequestClientId
    {
        /// <summary>Program id registered with the fundamentals service.</summary>
        private const int RegisteredProgramId = 0; // placeholder

        /// <summary>Sets the client id.</summary>
        /// <param name="clientId">The client id.</param>
        public static void SetClientId(eqfdmsrv.ClientIdentification clientId)
        {
            // We use a fixed value here so the plugs don't have to have identical emrs profiles before using the plugs
            clientId.pwhoId = RegisteredProgramId;
        }
    }
}
