/*
 * Lets a model attach to and detach from a keyed IStateModels registry, and lets either side raise
 * update events with EventArgs.
 */
using System;
using Talrotro.Util.Api.DataTypes;
using Talrotro.SCIF;

namespace Talrotro.OfficeTools.DataModel
{
	public interface IModel
	{
		void RegisterStateModels(IStateModels stateModels);
		void UnregisterStateModels();
		void FireUpdateModelEvent(EventArgs eventArgs);
	}

	public interface IStateModels
	{
		void Add(string key, IModel value);
		void Remove(string key);
		void Update(EventArgs eventArgs);
		object this[string key] { set; get; }
	}

}
