namespace Talrotro.OfficeTools.DataModel
{
    using System;

    /// <summary>
    /// Describes event arguments when certain properties of a
    /// <see cref="FundamentalsParametersModel"/> have changed.
    /// </summary>
    /// <remarks>
    /// Not all properties trigger this.
    /// </remarks>
    public class FundamentalsParametersModelEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and exposed without a setter, so each instance reports
        /// exactly one changed property.
        /// </summary>
        private FundamentalsParametersModelProperty _property;

        /// <summary>
        /// Constructs a new event argument that indicates the supplied property
        /// changed.
        /// </summary>
        public FundamentalsParametersModelEventArgs(FundamentalsParametersModelProperty property)
        {
            this._property = property;
        }

        /// <summary>
        /// Gets the property that changed.
        /// </summary>
        public FundamentalsParametersModelProperty Property { get { return this._property; } }
    }
}
