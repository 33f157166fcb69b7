using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
	/// <summary>
	/// IOverrideLookup provides a read-only view of <see cref="IOverrideEntry"/> in dictionary form.
	/// </summary>
	public interface IOverrideLookup
	{
		IField[] Overridden { get; }
		/// <summary>
		/// This indexer is get-only, while IOverrideEntry has a set-only indexer on the same key,
		/// which splits reading from writing.
		/// </summary>
		string this[IField overridable] { get; }
	}

	/// <summary>
	/// IOverrideMetadata provides a map from reactive field to overridable fields.
	/// </summary>
	public interface IOverrideMetadata
	{
		IField[] LookupOverridableFields(IField reactiveField);
	}

	/// <summary>
	/// IOverrideEntry provides a controller service for overrides.
	/// </summary>
	public interface IOverrideEntry
	{
		/// <summary>
		/// set only marks or unmarks the field; the value itself goes through the indexer.
		/// </summary>
		void SetOverridden(IField overridable, bool set);
		string this[IField overridable] { set; }
	}

	public enum OverrideEntryMode
	{
		Table,
		Header,
		Inline
	}
}
