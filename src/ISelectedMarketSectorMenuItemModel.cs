/*
 * Observable, reorderable list of market sector menu item strings, added one at a time and removed
 * in batches.
 */
using System;
using Talrotro.OfficeTools.DataModel;


namespace Talrotro.OfficeTools.DataModel
{
	public interface ISelectedMarketSectorMenuItemModel : IReorder
	{
		event EventHandler Changed;
		string[] MarketSectorMenuItems { get; }
		void Add(string marketSectorMenuItem);
		void Remove(string[] marketSectorMenuItems);
	}
}
