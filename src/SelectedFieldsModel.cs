using System;
using Talrotro.Util.Api.DataTypes;
namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>
    /// Moves an item of an ordered model from one position to another
    /// </summary>
    public interface IReorder
    {
        /// <summary>
        /// Both indexes are positions in the current order of the model.
        /// </summary>
        void Reorder(int sourceIndex, int targetIndex);
    }

    /// <summary>
    /// An observable model of the fields selected in a table
    /// </summary>
    public interface ISelectedFieldsModel : IReorder
    {
        /// <summary>
        /// Observers subscribe here to learn of edits made through Add, Remove, Update and Reorder.
        /// </summary>
        event EventHandler Changed;
        IField[] Fields { get; }
        void Add(IField field);
        void Remove(IField[] fields);
        void Update(IField field);
    }
}
