namespace Talrotro.OfficeTools.DataModel.Charts
{
    using System.Collections.Generic;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>Encapsulates a security and selected fields.</summary>
    public class SecuritySelectedFields
    {
        /// <summary>
        /// Null until a caller assigns a security.
        /// </summary>
        private Security _security;
        /// <summary>
        /// Starts as an empty list. The getter returns the live list, so callers who add to it
        /// change this instance. The setter swaps the reference and allows null.
        /// </summary>
        private List<IField> _fields = new List<IField>();

        /// <summary>Gets or sets the security.</summary>
        /// <value>The security.</value>
        public Security Security
        {
            get
            {
                return _security;
            }
            set
            {
                _security = value;
            }
        }

        /// <summary>Gets or sets the fields.</summary>
        /// <value>The fields.</value>
        public List<IField> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }
    }

}
