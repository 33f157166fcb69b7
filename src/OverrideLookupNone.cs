namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Xml.Serialization;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// The implementation of <c>IOverrideLookup</c> that always indicates that
    /// no fields are overridden.
    /// </summary>
    /// <seealso cref="IOverrideLookup"/>
    public class OverrideLookupNone : IOverrideLookup
    {
        /// <summary>
        /// Gets the fields that are overridable. This returns a list containing zero
        /// length.
        /// </summary>
        /// <seealso cref="IOverrideLookup.Overridden"/>
        [XmlIgnore]
        public IField[] Overridden
        {
            get { return NONE; }
        }

        /// <summary>
        /// Indexer that always indicates no value.
        /// </summary>
        /// <exception cref="InvalidOperationException">always thrown</exception>
        public string this[IField overridable]
        {
            // No field is ever overridden, so any lookup is a caller error. Overridden, which is
            // always empty, is the way to check first.
            get { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// One shared empty array serves every read of Overridden instead of a new one per call.
        /// </summary>
        private static readonly IField[] NONE = new IField[0];
    }
}
