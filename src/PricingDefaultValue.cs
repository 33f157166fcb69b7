/*
 * Holds a yes/no setting both as a bool and as the letter Y or N, and the two SetValue overloads
 * keep the two forms in step.
 */
using System;

namespace Talrotro.OfficeTools.DataModel
{
    public class PricingDefaultValue
    {
        // Boolean Value
        private bool _booleanValue;
        // String Value
        private string _stringValue;

        public PricingDefaultValue(string value)
        {
            this.SetValue(value);
        }

        public PricingDefaultValue(bool value)
        {
            this.SetValue(value);
        } 

        public PricingDefaultValue()
        {
        }

        /// <summary>
        /// Trimmed, case-insensitive yes or y sets true and Y; no or n sets false and N. Any other
        /// text changes nothing, and null throws at ToLower. With no recognized value, as after the
        /// parameterless constructor, the bool is false and ToString returns null.
        /// </summary>
        private void SetValue(string value)
        {
            if (value.ToLower().Trim() == "yes" || value.ToLower().Trim() == "y")
            {
                _booleanValue = true;
                _stringValue = "Y";
            }
            if (value.ToLower().Trim() == "no" || value.ToLower().Trim() == "n")
            {
                _booleanValue = false;
                _stringValue = "N";
            }
        }

        private void SetValue(bool value)
        {
            if(value)
            {
                _stringValue = "Y";
                _booleanValue = true;

            }
            else
            {
                _stringValue = "N";
                _booleanValue = false;
            }
        }

        public override string ToString()
        {
            return _stringValue;
        }

        public bool BooleanValue
        {
            get
            {
                return _booleanValue;
            }
            set
            {
                SetValue(value);
            }
        }

        public string StringValue
        {
            get
            {
                return _stringValue;
            }
            // Stores the normalized letter, so setting the text Yes with surrounding spaces reads
            // back as Y.
            set
            {
                SetValue(value);
            }
        }
    }
}
