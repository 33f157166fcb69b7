using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// A single object with interfaces to multiple OverrideStores.  Used for interacting with
    /// multiple StoreStores via one object interface instread of interating with each store
    /// one by one.
    /// </summary>
    public class OverrideEntryMulticast : OverrideStoreMulti<IOverrideEntry>, IOverrideEntry
    {
        public OverrideEntryMulticast(IOverrideMetadata metadata) : base(metadata) { }

        /// <summary>
        /// This acts on every store whose reactive field lists this field as overridable. When none
        /// apply, nothing happens.
        /// </summary>
        public void SetOverridden(IField overridable, bool set)
        {
            List<IOverrideEntry> overrideStores = GetApplicableList(overridable);
            for (int i = 0; i < overrideStores.Count; ++i)
            {
                overrideStores[i].SetOverridden(overridable, set);
            }
        }

        /// <summary>
        /// This indexer is write-only. The same value is written to every applicable store.
        /// </summary>
        public string this[IField overridable]
        {
            set
            {
                List<IOverrideEntry> overrideStores = GetApplicableList(overridable);
                for (int i = 0; i < overrideStores.Count; ++i)
                {
                    overrideStores[i][overridable] = value;
                }
            }
        }
    }
}
