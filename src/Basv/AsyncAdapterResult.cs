/*
 * Tracks one request in the Begin/End asynchronous pattern, holding the request, its id, the
 * caller's callback and state and, once finished, a response or an exception.
 * BasvProxyConnector.BeginAsyncRequest creates it, its task continuation finishes it through
 * CompleteRequest and RequestComplete, and EndAsyncRequest waits on AsyncWaitHandle, reads
 * Response or Error, then disposes it. Completion fields are written under one lock, and only the
 * first accepted RequestComplete call records an outcome; later calls return false. The wait
 * handle is created lazily, by a waiter or by synchronous completion, and is set once the request
 * is complete.
 */
using System;
using System.Threading;

namespace Talrotro.OfficeTools.DataModel.Basv
{
    public sealed class AsyncAdapterResult<TStrongRequestType, TStrongResponseType> : IAsyncResult, IDisposable 
        where TStrongRequestType : class
        where TStrongResponseType : class, new()
    {
        private readonly TStrongRequestType _request;
        private TStrongResponseType _response;
        /// <summary>
        /// Identity used by Equals and GetHashCode; it is never null after construction because a
        /// fresh id is generated when none is passed.
        /// </summary>
        private readonly UniqueId _requestId;
        private readonly AsyncCallback _asyncCallback;
        private readonly Object _callerState;
        /// <summary>
        /// Local clock time taken at construction; ElapsedTime measures from here.
        /// </summary>
        private readonly DateTime _dtStart;
        /// <summary>
        /// Guards the completion fields and the lazy creation of _waitHandle, which both
        /// RequestComplete and AsyncWaitHandle may attempt.
        /// </summary>
        private readonly object _syncObj;
        /// <summary>
        /// Stays null unless someone asks for AsyncWaitHandle or the request completes
        /// synchronously, so no event object is allocated when nobody waits.
        /// </summary>
        private ManualResetEvent _waitHandle;

        private bool _completedSynchronously;
        private bool _isError;
        private bool _isCompleted;        
        /// <summary>
        /// An int rather than a bool so Dispose can flip it atomically with
        /// Interlocked.CompareExchange.
        /// </summary>
        private int _isDisposed;
        private Exception _ex;

        #region Constructors
        public AsyncAdapterResult(TStrongRequestType clientRequest, AsyncCallback asyncCallback, Object callerState, 
                                  UniqueId uniqueRequestId)
        {
            _dtStart = DateTime.Now;
            _request = clientRequest;
            if (uniqueRequestId != null)
            {
                _requestId = uniqueRequestId;
            }
            else
            {
                _requestId = new UniqueId();
            }
            _asyncCallback = asyncCallback;
            _callerState = callerState;

            _completedSynchronously = false;
            _isCompleted = false;
            _isDisposed = 0;
            _isError = false;
            _waitHandle = null;
            _syncObj = new object();
        }

            #endregion

        #region Object Overloads
        /// <summary>
        /// Two results are equal when their RequestIds match, whatever their completion state, so
        /// they work as keys matched by id.
        /// </summary>
        public override sealed bool Equals(object obj)
        {
            AsyncAdapterResult<TStrongRequestType, TStrongResponseType> req = (obj as AsyncAdapterResult<TStrongRequestType, TStrongResponseType>);
            if (req == null) return false;

            return (req.RequestId == RequestId);
        }

        public override sealed int GetHashCode()
        {
            return RequestId.GetHashCode();
        }

        public override string ToString()
        {
            // Produces tag-style lines, each followed by a newline, e.g. a RequestID line with the
            // 32-digit id, then the start time and the two generic type names.
            return String.Format("<RequestID>{0}</RequestID>{1}<TimeStarted>{2}</TimeStarted>{3}<RequestType>{4}</RequestType>{5}<ReplyType>{6}</ReplyType>{7}",
                                 (RequestId != null) ? RequestId.ToString() : "Unknown",
                                 Environment.NewLine,
                                 _dtStart,
                                 Environment.NewLine,
                                 typeof(TStrongRequestType).FullName,
                                 Environment.NewLine,
                                 typeof(TStrongResponseType).FullName,
                                 Environment.NewLine
                                );
        }
        #endregion

        #region Properties

        public TStrongRequestType Request
        {
            get { return _request; }
        }

        public TStrongResponseType Response
        {
            get { return _response; }
        }

        public UniqueId RequestId
        {
            get { return _requestId; }
        }

        public Exception Error
        {
            get { return _ex; }
        }

        public TimeSpan ElapsedTime
        {
            // Uses the current time on every read, so the value keeps growing after completion.
            get { return (DateTime.Now.Subtract(_dtStart)); }
        }

        public bool IsError
        {
            get { return _isError; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Passes a null exception, so a null response here fails the argument check below.
        /// </summary>
        private bool RequestComplete(bool completedSynchronously, TStrongResponseType response)
        {
            return RequestComplete(completedSynchronously, response, null);
        }

        public bool RequestComplete(bool completedSynchronously, Exception ex)
        {
            return RequestComplete(completedSynchronously, null, ex);
        }

        public bool RequestComplete(bool completedSynchronously, TStrongResponseType response, Exception ex)
        {
            // At least one of response and ex is required; passing both is accepted, stores the
            // response and still marks the result as an error.
            if ((response == null) && (ex == null))
            {
                throw new ArgumentException("Invalid (null) arguments passed to RequestComplete");
            }

            lock (_syncObj)
            {
                // A second completion is rejected here, so the stored outcome and the callback
                // come from the first accepted call only.
                if (_isCompleted)
                {
                    //There's a race condition that poses an issue if the server responds too quickly...
                    return false;
                }

                _response = response;
                _ex = ex;
                _isError = (ex != null);

                _isCompleted = true;
                _completedSynchronously = completedSynchronously;
                // On synchronous completion the handle is made now and set below, so a caller that
                // waits afterwards returns at once.
                if (_completedSynchronously)
                {
                    if (_waitHandle == null)
                    {
                        _waitHandle = new ManualResetEvent(false);
                    }
                }
            }

            // The callback runs outside the lock and only for asynchronous completion; anything it
            // throws is swallowed so the handle below is still set.
            if (!_completedSynchronously)
            {
                if (_asyncCallback != null)
                {
                    try
                    {
                        _asyncCallback(this);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // A handle created by an earlier waiter is released here, after the callback has run.
            if (_waitHandle != null)
            {
                try
                {
                    _waitHandle.Set();
                }
                catch (Exception)
                {
                    //Not much we can do here...
                }
            }
            return true;
        }
        #region IAsyncResult Members

        public object AsyncState
        {
            get { return _callerState; }
        }

        public bool CompletedSynchronously
        {
            get { return _completedSynchronously; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
   
                lock (_syncObj)
                {
                    if (_waitHandle == null)
                    {
                        // The handle starts in the current completion state, so one obtained after
                        // completion is already signalled and a waiter never blocks on a finished
                        // request.
                        _waitHandle = new ManualResetEvent(_isCompleted);
                    }
                }
                return _waitHandle;
            }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            //We don't permit Dispose to be called twice.  To avoid possible Exceptions because of trying
            //to dispose twice, we do an atomic compare exchange on a member - that way only one Dispose
            //succeeds, while the second returns and does nothing.
            if (Interlocked.CompareExchange(ref _isDisposed, 1, 0) != 0)
            {
                return;
            }

            //Dispose the member objects.
            lock (_syncObj)
            {
                // Only a handle that was actually created needs closing.
                if (_waitHandle != null)
                {
                    _waitHandle.Close();
                }
            }
        }
        #endregion
        #endregion Methods
    }
}
