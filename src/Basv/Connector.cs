using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using System.Threading;
using Talrotro.Util;
using SmartApi = Talrotro.SmartClient.RemoteServices;
using NLog;
namespace Talrotro.OfficeTools.DataModel.Basv
{
    /// <summary>
	/// Information about host and service necessary to make requests
	/// </summary>
	public class ServiceInformation: IServiceInformation
	{
		/// <summary>
		/// Constructs a service information that with "http://hostname/ServiceName/Major/Minor"
		/// </summary>
		public ServiceInformation(BASRouterType basRouterType, string serviceName, byte MajorVer, byte MinVer)
		{
			ServiceName = serviceName;
			ServiceMajorVersion = MajorVer;
			ServiceMinorVersion = MinVer;
			// Appends "/{name}/{major}/{minor}" to the router base URL, with the versions written
			// as decimal numbers. For example, "Quote", 3, 0 gives base + "/Quote/3/0".
			HttpURL = BasvUrlBuilder.GetURL(basRouterType) + string.Format("/{0}/{1}/{2}", ServiceName, ServiceMajorVersion, ServiceMinorVersion);
		}

		/// <summary>
		/// Constructs a service information that with a custom url
		/// </summary>
		public ServiceInformation(string httpUrl)
		{
			// Used verbatim. ServiceName and the version fields keep their defaults (null and 0).
			HttpURL = httpUrl;
		}

        public string HttpURL { get; }

        private readonly String ServiceName;
		private readonly byte ServiceMajorVersion;
		private readonly byte ServiceMinorVersion;
	}

	/// <summary>
	/// Implementation of a service proxy
	/// </summary>
	public class ServiceProxy : IServiceProxy
	{
		private IServiceInformation Service;

	    /// <summary>
		/// Construct a service proxy with the specified service information
		/// </summary>
		/// <param name="service">Service information</param>
		public ServiceProxy(IServiceInformation service)
		{
			// Rejected here so that Service.HttpURL can be read later without a null check.
			if (service == null)
			{
				throw new ArgumentNullException();
			}

			Service = service;
		}

	    /// <summary>
        /// Post synchronous request.
        /// </summary>
        /// <param name="requestStr">Request string</param>
        /// <param name="timeout">Request time out in milliseconds</param>
        /// <param name="throwsException">Throws out exception. Default to false</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Response string</returns>
        public string PostRequest(string requestStr, int timeout = 10000, bool throwsException = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            string responseStr = null;
            try
            {
                HttpWebRequest request = null;
                cancellationToken.ThrowIfCancellationRequested();
                request = (HttpWebRequest) WebRequest.Create(Service.HttpURL);
                request.Method = "POST";

                try
                {
                    // If reading the configured proxy URL throws, GetHFNProxyURL is tried instead.
                    // If that also fails, the original exception is rethrown, logged again by the
                    // outer catch, and surfaces only when throwsException is set.
                    request.Proxy = new WebProxy(SmartApi.SmartHost.ProxyUrls.HFN);
                }
                catch (Exception e)
                {
                    string url;
                    if (BofaddinImports.GetHFNProxyURL(out url))
                    {
                        request.Proxy = new WebProxy(url);
                    }
                    else
                    {
                        LOGGER.ErrorException("Failed to get HFN proxy URL", e);
                        throw;
                    }
                }
                // ContentLength must be the UTF-8 byte count, not the character count. For
                // example, "é" is 1 char but 2 bytes.
                var requestStrBytes = Encoding.UTF8.GetBytes(requestStr);
                request.ContentType = "text/xml";
                request.ContentLength = requestStrBytes.Length;
                request.Timeout = timeout;

                cancellationToken.ThrowIfCancellationRequested();
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(requestStrBytes, 0, requestStrBytes.Length);
                    requestStream.Close();
                }

                cancellationToken.ThrowIfCancellationRequested();
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream responseStream = httpWebResponse.GetResponseStream())
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        using (var streamReader = new StreamReader(responseStream))
                        {
                            // Trimming turns a whitespace-only body into "", which SendRequest
                            // treats as no response.
                            responseStr = streamReader.ReadToEnd().Trim();
                        }
                    }
                }
            }
            catch(Exception e)
            {
                LOGGER.ErrorException("Failed to Get Response for Request", e);
                if (throwsException)
                {
                    throw;
                }
            }

            return responseStr;            
        }

        /// <summary>
        /// Post synchronous BER request.
        /// </summary>
        /// <param name="requestData">Request data of byte array</param>
        /// <param name="timeout">Request time out in milliseconds</param>
        /// <param name="throwsException">True if encounter error, will throw out exception</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Return binary payload</returns>
        public byte[] PostRequestBer(byte[] requestData, int timeout = 10000, bool throwsException = false, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            byte[] responseData = null;
            try
            {
                HttpWebRequest request = null;
                cancellationToken.ThrowIfCancellationRequested();
                // Create a request using a URL that can receive a post.
                request = (HttpWebRequest)WebRequest.Create(Service.HttpURL);
                // Set the Method property of the request to POST.
                request.Method = "POST";
                request.Proxy = new WebProxy(SmartApi.SmartHost.ProxyUrls.HFN);
                // Set the ContentType property of the WebRequest.
                request.ContentType = "application/x-ber";
                // Set the ContentLength property of the WebRequest.
                request.ContentLength = requestData.Length;
                request.Timeout = timeout;

                cancellationToken.ThrowIfCancellationRequested();

                // Write the binary data to the request.
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(requestData, 0, requestData.Length);
                    requestStream.Close();
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Get the response.
                using (HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse())
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Load payload out of WebResponse object
                    responseData = LoadBinaryPayloadFrom(webResponse);
                }
            }
            catch (Exception e)
            {
                LOGGER.ErrorException("Failed to Get Response for Request", e);
                if (throwsException)
                {
                    throw;
                }
            }

            return responseData;
        }

        /// <summary>
        /// Load payload out of WebResponse object into a byte array
        /// </summary>
        /// <param name="response">The class returned by a successful call to HttpWebResponse.GetResponse </param>
        /// <returns>A binary conainer for BAS BER payload</returns>
        public static byte[] LoadBinaryPayloadFrom(WebResponse response)
        {
            long contentLength = response.ContentLength;

            // Some HTTP servers use chunked transfer in which case they do not send Content-Length
            // header. For these responses servers may or may not send Content-Length in trailing
            // headers, so we might as well start with content-length of 10000 bytes which would be
            // sufficient to most BAS replies and then reallocate buffers if needed
            try
            {
                // ContentLength is -1 when the header is absent. Chunked responses start with a
                // 10000-byte guess.
                if (contentLength < 0 &&
                    response.Headers[HttpResponseHeader.TransferEncoding] == "chunked")
                {
                    contentLength = 10000;
                }
            }
            catch
            {
                return null;
            }

            // If we don't know the size of response (no content-length and no transfer-encoding
            // chunked) we cannot load in binary mode since binary protocol contains '\0' characters.
            if (contentLength < 0)
            {
                return null;
            }

            // Allocate content length bytes
            var buffer = new byte[contentLength];

            // Read content-length number of bytes or until we are out of data
            // loop while buffer is being filled
            int nTotalRead = 0;
            using (var stream = response.GetResponseStream())
            {
                int nRead = 0;
                // Read returns 0 only at end of stream, which ends the loop.
                while ((nRead = stream.Read(buffer, nTotalRead, buffer.Length - nTotalRead)) > 0)
                {
                    nTotalRead += nRead;

                    // Looks like the buffer is probably not large enough to read the complete
                    // response. Try to read a byte and if successful, we need to resize and
                    // continue reading
                    if (nTotalRead == buffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte == -1)
                        {
                            break;
                        }
                        ++nTotalRead;
                        // Array.Resize copies the bytes already read into the new array.
                        Array.Resize(ref buffer, buffer.Length * 2);
                        buffer[nTotalRead - 1] = (byte)nextByte;
                    }
                }
            }

            // if number of bytes is less than our buffer, resize it
            if (nTotalRead < buffer.Length)
            {
                // Shrinks the buffer to the bytes actually read, for example after doubling or
                // when the body is shorter than Content-Length.
                Array.Resize(ref buffer, nTotalRead);
            }

            return buffer;
        }
        private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Some utilities to perform xml/object convertions
    /// </summary>
    internal sealed class XmlSerialization
    {
        public static object XmlStringToObject(string xmlString, Type objType) 
        {
            var xsSubmit = new XmlSerializer(objType);
            // throwOnInvalidBytes is true, so a string containing a lone surrogate throws during
            // GetBytes instead of being silently replaced.
            var xmlSourceStream = new MemoryStream((new UTF8Encoding(true, true)).GetBytes(xmlString));
            return xsSubmit.Deserialize(xmlSourceStream);
        }

        public static string ObjectToXmlString(object obj)
        {
            // obj must be non-null, because GetType() is called on it.
            return ObjectToXmlString(obj, obj.GetType());
        }
        
        public static string ObjectToXmlString(object obj, Type type)
        {
            var XmlStr = string.Empty;
            var xmlStream = new MemoryStream();
            
            try
            {
                var x = new XmlSerializer(type);
                x.Serialize(xmlStream, obj);
                // Decoding throws on invalid UTF-8 instead of substituting replacement characters.
                XmlStr = new UTF8Encoding(true, true).GetString(xmlStream.ToArray());
            }
            finally
            {
                xmlStream.Close();
            }
            
            return XmlStr;
        }
    }
}
