namespace Talrotro.OfficeTools.DataModel.Charts
{
    using System;
    using System.Collections.Generic;
    using Talrotro.Util.Api.DataTypes;

    /// <summary>
    /// Item which encapsulates a security, field, spread ratio, security2 for MultiSecurityDefinitionChart
    /// </summary>
    public class MultiSecurityDefinitionItem
    {
        private Security _security1;
        private SpreadRatio _spreadRatio;
        private Security _security2;


        #region Event
        /// <summary>
        /// Raised by the Security1 setter and by this class's field methods. The SpreadRatio and
        /// Security2 setters do not raise it, and neither do edits made straight on the Fields
        /// list.
        /// </summary>
        public event EventHandler Changed;

        private void OnChanged()
        {
            if (this.Changed != null)
            {
                Changed(this, new EventArgs());
            }
        } 
        #endregion


        /// <summary>
        /// Starts empty and is never replaced, so Fields always returns this same live list.
        /// </summary>
        private List<IField> _fields = new List<IField>();

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public MultiSecurityDefinitionItem()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="security1"></param>
        /// <param name="field"></param>
        /// <param name="spreadRatio"></param>
        /// <param name="security2"></param>
        public MultiSecurityDefinitionItem(
            Security security1,
            IField field,
            SpreadRatio spreadRatio,
            Security security2)
        {
            _security1 = security1;
            _security2 = security2;
            // A null field is not stored, so this constructor leaves zero or one field.
            if (field != null) _fields.Add(field);
            _spreadRatio = spreadRatio;
        } 
        #endregion

        /// <summary>
        /// Gets or sets the first security of the spread ratio.
        /// </summary>
        /// <value>The security1.</value>
        public Security Security1
        {
            get
            {
                return _security1;
            }
            set
            {
                _security1 = value;
                OnChanged();
            }
        }
        
        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <value>The fields.</value>
        public List<IField> Fields
        {
            get
            {
                // This is the live list: adding through it skips the duplicate check and raises no
                // Changed.
                return _fields;
            }
        }

        /// <summary>
        /// Clears the fields.
        /// </summary>
        public void ClearFields()
        {
            // Changed is raised even when the list was already empty.
            _fields.Clear();
            OnChanged();
        }

        /// <summary>
        /// Adds the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void AddField(IField field)
        {
            // Contains uses IField equality, so an equal field is ignored and no Changed is
            // raised.
            if (!_fields.Contains(field))
            {
                _fields.Add(field);
                OnChanged();
            }
        }

        /// <summary>
        /// Adds the fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        public void AddFields(List<IField> fields)
        {
            foreach (IField f in fields)
            {
                if (!_fields.Contains(f))
                    _fields.Add(f);
                // Raised once per element of fields, including elements that were already present
                // and skipped; an empty list raises nothing.
                OnChanged();
            }
        }

        /// <summary>
        /// Removes the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void RemoveField(IField field)
        {
            // Removing a field that is not present does nothing, but Changed is still raised.
            _fields.Remove(field);
            OnChanged();
        }

        /// <summary>
        /// Removes the fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        public void RemoveFields(List<IField> fields)
        {
            foreach (IField f in fields)
            {
                _fields.Remove(f);
            }
            // Raised once for the whole batch, even when nothing was removed or the batch was
            // empty.
            OnChanged();
        }

        /// <summary>
        /// Removes the fields.
        /// </summary>
        /// <param name="fields">The fields.</param>
        public void RemoveFields(IField[] fields)
        {
            foreach (IField f in fields)
            {
                _fields.Remove(f);
            }
            // Same as the list overload: one Changed per call, whatever was removed.
            OnChanged();
        }

        

        /// <summary>
        /// Gets or sets the spread ratio.
        /// </summary>
        /// <value>The spread ratio.</value>
        public SpreadRatio SpreadRatio
        {
            get 
            {
                return _spreadRatio;
            }
            set 
            {
                _spreadRatio = value;
            }
        }

        /// <summary>
        /// Gets or sets the second security in the spread ratio.
        /// </summary>
        /// <value>The security2.</value>
        public Security Security2
        {
            get
            {
                return _security2;
            }
            set
            {
                _security2 = value;
            }
        }
    }
}
