/*
 * Holds which layout kind is chosen, one of four values. Setting the LayoutPath property reports
 * the change through the inherited Model update mechanism, with LayoutOptionsModelEventArgs naming
 * the changed property.
 */
using System;
using System.Xml.Serialization;

namespace Talrotro.OfficeTools.DataModel
{
    public enum LayoutOptionsModelProperty
    {
        LayoutPath
    }

    public class LayoutOptionsModelEventArgs : EventArgs
    {
        private LayoutOptionsModelProperty _property;

        public LayoutOptionsModelEventArgs(
                                           LayoutOptionsModelProperty property)
        {
            _property = property;
        }

        public LayoutOptionsModelProperty Property
        {
            get
            {
                return _property;
            }
        }
    }

    public class LayoutOptionsModel : Model
    {
        /// <summary>
        /// Gives the nested enum a distinct type name in XML serialization, so it does not clash
        /// with other types called LayoutType.
        /// </summary>
        [XmlType("LayoutOptionsModelType")]
        public enum LayoutType
        {
            MostRecent,
            Historical,
            Intraday,
            Fundamentals,
        }
        public static readonly string MODEL_NAME = "LayoutOptionsModel";
        private LayoutType _layoutType;

        public LayoutType LayoutPath
        {
            set
            {
                _layoutType = value;
                // The event is raised after the field is stored, so a handler reading LayoutPath
                // sees the new value.
                FireUpdateModelEvent(new LayoutOptionsModelEventArgs(LayoutOptionsModelProperty.LayoutPath));
            }
            get
            {
                return _layoutType;
            }
        }
        public LayoutOptionsModel()
        {}
    }
}
