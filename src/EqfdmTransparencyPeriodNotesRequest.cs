/*
 * Fetches period notes for one security from a backend request object and reports the outcome as a
 * BSCRetCode value cast to int. Execute parses the fiscal period and year as 16-bit numbers, calls
 * GetPeriodNotes, passes qualifying error responses to the injected logger delegate, and returns
 * the notes text through an out parameter. The backend object is created on first use, reused
 * afterwards, and released by Dispose; the finalizer path never touches it.
 */
using System;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Util.Api.DataTypes;
using eqfdmsrv;

namespace Talrotro.OfficeTools.DataModel
{
    public class EqfdmTransparencyPeriodNotesRequest : ITransparencyPeriodNotesRequest, IDisposable
    {
        private bool _isDisposed;
        /// <summary>
        /// Created lazily by the first Execute and set back to null by Dispose(true).
        /// </summary>
        private Bas.IFundamentalRequest2 _fundamentalRequestBas;
        private ErrorInfoLoggerHandler _errorInfoLogger;

        /// <summary>
        /// this class is used to request talrotro transparency period notes for FA 
        /// </summary>
        public EqfdmTransparencyPeriodNotesRequest(ErrorInfoLoggerHandler errorInfoLogger)
        {
            _errorInfoLogger = errorInfoLogger;
        }

        ~EqfdmTransparencyPeriodNotesRequest()
        {
            Dispose(false);
        }

        public int Execute(Security security, string templateLevel, int templateId, string currency,
            string filingStatus, string consolidationLevel, string fieldId, string fiscalYear, string fiscalPeriod,
            out string periodNotes)
        {
            Response response = null;
            ResponseGenResponse responseMain = null;
            // Assigned up front so every early return and the catch leave the notes empty.
            periodNotes = String.Empty;

            short periodNo = 0;
            short year = 0;
            
            try
            {
                 
                if (_fundamentalRequestBas == null)
                {
                    _fundamentalRequestBas = new Basv.FundamentalRequestBasv();
                }

                // Parsing fails for text such as "abc" or for numbers outside the short range,
                // such as 40000 (the maximum is 32767), and the method returns close before any
                // request is made.
                if (!Int16.TryParse(fiscalPeriod, out periodNo))
                {
                    return (int)BSCRetCode.close;
                }

                if (!Int16.TryParse(fiscalYear, out year))
                {
                    return (int) BSCRetCode.close;
                }

                response = _fundamentalRequestBas.GetPeriodNotes(security.DisplayName, periodNo, year);

                // An error response is logged only when its code is positive and it has a message,
                // but it returns close either way.
                if (response.Item is ErrorInfoResponse)
                {
                    var errorInfoResponse = response.Item as ErrorInfoResponse;
                    if (errorInfoResponse.ErrorCode > 0 && !String.IsNullOrEmpty(errorInfoResponse.ErrorMessage))
                    {
                        _errorInfoLogger(errorInfoResponse);
                    }
                    return (int)BSCRetCode.close;
                }
                
                // When Item is neither type, the result is still ok, with empty notes.
                if (response.Item is ResponseGenResponse)
                {
                    responseMain = response.Item as ResponseGenResponse;
                    periodNotes = responseMain.responseHeader;
                }
                   
                return (int) BSCRetCode.ok;
            }
            catch 
            {
                // Any exception, including one from a null security or a failed backend call,
                // becomes close rather than propagating.
                return (int)BSCRetCode.close;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose has already done the cleanup, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The backend is released only when disposing is true; _isDisposed is set on every call,
        /// so later calls do nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (_fundamentalRequestBas != null)
                    {
                        _fundamentalRequestBas.Dispose();
                        _fundamentalRequestBas = null;
                    }
                }
            }
            _isDisposed = true;
        }
    }
}
