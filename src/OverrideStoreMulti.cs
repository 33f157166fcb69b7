using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Base class for multicasting operations from one object to multiple.
    /// Meant to be extented for set &amp; read functions that multicast rather
    /// than of the functions this class provides.
    /// </summary>
    /// <typeparam name="T">The type of this class to multicast.</typeparam>
    public abstract class OverrideStoreMulti<T>
    {
        protected OverrideStoreMulti(IOverrideMetadata metadata)
        {
            this.metadata = metadata;
        }

        /// <summary>
        /// Adds multicast object to the prepared list of multicasts.
        /// </summary>
        /// <param name="reactive">The reactive field to multicast.</param>
        /// <param name="overrideData">The object to multicast.</param>
        public void Add(IField reactive, T overrideData)
        {
            // Duplicates are allowed. Insertion order sets the iteration order, which decides
            // which lookup is read first when values are joined.
            this.dataByReactiveField.Add(new KeyValuePair<IField, T>(reactive, overrideData));
        }

        protected void ForEachAction(Action<T> action)
        {
            for (int i = 0; i < this.dataByReactiveField.Count; ++i)
            {
                action(this.dataByReactiveField[i].Value);
            }
        }

        /// <summary>
        /// Each overridable field's list is built on its first request and then reused. Entries
        /// added through Add after that are not included in lists that were already built.
        /// </summary>
        protected List<T> GetApplicableList(IField overridable)
        {
            List<T> applicables;
            if (!this.applicableByOverridableField.TryGetValue(overridable, out applicables))         // If not in cache, cache it
            {
                applicables = new List<T>();
                foreach (var item in this.dataByReactiveField)
                {
                    if (Array.Exists(this.metadata.LookupOverridableFields(item.Key), overridable.Equals))
                    {
                        applicables.Add(item.Value);
                    }
                }
                // Empty lists are cached as well, so a field with no applicable entries is not
                // recomputed.
                this.applicableByOverridableField[overridable] = applicables;
            }
            return applicables;
        }

        private IOverrideMetadata metadata;
        private Dictionary<IField, List<T>> applicableByOverridableField = new Dictionary<IField, List<T>>();
        private List<KeyValuePair<IField, T>> dataByReactiveField = new List<KeyValuePair<IField, T>>();
    }
}
