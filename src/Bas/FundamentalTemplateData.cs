namespace Talrotro.OfficeTools.DataModel.Bas
{
    /// <summary>Fundamental template data object.</summary>
    public class FundamentalTemplateData
    {
        /// <summary>Gets or sets the template id.</summary>
        /// <value>The template id.</value>
        public int TemplateId { get; set; }

        /// <summary>Gets or sets the name of the template.</summary>
        /// <value>The name of the template.</value>
        public string TemplateName { get; set; }

        /// <summary>Gets or sets the mnemonic.</summary>
        /// <value>The mnemonic.</value>
        public string Mnemonic { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Exact type match is required; a derived type with the same name is not equal.
            if (this.GetType() != obj.GetType())
            {
                return false;

            }
            FundamentalTemplateData fd = (FundamentalTemplateData)obj;
            // Identity is TemplateName alone; TemplateId and Mnemonic are ignored, so two entries
            // with different ids but the same name are equal. The string comparison is ordinal and
            // case-sensitive.
            return this.TemplateName == fd.TemplateName;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // TemplateName must be non-null before hashing, or this throws.
            return this.TemplateName.GetHashCode();
        }
    }
}
