/*
 * Keeps an ordered list of menu-item strings and raises Changed after every Add, Remove or
 * Reorder. MarketSectorMenuItems returns a new array each time, so callers can change the list
 * only through these methods.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class MarketSectorMenuItemList : ISelectedMarketSectorMenuItemModel, IReorder
    {
        readonly List<String> marketSectorMenuItems;

        public MarketSectorMenuItemList(params String[] items)
        {
            marketSectorMenuItems = new List<String>(items);
        }

        public event EventHandler Changed;

        public String[] MarketSectorMenuItems
        {
            get { return marketSectorMenuItems.ToArray(); }
        }

        public void Add(string marketSectorMenuItem)
        {
            marketSectorMenuItems.Add(marketSectorMenuItem);
            OnChanged();
        }

        /// <summary>
        /// Only the first occurrence of each given string is removed, and absent strings are
        /// skipped. Changed fires once even if nothing was removed.
        /// </summary>
        public void Remove(params String[] marketSectorMenuItemsToRemove)
        {
            foreach (String item in marketSectorMenuItemsToRemove)
            {
                marketSectorMenuItems.Remove(item);
            }
            OnChanged();
        }

        /// <summary>
        /// targetIndex applies after the removal. For example, with items a, b, c, Reorder(0, 2)
        /// leaves b, c and then inserts a at index 2, giving b, c, a.
        /// </summary>
        public void Reorder(int sourceIndex, int targetIndex)
        {
            String toReorder = marketSectorMenuItems[sourceIndex];
            marketSectorMenuItems.RemoveAt(sourceIndex);
            marketSectorMenuItems.Insert(targetIndex, toReorder);
            OnChanged();
        }

        void OnChanged()
        {
            if (Changed != null)
                Changed(this, new EventArgs());
        }
    }
}
