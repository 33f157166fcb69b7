/*
 * Sends fields-service requests through a BasvProxyConnector using the async Begin/End pattern.
 * Each Begin method wraps its search or lookup specification as the Item of a new
 * FieldsServiceDesktopRequest and starts it with the configured timeout. The matching End method
 * takes the IAsyncResult from Begin and returns the response. All three End methods call the same
 * connector method.
 */
using System;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.Api.FieldsProxy;

namespace Talrotro.OfficeTools.DataModel
{
    public sealed class FieldsServiceProxyBasv : IFieldsServiceProxy
    {
        private readonly BasvProxyConnector<FieldsServiceDesktopRequest, FieldsServiceDesktopResponse> _basAdapter;
        /// <summary>
        /// The constructor always overwrites this initializer, since it is the only constructor.
        /// </summary>
        private readonly int _requestTimeout = 15 * 1000;

        public FieldsServiceProxyBasv(IServiceInformation proxyConfig, int requestTimeout)
        {
            // Uses the caller's timeout; the factory's default is 15 * 1000.
            _requestTimeout = requestTimeout;
            // The connector is built from the supplied service information and is owned by this
            // proxy, which disposes it.
            _basAdapter = new BasvProxyConnector<FieldsServiceDesktopRequest, FieldsServiceDesktopResponse>(proxyConfig);
        }

        public IAsyncResult BeginCategorySearch(CategorySearchSpecification categorySearchSpec, AsyncCallback callerCb, object callerState)
        {
            var request = new FieldsServiceDesktopRequest();
            request.Item = categorySearchSpec;

            // The caller's callback and state pass straight through to the connector.
            return _basAdapter.BeginAsyncRequest(request, _requestTimeout, callerCb, callerState);
        }

        public FieldsServiceDesktopResponse EndCategorySearch(IAsyncResult ar)
        {
            // Needs the IAsyncResult returned by the matching Begin call.
            return _basAdapter.EndAsyncRequest(ar);
        }

        public IAsyncResult BeginFieldsSearch(FieldsSearchSpecification fieldsSearchSpec, AsyncCallback callerCb, object callerState)
        {
            var request = new FieldsServiceDesktopRequest();
            request.Item = fieldsSearchSpec;

            return _basAdapter.BeginAsyncRequest(request, _requestTimeout, callerCb, callerState);
        }

        public FieldsServiceDesktopResponse EndFieldsSearch(IAsyncResult ar)
        {
            return _basAdapter.EndAsyncRequest(ar);
        }

        public IAsyncResult BeginFieldsLookup(FieldLookupSpecification lookupSpec, AsyncCallback callerCb, object callerState)
        {
            var request = new FieldsServiceDesktopRequest();
            request.Item = lookupSpec;

            return _basAdapter.BeginAsyncRequest(request, _requestTimeout, callerCb, callerState);
        }

        public FieldsServiceDesktopResponse EndFieldsLookup(IAsyncResult ar)
        {
            return _basAdapter.EndAsyncRequest(ar);
        }

        /// <summary>
        /// Disposes the connector this proxy created.
        /// </summary>
        public void Dispose()
        {
            if (_basAdapter != null)
            {
                _basAdapter.Dispose();
            }
        }
    }
}
