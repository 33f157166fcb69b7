using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using OSS.Asn1rt;
using OSS.Asn1rt.Type;

namespace Talrotro.OfficeTools.DataModel.Basv
{
    /// <summary>
    /// Sends typed requests through an IServiceProxy, either as XML (SendRequest) or as BER
    /// (SendRequestBer). Asynchronous requests are tracked in _outstandingRequests under _guard,
    /// keyed by UniqueId.ToString(). Whoever removes an id from that dictionary is the one that
    /// reports its outcome.
    /// </summary>
    public class BasvProxyConnector<TStrongRequestType, TStrongResponseType> 
        : IBasvConnector<TStrongRequestType, TStrongResponseType>, IDisposable
        where TStrongRequestType : class
        where TStrongResponseType : class, new()
    {

#region Delegates
        public delegate void OnResponseEventHandler(TStrongResponseType response);
        public delegate void OnCallbackErrorEventHandler(object sender, Exception e);
#endregion Delegates


#region Members
        /// <summary>
        /// Event fired when asynchronous call returns.
        /// <seealso cref="SendRequestAsync"/>.
        /// </summary>
        public event OnResponseEventHandler OnResponse;

        /// <summary>
        /// Error event for the SendRequestAsync call.
        /// </summary>
        public event OnCallbackErrorEventHandler OnCallbackError;

        /// <summary>
        /// Synchronize access to  data in the connector.
        /// </summary>
        private object _guard = new object();

        /// <summary>
        /// A dictionary containing the reply to request key, uniqueid
        /// </summary>
        private Dictionary<string, CancellationTokenSource> _outstandingRequests = new Dictionary<string, CancellationTokenSource>();

        /// <summary>
        /// Connection to the service
        /// </summary>
        private IServiceProxy _serviceproxy = null;

        /// <summary>
        /// Flag to prevent multiple disposal attempts
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Encoder for XML -> BER encoding
        /// </summary>
        private IEncoder _encoder = ber.XsdFactory.CreateEncoder();

        /// <summary>
        /// Decoder for BER -> XML decoding
        /// </summary>
        private IDecoder _decoder = ber.XsdFactory.CreateDecoder();

#endregion Members


#region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BasvProxyConnector"/> class.
        /// </summary>
        /// <param name="serviceConfig">Null or bbcomm config to use</param>
        public BasvProxyConnector(IServiceInformation serviceConfig)
            : this(new ServiceProxy(serviceConfig))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasvProxyConnector"/> class.
        /// </summary>
        /// <param name="service">Service to use</param>
        public BasvProxyConnector(IServiceProxy service)
        {
            _serviceproxy = service;
        }
#endregion Constructors

#region Interface implementation

        /// <summary>
        /// Sends a servicerequest synchrously to the endpoint
        /// </summary>
        /// <param name="request">The request type</param>
        /// <param name="timeout">The timneout in ms for the call</param>
        /// <returns>The detailed object for the reply.  Null if not reply within specified timeout</returns>
        public TStrongResponseType SendRequest(TStrongRequestType request, int timeout, bool throwsException = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns null when the proxy gives back null or whitespace. PostRequest does this on
            // any failure when throwsException is false.
            TStrongResponseType result = default(TStrongResponseType);

            //This routine assumes a synchronous call back, remember that the event
            //is only used in the async case.

            //Generate the outgoing request           
            String requestAsString = XmlSerialization.ObjectToXmlString(request);

            String responseAsString = _serviceproxy.PostRequest(requestAsString, timeout, throwsException, cancellationToken);

            if (!string.IsNullOrWhiteSpace(responseAsString))
            {
                // With throwsException set, a cancellation that arrives after the body was read
                // still throws OperationCanceledException instead of returning the parsed result.
                if (throwsException)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                result = (TStrongResponseType)XmlSerialization.XmlStringToObject(responseAsString, typeof(TStrongResponseType));
            }

            return result;
        }

        public TStrongResponseType SendRequestBer(TStrongRequestType request, int timeout, bool throwsException = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            var result = default(TStrongResponseType);

            // The request must be an Asn1Type for the encoder. _encoder.Data is read on the next
            // line, right after Encode, so the two calls stay paired.
            _encoder.Encode(request as Asn1Type);

            var response = _serviceproxy.PostRequestBer(_encoder.Data, timeout, throwsException, cancellationToken);

            if (response != null)
            {
                if (throwsException)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Decode fills an existing instance, which is why TStrongResponseType carries the
                // new() constraint.
                result = new TStrongResponseType();
                _decoder.Decode(response, result as Asn1Type);
            }

            return result;
        }

        /// <summary>
        /// Sends a servicerequest asynchrously to the endpoint
        /// </summary>
        /// <param name="request">The request type</param>
        /// <returns> UniqueId object to be used to correlate with the Received Event</returns>
        public UniqueId SendRequestAsync(TStrongRequestType request, int timeout)
        {
            // Overwritten by AddUniqueId. The id and its token are registered before the task
            // starts, so the continuation can always find the entry.
            CancellationToken cancellationToken = new CancellationToken();

            UniqueId uniqueRequestId = null;

            AddUniqueId(out uniqueRequestId, out cancellationToken);

            Task.Factory.StartNew(() =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Passing true makes transport errors fault the task and cancellation cancel it,
                // instead of yielding null.
                return (SendRequest(request, timeout, true, cancellationToken));
            }, cancellationToken).ContinueWith(task =>
            {
                // If CancelRequest already removed the id, this returns false and neither event is
                // raised.
                if (RemoveUniqueId(uniqueRequestId))
                {

                    if (task.IsFaulted)
                    {
                        if (OnCallbackError != null)
                        {
                            Exception innerEx = task.Exception;
                            // Unwraps nested AggregateException so handlers receive the innermost
                            // exception.
                            while (innerEx is AggregateException && innerEx.InnerException != null)
                            {
                                innerEx = innerEx.InnerException;
                            }
                            OnCallbackError(this, innerEx);
                        }
                    }
                    else if (!task.IsCanceled)
                    {
                        // A null result, such as an empty response body, is reported through
                        // OnCallbackError rather than OnResponse.
                        if (task.Result != null)
                        {
                            if (OnResponse != null)
                            {
                                OnResponse(task.Result);
                            }
                        }
                        else
                        {
                            //Handle the error case
                            if (OnCallbackError != null)
                            {
                                OnCallbackError(this, new Exception("Response is null."));
                            }
                        }
                    }
                }
            });
            return uniqueRequestId;
        }

        /// <summary>
        /// Unknown ids are ignored. uniqueId must be non-null, because ToString() is called on it.
        /// Removing the entry makes the later RemoveUniqueId in the continuation return false, so
        /// no outcome is reported for this request.
        /// </summary>
        public void CancelRequest(UniqueId uniqueId)
        {
            lock (_guard)
            {
                CancellationTokenSource value = null;
                if (_outstandingRequests.TryGetValue(uniqueId.ToString(),
                    out value))
                {
                    if (value != null &&
                        !value.IsCancellationRequested)
                    {
                        value.Cancel();
                    }

                    _outstandingRequests.Remove(uniqueId.ToString());

                    // Disposed only after removal, still under _guard, so no other path can reach
                    // the source afterwards.
                    if (value != null) value.Dispose();
                }
            }
        }

        /// <summary>
        /// Begin the async pattern and store off the context
        /// </summary>
        /// <param name="request">Request object</param>
        /// <param name="asyncCallback">Caller supplied callback to invoke</param>
        /// <param name="callerState">Caller supplied state to pass back</param>
        /// <returns>Async handle</returns>
        public IAsyncResult BeginAsyncRequest(TStrongRequestType request, int timeout, AsyncCallback asyncCallback, Object callerState)
        {
            UniqueId uniqueRequestId;
            // Registers the id with a null token source, so this path has no cancellation. The
            // returned AsyncAdapterResult is completed from the continuation through
            // CompleteRequest.
            AddUniqueId(out uniqueRequestId);

            var asyncRequestState =
              new AsyncAdapterResult<TStrongRequestType, TStrongResponseType>(request, asyncCallback,
                                                                               callerState, uniqueRequestId);

            Task.Factory.StartNew(() =>
            {
                // Passing true makes failures show up as IsFaulted. No cancellation token is
                // passed here.
                return (SendRequest(request, timeout, true));
            }).ContinueWith(
            task =>
            {
                TStrongResponseType response = default(TStrongResponseType);
                Exception ex = null;
                if (task.IsFaulted)
                {
                    ex = task.Exception;

                    while (ex is AggregateException && ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }
                }
                else if (task.Result != null)
                {
                    response = task.Result;
                }
                else
                {
                    // A null response is turned into an error, so RequestComplete always receives
                    // a non-null argument.
                    ex = new Exception("Response is null.");
                }
                CompleteRequest(asyncRequestState, response, ex);
            });

            return asyncRequestState;
        }

        /// <summary>
        /// Extracts the result out of the AsynchState member.
        /// </summary>
        /// <param name="result">Async result to use to obtain response value</param>
        /// <returns></returns>
        public TStrongResponseType EndAsyncRequest(IAsyncResult result)
        {
            // Waits before taking _guard, because CompleteRequest needs _guard to finish the
            // request. A null result skips the wait and returns null below.
            if (result != null && !result.IsCompleted) result.AsyncWaitHandle.WaitOne();
            lock (_guard)
            {
                var asyncState =
                  result as
                  AsyncAdapterResult<TStrongRequestType, TStrongResponseType>;

                if (asyncState == null)
                {
                    return default(TStrongResponseType);
                }

                // Usually already removed by CompleteRequest; in that case this returns false and
                // does nothing.
                RemoveUniqueId(asyncState.RequestId);
                return EndAsyncRequest(asyncState);
            }
        }

        /// <summary>
        /// Disposes the result before returning or throwing, so its wait handle cannot be used
        /// after this call. Returns null if the result is neither an error nor completed.
        /// </summary>
        private TStrongResponseType EndAsyncRequest(AsyncAdapterResult<TStrongRequestType, TStrongResponseType> asyncState)
        {
            Exception ex = null;
            TStrongResponseType result = default(TStrongResponseType);
            if (asyncState.IsError)
            {
                ex = asyncState.Error;
                result = default(TStrongResponseType);
            }
            else
                if (asyncState.IsCompleted)
                {
                    result = asyncState.Response;
                }

            asyncState.Dispose();
            asyncState = null;

            if (ex != null)
            {
                // throw ex resets the exception's stack trace to this point.
                throw ex;
            }

            return result;
        }

        private void CompleteRequest(AsyncAdapterResult<TStrongRequestType, TStrongResponseType> asyncRequestState, TStrongResponseType response, Exception ex)
        {
            bool isRequestStillPending = false;
            lock (_guard)
            {
                //Make sure no one else try to complete this request while we're doing it
                isRequestStillPending = RemoveUniqueId(asyncRequestState.RequestId);
            }

            if (isRequestStillPending)
            {
                if (asyncRequestState != null)
                {
                    // Passing false makes RequestComplete invoke the caller's AsyncCallback.
                    asyncRequestState.RequestComplete(false, response, ex);
                }
            }
        }


        /// <summary>
        /// Adds a unique id to the collection of id's
        /// </summary>
        private void AddUniqueId(out UniqueId uniqueId)
        {
            lock (_guard)
            {
                uniqueId = new UniqueId();
                // A null value marks an entry with no cancellation source, as used by
                // BeginAsyncRequest.
                _outstandingRequests[uniqueId.ToString()] = null;
            }
        }

        /// <summary>
        /// Adds a unique id to the collection of id's
        /// </summary>
        private void AddUniqueId(out UniqueId uniqueId, out CancellationToken cancellationToken)
        {
            lock (_guard)
            {
                CancellationTokenSource cancellationSource = new CancellationTokenSource();
                uniqueId = new UniqueId();
                // The source is kept in the dictionary so CancelRequest and Dispose can cancel it.
                // Only its token leaves this method.
                _outstandingRequests[uniqueId.ToString()] = cancellationSource;
                cancellationToken = cancellationSource.Token;
            }
        }

        /// <summary>
        ///  Removes the unique id from the collection of id's if it exists
        /// </summary>
        /// <param name="uniqueId">The id to remove</param>
        /// <returns>True on success  NOTE - on success, you need to handle the response, thats part of the contract here</returns>
        private bool RemoveUniqueId(UniqueId uniqueId)
        {
            lock (_guard)
            {
                CancellationTokenSource token = null;
                // Returns true only for the single caller that actually removed the entry; any
                // later call returns false. The removed source is disposed here.
                bool returnValue = _outstandingRequests.TryGetValue(uniqueId.ToString(),
                    out token);

                if (returnValue)
                {
                    _outstandingRequests.Remove(uniqueId.ToString());
                    if (token != null) token.Dispose();
                }

                return returnValue;
            }
        }

#endregion Interface implementation

#region IDisposable

        /// <summary>
        /// Dispose connector
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Tear down connector
        /// </summary>
        /// <param name="disposing">Kill it</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                lock (_guard)
                {
                    if (disposing)
                    {
                        // Cancels and disposes every tracked source but leaves the entries in the
                        // dictionary. Entries with a null value are skipped.
                        foreach (CancellationTokenSource token in _outstandingRequests.Values)
                        {
                            if (token != null)
                            {
                                if (!token.IsCancellationRequested)
                                {
                                    token.Cancel();
                                }
                                token.Dispose();
                            }
                        }                   
                    }
                    _disposed = true;
                }
            }
        }
#endregion

    }
}
