/*
 * Event arguments that carry one validity flag, set once when constructed.
 */
namespace Talrotro.OfficeTools.DataModel
{
    using System;

    public class FundamentalsParametersModelValidEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor and read back through IsValid.
        /// </summary>
        private bool valid;

        public FundamentalsParametersModelValidEventArgs(bool valid)
        {
            this.valid = valid;
        }

        public bool IsValid { get { return this.valid; } }
    }
}
