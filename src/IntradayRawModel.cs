using System;

namespace Talrotro.OfficeTools.DataModel
{
    public class IntradayRawModel
    {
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
        
        public event EventHandler Changed;
        
        public IntradayRawModel()
        {
        }

        public bool ShowType
        {
            get { return _showType; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showType);
                _showType = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showType, new EventArgs());
                }
            }
        }

        public bool ShowPrice
        {
            get { return _showPrice; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showPrice);
                _showPrice = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showSize);
                _showSize = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showSize, new EventArgs());
                }
            }
        }

        public bool ShowConditionCodes
        {
            get { return _showConditionCodes; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showConditionCodes);
                _showConditionCodes = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showQRMEquivalent);
                _showQRMEquivalent = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showExchangeCode);
                _showExchangeCode = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showBrokerCodes);
                _showBrokerCodes = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showBrokerCodes, new EventArgs());
                }
            }
        }

        public bool ShowRPSCodes
        {
            get { return _showRPSCodes; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showRPSCodes);
                _showRPSCodes = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showRPTParty);
                _showRPTParty = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showRPTContra);
                _showRPTContra = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showRPTRemuneration);
                _showRPTRemuneration = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showRPTAtsIndicator);
                _showRPTAtsIndicator = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showRPTAtsIndicator, new EventArgs());
                }
            }
        }

        public bool ShowBICMICCodes
        {
            get { return _showBICMICCodes; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showBICMICCodes);
                _showBICMICCodes = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showTradeTime);
                _showTradeTime = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showTradeYield);
                _showTradeYield = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showTradeYield, new EventArgs());
                }
            }
        }

        public bool ShowActionCodes
        {
            get { return _showActionCodes; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showActionCodes);
                _showActionCodes = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showIndicatorCodes);
                _showIndicatorCodes = value;
                if (shouldUpdateNotes)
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
                var shouldUpdateNotes = !value.Equals(_showUpfrontPrice);
                _showUpfrontPrice = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showUpfrontPrice, new EventArgs());
                }
            }
        }

        public bool ShowSpread
        {
            get { return _showSpread; }
            set
            {
                var shouldUpdateNotes = !value.Equals(_showSpread);
                _showSpread = value;
                if (shouldUpdateNotes)
                {
                    OnChanged(_showSpread, new EventArgs());
                }
            }
        }

        protected void OnChanged(object sender, EventArgs e)
        {
            if (Changed != null)
                Changed(this, new EventArgs());
        }
    }
}
