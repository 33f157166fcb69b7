/*
 * Stores override values for a set of reactive fields. Each reactive field can have several
 * overridable fields, as reported by the metadata. The constructor keeps only fields that have at
 * least one overridable and builds the union of those overridables. Values sit in a 2D table
 * indexed by reactive and overridable position, next to a per-reactive list of overridden fields.
 * Access goes through OverrideStoreByIndex views that read and write the model's arrays directly.
 * GetMulticastEntry and GetJoinedLookup combine one view per reactive field, and Merge copies
 * state from an older model into a new one built for another field set.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class OverrideEntryModel
    {
        /// <summary>
        /// Used to initialize a new OverrideEntryModel.
        /// </summary>
        /// <param name="fields">The comlpete reactive fields to initialize.</param>
        /// <param name="overrideMetadata">The override metadata used to determine reactive fields and overriddable fields.</param>
        public OverrideEntryModel(IField[] fields, IOverrideMetadata overrideMetadata)
        {
            this.overrideMetadata = overrideMetadata;
            // Both arrays must exist before the table below is sized: the rows come from
            // reactiveFields and the columns from the overridable union.
            CompileOverrideMetadata(overrideMetadata, fields, out this.reactiveFields, out this.overridableFieldsUnion);
            int reactiveCount = this.reactiveFields.Length;
            // Every cell starts as null, meaning no override value.
            this.overrideValues = new string[reactiveCount, OverridableFields.Length];
            this.overriddenFields = new List<IField>[reactiveCount];
            for (int r = 0; r < reactiveCount; ++r)
            {
                this.overriddenFields[r] = new List<IField>();
            }
        }

        /// <summary>
        /// Only overridables present in both the old and new unions are carried over. Reactive
        /// fields missing from the original get -1 from the non-throwing lookup and start empty.
        /// For example, if the original has reactive R with overridables {A, B} and the new model
        /// has R with {B, C}, only B's flag and value are copied.
        /// </summary>
        public static OverrideEntryModel Merge(OverrideEntryModel original, IField[] fields, IOverrideMetadata overrideMetadata)
        {
            OverrideEntryModel target = new OverrideEntryModel(fields, overrideMetadata);
            IField[] mergeOverridables = FieldList.Intersection(original.overridableFieldsUnion, target.overridableFieldsUnion);

            for (int i = 0; i < target.reactiveFields.Length; ++i)
            {
                IField targetReactiveField = target.reactiveFields[i];
                // The false argument returns -1 instead of throwing when the field is absent.
                int oldIndex = original.ReactiveIndex(targetReactiveField, false);
                if (oldIndex >= 0) // Valid?
                {
                    MergeOverrides(mergeOverridables, original, oldIndex, target, i);
                }
            }
            return target;
        }

        /// <summary>
        /// The Metadata used to determine reactive and overridable fields with their intersections saved.
        /// </summary>
        public IOverrideMetadata Metadata
        {
            get
            {
                return this.overrideMetadata;
            }
        }

        /// <summary>
        /// The complete list of reactive fields.
        /// </summary>
        public IField[] ReactiveFields
        {
            get
            {
                return this.reactiveFields;
            }
        }

        /// <summary>
        /// The complete list of overridable fields.
        /// </summary>
        public IField[] OverridableFields
        {
            get
            {
                return this.overridableFieldsUnion;
            }
        }

        /// <summary>
        /// Gets a single class representation of all reactive fields States.  Used for reading overrides data and setting overridable states.
        /// </summary>
        /// <returns>Single class representation of all reactive fields' overridable states and overrides.</returns>
        public IOverrideEntry GetMulticastEntry()
        {
            // Adds one index view per reactive field, so a write through the multicast reaches
            // every reactive field whose metadata lists that overridable.
            OverrideEntryMulticast multicast = new OverrideEntryMulticast(this.overrideMetadata);
            for (int i = 0; i < this.reactiveFields.Length; ++i)
            {
                IField reactiveField = this.reactiveFields[i];
                multicast.Add(reactiveField, GetReactiveFieldEntry(reactiveField));
            }

            return multicast;
        }

        /// <summary>
        /// Gets the Override IO used for getting and setting single reactive states.
        /// </summary>
        /// <param name="reactive">The reactive field to lookup in the model.</param>
        /// <returns>OverrideStore IO for interacting with the reactive field's overrides and states.</returns>
        public IOverrideEntry GetReactiveFieldEntry(IField reactive)
        {
            return new OverrideStoreByIndex(this, ReactiveIndex(reactive));
        }

        /// <summary>
        /// Gets the Override Lookup used for getting overridebel states of a single reactive fields.
        /// </summary>
        /// <param name="reactive">The reactive field to lookup in the model.</param>
        /// <returns>OverrideStore lookup for object interactions.</returns>
        public IOverrideLookup GetReactiveFieldLookup(IField reactive)
        {
            return new OverrideStoreByIndex(this, ReactiveIndex(reactive));
        }

        public IOverrideLookup GetJoinedLookup(string conflictValue)
        {
            // Reads through the joined lookup give conflictValue when reactive fields disagree on
            // an overridable.
            OverrideLookupJoined joined = new OverrideLookupJoined(this.overrideMetadata, conflictValue);
            for (int i = 0; i < this.reactiveFields.Length; ++i)
            {
                IField reactiveField = this.reactiveFields[i];
                joined.Add(reactiveField, GetReactiveFieldLookup(reactiveField));
            }

            return joined;
        }

        private int ReactiveIndex(IField reactive)
        {
            return ReactiveIndex(reactive, true);
        }

        private int ReactiveIndex(IField reactive, bool checkValid)
        {
            // Matching uses the IField's Equals, and the first equal entry wins.
            int index = Array.FindIndex(this.reactiveFields, reactive.Equals);
            if (checkValid && (index < 0))
            {
                // Public accessors use the checking overload, so asking for a field that was
                // dropped in the constructor or never given throws here.
                throw new ArgumentOutOfRangeException();
            }
            return index;
        }

        /// <summary>
        /// A field is treated as reactive only when the metadata returns at least one overridable
        /// for it. Those overridables are unioned across all such fields, and the input order of
        /// reactive fields is kept.
        /// </summary>
        private static void CompileOverrideMetadata(IOverrideMetadata overrideMetadata, IField[] fields, out IField[] reactiveFields, out IField[] overridableFields)
        {
            List<IField> validFields = new List<IField>();
            overridableFields = new IField[0];
            for (int i = 0; i < fields.Length; ++i)
            {
                IField field = fields[i];
                IField[] fieldOverridablesArray = overrideMetadata.LookupOverridableFields(field);
                if (fieldOverridablesArray.Length > 0)
                {
                    validFields.Add(field);
                    overridableFields = FieldList.Union(overridableFields, fieldOverridablesArray);
                }
            }
            reactiveFields = validFields.ToArray();
        }

        private static void MergeOverrides(IField[] overridables, OverrideEntryModel original, int originalReactiveIndex, OverrideEntryModel target, int targetReactiveIndex)
        {
            int count = overridables.Length;
            // Returns early when the two models share no overridables, so no views are created.
            if (count == 0)
            {
                return;
            }
            IOverrideLookup originalOverrideIO = original.GetOverrideStore(originalReactiveIndex);
            IOverrideEntry targetOverrideIO = target.GetOverrideStore(targetReactiveIndex);
            for (int i = 0; i < count; ++i)
            {
                IField field = overridables[i];
                // The flag is set before the value on purpose. Clearing the flag nulls the cell,
                // so the value copy must come after it or it would be lost. As written, the value
                // is copied even when the field is not marked overridden.
                targetOverrideIO.SetOverridden(field, Array.Exists(originalOverrideIO.Overridden, field.Equals));
                targetOverrideIO[field] = originalOverrideIO[field];
            }
        }

        private OverrideStoreByIndex GetOverrideStore(int reactiveIndex)
        {
            return new OverrideStoreByIndex(this, reactiveIndex);
        }

        /// <summary>
        /// A lightweight view onto one row of the owning model. It holds no data of its own, so
        /// every read and write goes to the model's arrays.
        /// </summary>
        private class OverrideStoreByIndex : IOverrideLookup, IOverrideEntry
        {
            public OverrideStoreByIndex(OverrideEntryModel model, int reactiveIndex)
            {
                this.model = model;
                this.reactiveIndex = reactiveIndex;
            }

            public IField[] Overridden
            {
                get
                {
                    // Returns a new array each time, so changing the result does not change the
                    // model's list.
                    return this.model.overriddenFields[this.reactiveIndex].ToArray();
                }
            }

            public void SetOverridden(IField overridable, bool set)
            {
                List<IField> overridden = this.model.overriddenFields[this.reactiveIndex];
                if (set)
                {
                    // Setting an already overridden field again adds no duplicate entry.
                    if (!overridden.Contains(overridable))
                    {
                        overridden.Add(overridable);
                    }
                }
                else
                {
                    overridden.Remove(overridable);
                    // Un-overriding also clears the stored value for that field in this row.
                    this[overridable] = null;
                }
            }

            public string this[IField overridable]
            {
                get
                {
                    // An overridable outside the model's union gives index -1 here, and the array
                    // access then throws IndexOutOfRangeException.
                    return this.model.overrideValues[this.reactiveIndex, this.model.OverridableIndex(overridable)];
                }
                set
                {
                    this.model.overrideValues[this.reactiveIndex, this.model.OverridableIndex(overridable)] = value;
                }
            }

            private OverrideEntryModel model;
            private int reactiveIndex;
        }

        private int OverridableIndex(IField overridable)
        {
            // Returns -1 when the field is not in the union, and does not throw itself.
            return Array.FindIndex(this.overridableFieldsUnion, overridable.Equals);
        }

        /// <summary>
        /// Kept in the order the constructor received them, minus fields that have no overridables.
        /// A position here is a row of overrideValues and an index into overriddenFields.
        /// </summary>
        private IField[] reactiveFields;
        private IField[] overridableFieldsUnion;        // Union of overridables for all reactives

        /// <summary>
        /// Used again on demand to build the multicast and joined views.
        /// </summary>
        private IOverrideMetadata overrideMetadata;

        private string[,] overrideValues;                     // [ReactiveFieldIndex, OverridableFieldIndex]
        private List<IField>[] overriddenFields;              // [reactive]
    }
}
