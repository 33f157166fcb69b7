namespace Talrotro.OfficeTools.DataModel
{
    using System;

    /// <summary>
    /// This class represents the list of fundamental templates available to query.
    /// </summary>
    public class FundamentalsTemplate
    {
        public string Name;
        public int Id;
        public string DLTemplateId;
        public bool isCustomTemplate;

        /// <summary>
        /// Default method that will print out the name of the template rather than the Object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null when Name was never assigned, because public fields get no default
            // text.
            return this.Name;
        }
    }
}
