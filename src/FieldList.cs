namespace Talrotro.OfficeTools.DataModel
{
    using System;
    using System.Collections.Generic;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// An ordered list of selected fields. Every mutating call raises Changed once, even when
    /// nothing actually changed, except Update when it finds no match.
    /// </summary>
    public class FieldList : ISelectedFieldsModel, IReorder
    {
        #region - Instance Data -
        private readonly List<IField> fields;
        #endregion

        #region - Construction -
        public FieldList(params IField[] fields)
        {
            // The params array is copied, so later changes to the caller's array do not affect
            // this list.
            this.fields = new List<IField>(fields);
        }
        #endregion

        #region - ISelectedFieldsModel Implementation -

        /// <see cref="ISelectedFieldsModel.Changed"/>
        public event System.EventHandler Changed;

        /// <see cref="ISelectedFieldsModel.Fields"/>
        public IField[] Fields { get { return fields.ToArray(); } }

        public void Add(IField field)
        {
            fields.Add(field);
            OnChanged();
        }

        public void RemoveAll()
        {
            fields.Clear();
            OnChanged();
        }

        public void Remove(IField[] fieldsToRemove)
        {
            for (int i = 0; i < fieldsToRemove.Length; ++i)
            {
                // List.Remove uses Equals and drops only the first match, so duplicate entries
                // survive a single listing.
                fields.Remove(fieldsToRemove[i]);
            }

            OnChanged();
        }

        public void Update(IField field)
        {
            // The match is found with the incoming field's Equals, so a field equal by mnemonic
            // replaces the old one. With no match nothing changes and no event is raised.
            IField replace = fields.Find(field.Equals);
            if (replace == null)
            {
                return;
            }

            // Removing and then inserting at the same index keeps the field's position in the
            // list.
            int index = fields.IndexOf(replace);
            fields.Remove(replace);
            fields.Insert(index, field);
            OnChanged();
        }

        /// <see cref="IReorder.Reorder"/>
        public void Reorder(int sourceIndex, int targetIndex)
        {
            // targetIndex counts after the removal. For example, moving 0 to 2 in [a,b,c,d] gives
            // [b,c,a,d]. Out-of-range indices throw.
            IField source = fields[sourceIndex];
            fields.RemoveAt(sourceIndex);
            fields.Insert(targetIndex, source);
            OnChanged();
        }

        /// <see cref="ISelectedFieldsModel.Empty"/>
        public bool Empty()
        {
            return fields.Count == 0;
        }

        /// <see cref="ISelectedFieldsModel.Contains"/>
        public bool Contains(IField field)
        {
            return fields.Contains(field);
        }
        #endregion

        /// <summary>
        /// Arrays longer than two keep only their first and last entries, with the filler between
        /// them when it is not null. For example, five fields with a filler become [f0, filler,
        /// f4]. Shorter arrays are returned unchanged as the same instance.
        /// </summary>
        public static IField[] Truncate(IField[] fields, IField filler)
        {
            const int THRESHOLD = 2;
            if (fields.Length > THRESHOLD)
            {
                List<IField> subset = new List<IField>();
                subset.Add(fields[0]);
                if (filler != null)
                {
                    subset.Add(filler);
                }
                subset.Add(fields[fields.Length - 1]);

                fields = subset.ToArray();
            }

            return fields;
        }

        /// <summary>
        /// Helper for filling mnemonics in Excel.
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public static List<string> BuildMnemonicList(IField[] fields)
        {
            int length = fields.Length;
            List<string> mnemonics = new List<string>(length);
            for (int i = 0; i < length; ++i)
            {
                mnemonics.Add(fields[i].Mnemonic);
            }

            return mnemonics;
        }

        /// <summary>
        /// Returns the subset of the design for which the field IsDataSet
        /// member is 'true'.
        /// </summary>
        public static IField[] DataSetSubset(IField[] fields)
        {
            // Selection is by IsBulkData.
            Predicate<IField> Filter = field => field.IsBulkData;

            return ApplyFilter(fields, Filter);
        }

        /// <summary>
        /// Returns the subset of the design for which the field IsDataSet
        /// member is 'false'.
        /// </summary>
        public static IField[] MostRecentSubset(IField[] fields)
        {
            Predicate<IField> Filter = field => !field.IsBulkData;

            return ApplyFilter(fields, Filter);
        }

        /// <summary>
        /// Returns the intersection of two lists of IField. The member of the
        /// right presented list that are also members of the left presented
        /// list are designated 'overridden'.
        /// </summary>
        public static IField[] Intersection(IField[] left, IField[] right)
        {
            // The result keeps the order and the instances of right, tested with each right
            // field's Equals.
            Predicate<IField> Filter = field => Array.Exists(left, field.Equals);

            return   Array.FindAll(right, Filter);
        }

        /// <summary>
        /// Returns the union of two lists of IField with assumed intersection
        /// for the members of the two lists.
        /// </summary>
        public static IField[] Union(IField[] left, IField[] right)
        {
            // When either side is empty, the other array itself is returned, not a copy.
            if (right.Length == 0)
            {
                return left;
            }

            if (left.Length == 0)
            {
                return right;
            }

            Predicate<IField> NotEquivalent =
                field => !Array.Exists(left, field.Equals);

            // Duplicates inside right that are absent from left are all kept. For example, left
            // [A,B] with right [B,C] gives [A,B,C].
            IField[] unique = Array.FindAll(right, NotEquivalent);
            if (unique.Length == 0)
            {
                return left;
            }
            
            IField[] combined =
                new IField[left.Length + unique.Length];
            Array.Copy(left, combined, left.Length);
            Array.Copy(unique, 0, combined, left.Length, unique.Length);

            return combined;
        }

        /// <summary>
        /// Applies the provided delegate to the provided list of IFields returning
        /// the list.
        /// </summary>
        private static IField[] ApplyFilter(
                IField[] fields,
                Predicate<IField> Filter)
        {
            List<IField> subset = new List<IField>();
            for (int index = 0; index < fields.Length; ++index)
            {
                IField field = fields[index];
                if (Filter(field))
                {
                    subset.Add(field);
                }
            }

            return subset.ToArray();
        }

        /// <summary>
        /// Notifies interested listeners that the overall collection has changed
        /// </summary>
        private void OnChanged()
        {
            // Changed is null when nothing has subscribed.
            if (Changed != null)
            {
                Changed(this, new System.EventArgs());
            }
        }
    }   // class FieldList
}
