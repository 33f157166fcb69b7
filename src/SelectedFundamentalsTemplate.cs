namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// This class represents the list of fundamental templates which the user has explicitly selected.
    /// </summary>
    public class SelectedFundamentalsTemplate : FundamentalsTemplate
    {
        public FATemplateLevelEnum DataType;

        /// <summary>
        /// Fields are copied by value, so later changes to the source template do not carry over.
        /// </summary>
        public SelectedFundamentalsTemplate(FundamentalsTemplate template, FATemplateLevelEnum dataType)
        {
            this.Id = template.Id;
            this.Name = template.Name;
            this.DLTemplateId = template.DLTemplateId;
            this.DataType = dataType;
            isCustomTemplate = template.isCustomTemplate;
        }

        /// <summary>
        /// This is an overload, not an override of object.Equals. DLTemplateId and isCustomTemplate
        /// are not compared.
        /// </summary>
        public bool Equals(SelectedFundamentalsTemplate template)
        {
            return (template.DataType == this.DataType &&
                template.Name == this.Name && template.Id == this.Id);
        }
    }
}
