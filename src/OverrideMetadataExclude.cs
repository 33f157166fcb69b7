namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Collections.Generic;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// A implementation of <c>IOverrideMetadata</c> that filters the 
    /// <see cref="IOverrideMetadata.LookupOverridableFields"/> result with
    /// the list of excluded fields.
    /// </summary>
    /// <seealso cref="IOverrideMetadata"/>
    public class OverrideMetadataExclude : IOverrideMetadata
    {
        /// <summary>
        /// The underlying implementation of <c>IOverrideMetadata</c> that
        /// is utilized by this implementation. This must not be
        /// <c>null</c>.
        /// </summary>
        private readonly IOverrideMetadata underlying;

        /// <summary>
        /// A thin implementation of a <c>HashSet</c> implementation by use
        /// of a .NET dictionary.
        /// </summary>
        private readonly Dictionary<IField, bool> excluded = new Dictionary<IField, bool>();

        /// <summary>
        /// Initializes a new instance of the <see cref="OverrideMetadataExclude"/>
        /// class using the specified implementation and exclusion list.
        /// </summary>
        /// <param name="underlying">
        /// the underlying <c>IOverrideMetadata</c> that this implementation will
        /// delegate to
        /// </param>
        /// <param name="excluded">
        /// the fields that are to be excluded from results obtained via this class.
        /// </param>
        public OverrideMetadataExclude(IOverrideMetadata underlying, IList<IField> excluded)
        {
            this.underlying = underlying;

            // The fields are copied into a private set, so later changes to the caller's list have
            // no effect, and a repeated field only overwrites its own entry.
            foreach (IField key in excluded)
            {
                this.excluded[key] = true;
            }
        }

        /// <summary>
        /// Returns the array of overridable fields from the underlying <c>IOverrideMetadata</c>
        /// filtered to exclude the fields specified in the exclusion information passed in
        /// to this object's constructor.
        /// </summary>
        /// <seealso cref="IOverrideMetadata.LookupOverridableFields(IField)"/>
        public IField[] LookupOverridableFields(IField reactiveField)
        {
            IField[] original = underlying.LookupOverridableFields(reactiveField);
            
            // Matching uses the dictionary's equality for IField, so an excluded field must
            // compare equal to the instance the underlying metadata returns.
            Predicate<IField> isIncluded = field => !excluded.ContainsKey(field);
            
            // Array.FindAll keeps the underlying order and always returns a new array, which is
            // empty when every field is excluded.
            return Array.FindAll(original, isIncluded);
        }
    }
}
