using System;
using Talrotro.Util.Api.DataTypes;
using Talrotro.SCIF;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// An observable model reacting on additions and subtractions of security contained in a table
	/// </summary>
	public interface ISelectedSecurityModel : IReorder
	{
		/// <summary>
		/// Notifies that an operation resulting in this model's state being changed occurred
		/// </summary>
		event EventHandler Changed;

		/// <summary>
		/// The securities contained in this model
		/// </summary>
		Security[] Securities { get; }

		/// <summary>
		/// Adds a security to this model.  Ignores duplicates.
		/// </summary>
		void Add(Security security);

		/// <summary>
		/// Removes matching securities from this model.
		/// </summary>
		void Remove(params Security[] securities);
	}
}
