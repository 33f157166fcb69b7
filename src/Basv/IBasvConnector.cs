namespace Talrotro.OfficeTools.DataModel.Basv
{
	using System;
    using System.Threading;

    /// <summary>
    /// Both type arguments must be reference types, and the new() constraint requires the response
    /// type to have a public parameterless constructor. Because the interface inherits IDisposable,
    /// a connector can be used in a using statement.
    /// </summary>
    public interface IBasvConnector<TStrongRequestType, TStrongResponseType>
		: IDisposable
		where TStrongRequestType: class
		where TStrongResponseType: class, new()
	{
		TStrongResponseType SendRequest(
            TStrongRequestType request, 
            int timeout,
            bool throwsException = false, 
            CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Issues a BER-encoded request to the Basv
        /// </summary>
        /// <param name="request">Request in strongly-typed format</param>
        /// <param name="timeout">Custom request time out in milliseconds</param>
        /// <param name="throwsException">True if encounter error, will throw out exception</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns></returns>
        TStrongResponseType SendRequestBer(
             TStrongRequestType request,
             int timeout,
             bool throwsException = false,
             CancellationToken cancellationToken = default(CancellationToken));

		/// <summary>
		/// Sends an async request to the Basv and immediately returns a unique int ID for the transaction
		/// </summary>
		UniqueId SendRequestAsync(TStrongRequestType request, int timeout);

		/// <summary>
		/// Cancels the specified request, if found
		/// </summary>
		void CancelRequest(UniqueId uniqueId);

		/// <summary>
		/// This method initiates an asynchronous call to the <see cref="SendRequest"/> method.
		/// </summary>
		/// <param name="request">The request to Bas in strongly typed format.</param>
        /// <param name="timeout">Custom request time out in milliseconds</param>
        /// <param name="asyncCallback">A method to be called when the asynchronous call returns.</param>
        /// <param name="callerState">A caller-provided parameter that contains information the caller wants passed along to the callback method.</param>
		/// <remarks>
		/// This method generates most of the arguments to the <see href="http://msdn2.microsoft.com/en-us/library/xt309bxs.aspx"> BeginInvoke </see> method you'd
		/// use the followning example to generate the code behind when using a invoke in a specific classs.
		/// <code>
		///  public IAsyncResult BeginAsyncRequest(TStrongRequestType request, int timeout, AsyncCallback asyncCallback, object callerState)
		/// { 
		///		return BeginInvoke(delegate { return SendRequest(request, timeout); }, asyncCallback, callerState);
		/// }
		/// </code>
		/// </remarks>
        /// <returns>An <see cref="IAsyncResult"/> object that contains the response.</returns>
		IAsyncResult BeginAsyncRequest(TStrongRequestType request, int timeout, AsyncCallback asyncCallback, object callerState);

        /// <summary>
        /// This method synchronously waits for the remote invocation represented by the <see cref="BeginAsyncRequest"/> method to complete, and then returns strongly typed response.
        /// </summary>
        /// <param name="result">Outstanding async request information.</param>
        /// <returns></returns>
        TStrongResponseType EndAsyncRequest(IAsyncResult result);
	}
	
	public interface IServiceInformation
	{
        string HttpURL { get; }
	}

	/// <summary>
	/// This is the transport-level counterpart of the connector: PostRequest carries text requests
	/// and PostRequestBer carries BER-encoded bytes.
	/// </summary>
	public interface IServiceProxy
	{
        /// <summary>
        /// Takes the same optional throwsException and cancellation arguments as the connector, and
        /// both default to off.
        /// </summary>
        string PostRequest(string requestStr, int timeout, bool throwsException = false, CancellationToken cancellationToken = default(CancellationToken));
        byte[] PostRequestBer(byte[] requestData, int timeout, bool throwsException = false, CancellationToken cancellationToken = default(CancellationToken));
	}
}
