/*
 * Presents several per-reactive lookups as one read-only lookup. Overridden returns the union of
 * all their overridden fields. The indexer returns the single value shared by every lookup whose
 * reactive field can override that field, or the conflict value when they differ.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class OverrideLookupJoined : OverrideStoreMulti<IOverrideLookup>, IOverrideLookup
    {
        public OverrideLookupJoined(IOverrideMetadata metadata, string conflictValue) : base(metadata)
        {
            this.conflictValue = conflictValue;
        }

        public IField[] Overridden
        {
            get
            {
                // Starts empty and is widened with each lookup, so the result is empty when no
                // lookups were added.
                IField[] overridden = new IField[0];
                ForEachAction((IOverrideLookup lookup) =>
                    {
                        overridden = FieldList.Union(overridden, lookup.Overridden);
                    });
                return overridden;
            }
        }

        public string this[IField overridable]
        {
            // Returns null when no reactive field can override this field. For example, values
            // "5", "5" and "7" give the conflict value, while "5", "5" and "5" give "5".
            get
            {
                List<IOverrideLookup> applicableLookups = GetApplicableList(overridable);
                string currentValue = null;
                bool firstRun = false;
                for (int i = 0; i < applicableLookups.Count; ++i)
                {
                    string readValue = applicableLookups[i][overridable];
                    if (!firstRun)
                    {
                        currentValue = ConvertToExcelStringIfTime(readValue);
                        firstRun = true;
                    }
                    else
                    {
                        // Both sides are compared after the same conversion, so a time-like value
                        // and its prefixed form never count as a conflict.
                        if (ConvertToExcelStringIfTime(readValue) != currentValue)
                        {
                            currentValue = this.conflictValue;
                            break;
                        }
                    }
                }
                return currentValue;
            }
        }

        /// <summary>
        /// Prefixes an apostrophe to any string that contains a colon and parses as a TimeSpan.
        /// Other strings, and null, are returned unchanged.
        /// </summary>
        private string ConvertToExcelStringIfTime(string value)
        {
            TimeSpan output;
            // No intent to convert to a valid time, that is NOT what this function does -> ex: 20:46:578:7389573:9:4789:59:879
            if ((value != null) && value.Contains(":") && TimeSpan.TryParse(value, out output))
            {
                return "'" + value;
            }
            return value;
        }

        private string conflictValue;
    }
}
