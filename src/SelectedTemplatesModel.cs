/*
 * Observable, reorderable list of chosen fundamentals templates, added one at a time and removed
 * as an array.
 */
using System;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// See give example in SelectedFieldsModel.cs
	/// </summary>
	public interface ISelectedTemplatesModel : IReorder
	{
		event EventHandler Changed;
		SelectedFundamentalsTemplate[] Templates { get; }
		void Add( SelectedFundamentalsTemplate template );
		void Remove( SelectedFundamentalsTemplate[] templates );
	}
}
