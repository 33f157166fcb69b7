/*
 * Looks up a text description for one field of a security and reports the outcome as an int
 * status: 0 when the call goes through and 1 on an error reply or an exception. Execute creates
 * the fundamental-request back end on its first call and reuses it on later calls, passing only
 * the security's display name and the field id to it. Dispose releases that back end, and a later
 * Execute creates a new one.
 */
using System;
using Talrotro.OfficeTools.DataModel.Bas;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.DataModel
{
    public class EqfdmFieldDescriptionRequest : IFieldDescriptionRequest, IDisposable
    {
        private bool _isDisposed;
        private IFundamentalRequest2 _fundamentalRequestBas;
        private ErrorInfoLoggerHandler _errorInfoLogger;

        public EqfdmFieldDescriptionRequest(ErrorInfoLoggerHandler errorInfoLogger)
        {
            _errorInfoLogger = errorInfoLogger;
        }

        ~EqfdmFieldDescriptionRequest()
        {
            this.Dispose(false);
        }

        public int Execute(Security security, string templateLevel, int templateId, string currency, string filingStatus, string consolidationLevel, string fieldId, string fiscalYear, string fiscalPeriod, out string fieldDescription)
        {
            eqfdmsrv.Response response = null;
            eqfdmsrv.ResponseGenResponse description = null;
            fieldDescription = string.Empty;

            try
            {
                if (this._fundamentalRequestBas == null)
                {
                    // The back end is created on first use and kept, so repeated Execute calls
                    // share one instance until Dispose clears the field.
                    this._fundamentalRequestBas = new Basv.FundamentalRequestBasv();
                }

                response = this._fundamentalRequestBas.GetFieldDescription(security.DisplayName, fieldId);

                // An error reply always yields status 1, but it is logged only when it carries a
                // positive code and a non-empty message. An error with code 0 fails without being
                // logged.
                if (response.Item is eqfdmsrv.ErrorInfoResponse)
                {
                    eqfdmsrv.ErrorInfoResponse errorInfo = response.Item as eqfdmsrv.ErrorInfoResponse;

                    if (errorInfo.ErrorCode > 0 && !string.IsNullOrEmpty(errorInfo.ErrorMessage))
                    {
                        this._errorInfoLogger.Invoke(errorInfo);
                    }

                    return 1;
                }
                else if (response.Item is eqfdmsrv.ResponseGenResponse)
                {
                    description = response.Item as eqfdmsrv.ResponseGenResponse;

                    fieldDescription = description.responseHeader;
                }

                // A reply whose Item is neither type still returns 0, with fieldDescription left
                // as the empty string set at the top.
                return 0;
            }
            catch
            {
                // Every exception maps to status 1 without logging. This includes a null security,
                // which fails at DisplayName.
                return 1;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A call from the finalizer passes false and skips releasing the back end. Only an
        /// explicit Dispose releases it and sets the field to null.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (this._fundamentalRequestBas != null)
                    {
                        this._fundamentalRequestBas.Dispose();
                        this._fundamentalRequestBas = null;
                    }
                }
            }

            this._isDisposed = true;
        }
    }
}
