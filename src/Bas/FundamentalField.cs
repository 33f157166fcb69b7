namespace Talrotro.OfficeTools.DataModel.Bas
{
    /// <summary>Fundamental Field object.</summary>
    public class FundamentalField
    {
        /// <summary>Gets or sets the field id.</summary>
        /// <value>The field id.</value>
        public string FieldId { get; set; }

        /// <summary>Gets or sets the label.</summary>
        /// <value>The label.</value>
        public string Label { get; set; }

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

            // Exact runtime type comparison, so a subclass instance never equals a base instance,
            // even with the same FieldId.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            FundamentalField fd = (FundamentalField)obj;
            // Identity is FieldId alone; Label is ignored, so two fields with the same id and
            // different labels are equal. GetHashCode uses the same key.
            return this.FieldId == fd.FieldId;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // FieldId must be set before the instance is hashed or used as a key; a null id throws
            // here.
            return this.FieldId.GetHashCode();
        }
    }
}
