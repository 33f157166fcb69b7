/*
 * A list of chart definition items that raises one Changed event when the list is altered through
 * its own Add, Insert, Remove, RemoveAt, indexer setter or Clear, and when any held item raises
 * its own Changed. Those members subscribe item_Changed as an item enters and unsubscribe as it
 * leaves. They hide rather than override List members, so calls made through a List or interface
 * reference skip both the subscription and the event.
 */
using System;
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel.Charts
{
    public class MultiSecurityDefinitionItems : List<MultiSecurityDefinitionItem>
    {
        public event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, new EventArgs());
        }

        public int IndexOf(MultiSecurityDefinitionItem item)
        {
            return base.IndexOf(item);
        }
        public void Insert(int index, MultiSecurityDefinitionItem item)
        {
            // Subscribing before inserting means the item's changes are forwarded as soon as it is
            // in the list.
            item.Changed += new EventHandler(item_Changed);
            base.Insert(index, item);
            OnChanged();
        }

        void item_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        public void RemoveAt(int index)
        {
            // Delegate removal matches by target and method, so this new EventHandler instance
            // detaches the one added earlier.
            this[index].Changed -= new EventHandler(item_Changed);
            base.RemoveAt(index);
            OnChanged();
        }

        public new MultiSecurityDefinitionItem this[int index]
        {
            get
            {
                return base[index];
            }

            set
            {
                // The old item is detached before being replaced and the new one attached after;
                // an index outside the list throws before anything changes.
                base[index].Changed -= new EventHandler(item_Changed);
                base[index] = value;
                base[index].Changed += new EventHandler(item_Changed);
                OnChanged();
            }
        }

        public void Add(MultiSecurityDefinitionItem item)
        {
            // Adding the same item twice subscribes twice, so each of its changes raises Changed
            // twice.
            item.Changed += new EventHandler(item_Changed);
            base.Add(item);
            OnChanged();
        }

        public new void Clear()
        {
            for (int i = 0; i < base.Count; i++)
            {
                // Every item is detached before the base list forgets them, so cleared items no
                // longer raise this list's event.
                base[i].Changed -= new EventHandler(item_Changed);
            }
            base.Clear();
            OnChanged();
        }

        public bool Contains(MultiSecurityDefinitionItem item)
        {
            return base.Contains(item);
        }

        public void CopyTo(MultiSecurityDefinitionItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        public new int Count
        {
            get { return base.Count; }
        }

        public int FieldsCount
        {
            get
            {
                // Sums each item's field count, e.g. items with 2 and 3 fields give 5.
                int count =0;
                foreach(MultiSecurityDefinitionItem item in this)
                 {
                   count+= item.Fields.Count;
                 }
                return count;
            }
        }

        public bool IsReadOnly
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool Remove(MultiSecurityDefinitionItem item)
        {
            item.Changed -= new EventHandler(item_Changed);
            bool retValue = base.Remove(item);
            // Changed fires even when the item was not in the list and Remove returns false.
            OnChanged();
            return retValue;
        }
    }
}
