/*
 * Holds a set of on/off display flags and raises a single Changed event whenever any flag actually
 * changes value. Type, price and size start true and every other flag starts false. Each setter
 * compares the new value with the stored one before storing it, so subscribers hear only about
 * real transitions. OnChanged always reports this model as the sender with a new EventArgs, and it
 * does not say which flag changed, so listeners must read back the properties they care about.
 */
using System;

namespace Talrotro.OfficeTools.DataModel
{
    public class IntradayRawModel
    {
        /// <summary>
        /// Only these three flags have initializers; all the fields below rely on the bool default
        /// of false.
        /// </summary>
        private bool _showType = true;		
        private bool _showPrice = true;
        private bool _showSize = true;
        private bool _showConditionCodes;
        private bool _showQRMEquivalent;
        private bool _showExchangeCode;
        private bool _showBrokerCodes;
        private bool _showRPSCodes;
        private bool _showRPTParty;
        private bool _showRPTContra;
        private bool _showRPTRemuneration;
        private bool _showRPTAtsIndicator;
        private bool _showBICMICCodes;
        private bool _showTradeTime;
        private bool _showTradeYield;
        private bool _showIndicatorCodes;
        private bool _showActionCodes;
        private bool _showUpfrontPrice;
        private bool _showSpread;
        
        /// <summary>
        /// Shared by every flag, so one handler sees toggles of all nineteen properties with
        /// nothing to tell them apart.
        /// </summary>
        public event EventHandler Changed;
        
        /// <summary>
        /// The field initializers above are the only setup.
        /// </summary>
        public IntradayRawModel()
        {
        }

        public bool ShowType
        {
            get { return _showType; }
            set
            {
                // The comparison happens before the assignment. For example, if ShowType is true,
                // setting it to true stores the same value and raises nothing, while setting it to
                // false raises Changed once.
                var changed = !value.Equals(_showType);
                _showType = value;
                if (changed)
                {
                    // The stored value is passed as the sender here, but OnChanged discards it.
                    OnChanged(_showType, new EventArgs());
                }
            }
        }

        public bool ShowPrice
        {
            get { return _showPrice; }
            set
            {
                var changed = !value.Equals(_showPrice);
                _showPrice = value;
                if (changed)
                {
                    OnChanged(_showPrice, new EventArgs());
                }
            }
        }

        public bool ShowSize
        {
            get { return _showSize; }
            set
            {
                var changed = !value.Equals(_showSize);
                _showSize = value;
                if (changed)
                {
                    OnChanged(_showSize, new EventArgs());
                }
            }
        }

        /// <summary>
        /// This is the first flag that starts false, so assigning true to it right after
        /// construction counts as a change and raises Changed.
        /// </summary>
        public bool ShowConditionCodes
        {
            get { return _showConditionCodes; }
            set
            {
                var changed = !value.Equals(_showConditionCodes);
                _showConditionCodes = value;
                if (changed)
                {
                    OnChanged(_showConditionCodes, new EventArgs());
                }
            }
        }

        public bool ShowQRMEquivalent
        {
            get { return _showQRMEquivalent; }
            set
            {
                var changed = !value.Equals(_showQRMEquivalent);
                _showQRMEquivalent = value;
                if (changed)
                {
                    OnChanged(_showQRMEquivalent, new EventArgs());
                }
            }
        }

        public bool ShowExchangeCode
        {
            get { return _showExchangeCode; }
            set
            {
                var changed = !value.Equals(_showExchangeCode);
                _showExchangeCode = value;
                if (changed)
                {
                    OnChanged(_showExchangeCode, new EventArgs());
                }
            }
        }

        public bool ShowBrokerCodes
        {
            get { return _showBrokerCodes; }
            set
            {
                var changed = !value.Equals(_showBrokerCodes);
                _showBrokerCodes = value;
                if (changed)
                {
                    OnChanged(_showBrokerCodes, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Each setter stores the value even when it is unchanged, which has no effect because the
        /// value is identical; only the notification is skipped.
        /// </summary>
        public bool ShowRPSCodes
        {
            get { return _showRPSCodes; }
            set
            {
                var changed = !value.Equals(_showRPSCodes);
                _showRPSCodes = value;
                if (changed)
                {
                    OnChanged(_showRPSCodes, new EventArgs());
                }
            }
        }

        public bool ShowRPTParty
        {
            get { return _showRPTParty; }
            set
            {
                var changed = !value.Equals(_showRPTParty);
                _showRPTParty = value;
                if (changed)
                {
                    OnChanged(_showRPTParty, new EventArgs());
                }
            }
        }

        public bool ShowRPTContra
        {
            get { return _showRPTContra; }
            set
            {
                var changed = !value.Equals(_showRPTContra);
                _showRPTContra = value;
                if (changed)
                {
                    OnChanged(_showRPTContra, new EventArgs());
                }
            }
        }

        public bool ShowRPTRemuneration
        {
            get { return _showRPTRemuneration; }
            set
            {
                var changed = !value.Equals(_showRPTRemuneration);
                _showRPTRemuneration = value;
                if (changed)
                {
                    OnChanged(_showRPTRemuneration, new EventArgs());
                }
            }
        }

        public bool ShowRPTAtsIndicator
        {
            get { return _showRPTAtsIndicator; }
            set
            {
                var changed = !value.Equals(_showRPTAtsIndicator);
                _showRPTAtsIndicator = value;
                if (changed)
                {
                    OnChanged(_showRPTAtsIndicator, new EventArgs());
                }
            }
        }

        /// <summary>
        /// This flag has no links to other flags, and neither does any other, so toggling one never
        /// changes another property or fires more than one event.
        /// </summary>
        public bool ShowBICMICCodes
        {
            get { return _showBICMICCodes; }
            set
            {
                var changed = !value.Equals(_showBICMICCodes);
                _showBICMICCodes = value;
                if (changed)
                {
                    OnChanged(_showBICMICCodes, new EventArgs());
                }
            }
        }

        public bool ShowTradeTime
        {
            get { return _showTradeTime; }
            set
            {
                var changed = !value.Equals(_showTradeTime);
                _showTradeTime = value;
                if (changed)
                {
                    OnChanged(_showTradeTime, new EventArgs());
                }
            }
        }

        public bool ShowTradeYield
        {
            get { return _showTradeYield; }
            set
            {
                var changed = !value.Equals(_showTradeYield);
                _showTradeYield = value;
                if (changed)
                {
                    OnChanged(_showTradeYield, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The declaration order differs from the field order for the action and indicator flags,
        /// but nothing depends on ordering.
        /// </summary>
        public bool ShowActionCodes
        {
            get { return _showActionCodes; }
            set
            {
                var changed = !value.Equals(_showActionCodes);
                _showActionCodes = value;
                if (changed)
                {
                    OnChanged(_showActionCodes, new EventArgs());
                }
            }
        }

        public bool ShowIndicatorCodes
        {
            get { return _showIndicatorCodes; }
            set
            {
                var changed = !value.Equals(_showIndicatorCodes);
                _showIndicatorCodes = value;
                if (changed)
                {
                    OnChanged(_showIndicatorCodes, new EventArgs());
                }
            }
        }

        public bool ShowUpfrontPrice
        {
            get { return _showUpfrontPrice; }
            set
            {
                var changed = !value.Equals(_showUpfrontPrice);
                _showUpfrontPrice = value;
                if (changed)
                {
                    OnChanged(_showUpfrontPrice, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Like every other setter, it calls OnChanged synchronously, so handlers run before the
        /// assignment returns to the caller.
        /// </summary>
        public bool ShowSpread
        {
            get { return _showSpread; }
            set
            {
                var changed = !value.Equals(_showSpread);
                _showSpread = value;
                if (changed)
                {
                    OnChanged(_showSpread, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The sender and e parameters are ignored; handlers always receive this model and a new
        /// EventArgs.
        /// </summary>
        protected void OnChanged(object sender, EventArgs e)
        {
            // With no subscribers Changed is null, and the check skips the call instead of
            // throwing.
            if (Changed != null)
                Changed(this, new EventArgs());
        }
    }
}
