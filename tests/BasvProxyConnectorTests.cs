using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using OSS.Asn1rt.Type;
using Talrotro.OfficeTools.DataModel.Basv;
using Talrotro.StandIn;
using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>The BASV connector posting through ServiceProxy and the HFN proxy (the stand-in, with a service of the test's own).</summary>
    public class BasvProxyConnectorTests : IDisposable
    {
        /// <summary>
        /// The XML body that Echo deserializes from the request.
        /// </summary>
        public class EchoRequest
        {
            public string Text;
        }

        /// <summary>
        /// Path carries the request path back, so a test can check the URL the connector built from
        /// the service name and versions.
        /// </summary>
        public class EchoResponse
        {
            public string Text;
            public string Path;
        }

        /// <summary>
        /// Nested ASN.1 value; NewBerRequest puts 5000000000 in Count, which is above int.MaxValue
        /// (2147483647), so the round trip needs a 64-bit integer.
        /// </summary>
        public class BerInner : Asn1Type
        {
            public long Count;
            public string Label;
        }

        /// <summary>
        /// Has the same members as BerResponse, because bersvc answers with the exact bytes encoded
        /// from this request and those bytes are read back as a BerResponse.
        /// </summary>
        public class BerRequest : Asn1Type
        {
            public int Id;
            public bool Flag;
            public string Name;
            public byte[] Payload;
            public BerInner Inner;
        }

        public class BerResponse : Asn1Type
        {
            public int Id;
            public bool Flag;
            public string Name;
            public byte[] Payload;
            public BerInner Inner;
        }

        /// <summary>
        /// Used both as the connector's timeout argument and as the milliseconds that each WaitOne
        /// allows, so a hung request fails the test after 10 seconds.
        /// </summary>
        private const int Timeout = 10000;
        private readonly HfnStandIn standIn = new HfnStandIn();
        /// <summary>
        /// Starts set, so Echo does not block; a test that resets it holds Echo in WaitOne until
        /// the test sets it again.
        /// </summary>
        private readonly ManualResetEvent release = new ManualResetEvent(true);
        /// <summary>
        /// Set as Echo begins, so a test can wait until its request has reached the service before
        /// it cancels or releases it.
        /// </summary>
        private readonly ManualResetEvent entered = new ManualResetEvent(false);
        private string contentType;

        public BasvProxyConnectorTests()
        {
            StandInServer server = standIn.Server;
            server.Register("/echosvc/", Echo);
            server.Register("/failsvc/", request => new StandInResponse(500, "text/plain", "service failed"));
            server.Register("/bersvc/", request =>
            {
                contentType = request.Headers["Content-Type"];
                // Answers with the request body unchanged, so the BER response is the encoded
                // request itself.
                return new StandInResponse(200, "application/x-ber", request.Body);
            });
        }

        public void Dispose()
        {
            release.Set();
            standIn.Dispose();
        }

        /// <summary>Answers the text it was sent, upper-cased, and the path it was posted to.</summary>
        private StandInResponse Echo(StandInRequest request)
        {
            // Signals entry before blocking, so a test waiting on entered knows the request is
            // outstanding while the handler is held.
            entered.Set();
            release.WaitOne();
            contentType = request.Headers["Content-Type"];
            var echo = (EchoRequest)new XmlSerializer(typeof(EchoRequest)).Deserialize(new MemoryStream(request.Body));
            var body = new MemoryStream();
            new XmlSerializer(typeof(EchoResponse)).Serialize(body, new EchoResponse { Text = echo.Text.ToUpperInvariant(), Path = request.Path });
            return new StandInResponse(200, "text/xml", body.ToArray());
        }

        private static BasvProxyConnector<EchoRequest, EchoResponse> Connector(string service)
        {
            // Versions 2 and 1 become the path /echosvc/2/1, which
            // SendRequestPostsXmlToTheServiceAndReadsItsResponse asserts.
            return new BasvProxyConnector<EchoRequest, EchoResponse>(new ServiceInformation(BASRouterType.Prod, service, 2, 1));
        }

        [Fact]
        public void SendRequestPostsXmlToTheServiceAndReadsItsResponse()
        {
            using (var connector = Connector("echosvc"))
            {
                EchoResponse response = connector.SendRequest(new EchoRequest { Text = "ibm us equity" }, Timeout);

                Assert.Equal("IBM US EQUITY", response.Text);
                Assert.Equal("/echosvc/2/1", response.Path);
                Assert.Equal("text/xml", contentType);
            }
        }

        [Fact]
        public void SendRequestAnswersNullWhenTheServiceFailsAndThrowsWhenAsked()
        {
            using (var connector = Connector("failsvc"))
            {
                // On a 500 the connector answers null by default, and passing true as the third
                // argument makes it throw the WebException instead.
                Assert.Null(connector.SendRequest(new EchoRequest { Text = "x" }, Timeout));
                Assert.Throws<WebException>(() => connector.SendRequest(new EchoRequest { Text = "x" }, Timeout, true));
            }
        }

        [Fact]
        public void WithoutAnHfnProxyRequestsAnswerNull()
        {
            // Clears the variable for the whole process before the connectors are built; with no
            // proxy, both the XML and BER calls answer null, and asking to throw gives
            // InvalidOperationException rather than WebException.
            Environment.SetEnvironmentVariable("TALROTRO_HFN_PROXY", null);
            using (var connector = Connector("echosvc"))
            using (var berConnector = new BasvProxyConnector<BerRequest, BerResponse>(new ServiceInformation(BASRouterType.Prod, "bersvc", 1, 0)))
            {
                Assert.Null(connector.SendRequest(new EchoRequest { Text = "x" }, Timeout));
                Assert.Null(berConnector.SendRequestBer(NewBerRequest(), Timeout));
                Assert.Throws<InvalidOperationException>(() => connector.SendRequest(new EchoRequest { Text = "x" }, Timeout, true));
            }
        }

        [Fact]
        public void SendRequestAsyncRaisesOnResponse()
        {
            using (var connector = Connector("echosvc"))
            {
                EchoResponse received = null;
                var done = new ManualResetEvent(false);
                connector.OnResponse += response => { received = response; done.Set(); };
                // A callback error also sets done, so a failure ends the wait at once instead of
                // waiting out the timeout.
                connector.OnCallbackError += (sender, e) => done.Set();

                Assert.NotNull(connector.SendRequestAsync(new EchoRequest { Text = "async" }, Timeout));

                Assert.True(done.WaitOne(Timeout));
                Assert.Equal("ASYNC", received.Text);
            }
        }

        [Fact]
        public void SendRequestAsyncRaisesOnCallbackErrorWithTheFailure()
        {
            using (var connector = Connector("failsvc"))
            {
                object sender = null;
                Exception error = null;
                var done = new ManualResetEvent(false);
                // A response also sets done, so a request that succeeds by mistake fails on the
                // asserts instead of hanging the test.
                connector.OnResponse += response => done.Set();
                connector.OnCallbackError += (s, e) => { sender = s; error = e; done.Set(); };

                connector.SendRequestAsync(new EchoRequest { Text = "x" }, Timeout);

                Assert.True(done.WaitOne(Timeout));
                Assert.Same(connector, sender);
                Assert.IsType<WebException>(error);
            }
        }

        [Fact]
        public void CancelRequestSilencesAnOutstandingRequest()
        {
            // Holds Echo so that the request is still outstanding when CancelRequest runs.
            release.Reset();
            using (var connector = Connector("echosvc"))
            {
                int events = 0;
                // Interlocked is used because the events are raised on threads other than the
                // test's.
                connector.OnResponse += response => Interlocked.Increment(ref events);
                connector.OnCallbackError += (s, e) => Interlocked.Increment(ref events);

                UniqueId id = connector.SendRequestAsync(new EchoRequest { Text = "x" }, Timeout);
                Assert.True(entered.WaitOne(Timeout));
                connector.CancelRequest(id);
                release.Set();

                // Gives the released request one second to raise any event; a count of 0 after
                // that shows the cancel suppressed both OnResponse and OnCallbackError.
                Thread.Sleep(1000);
                Assert.Equal(0, events);
            }
        }

        [Fact]
        public void BeginAsyncRequestCallsBackWithTheCallersStateAndEndAnswers()
        {
            using (var connector = Connector("echosvc"))
            {
                IAsyncResult completed = null;
                var done = new ManualResetEvent(false);
                var state = new object();

                // The object passed last comes back as AsyncState of the IAsyncResult handed to
                // the callback.
                connector.BeginAsyncRequest(new EchoRequest { Text = "begin" }, Timeout, ar => { completed = ar; done.Set(); }, state);

                Assert.True(done.WaitOne(Timeout));
                Assert.Same(state, completed.AsyncState);
                Assert.Equal("BEGIN", connector.EndAsyncRequest(completed).Text);
            }
        }

        [Fact]
        public void EndAsyncRequestWaitsForTheResponse()
        {
            release.Reset();
            using (var connector = Connector("echosvc"))
            {
                IAsyncResult pending = connector.BeginAsyncRequest(new EchoRequest { Text = "later" }, Timeout, null, null);
                Assert.True(entered.WaitOne(Timeout));
                // Releases the held service 300 ms later on another thread, so EndAsyncRequest is
                // called while the response is still pending and must block until it arrives.
                ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(300); release.Set(); });

                Assert.Equal("LATER", connector.EndAsyncRequest(pending).Text);
            }
        }

        [Fact]
        public void RequestIdsEqualTheirCopiesAndNoIdEqualsNull()
        {
            // A UniqueId built from another equals it, and a fresh one does not; comparing a null
            // UniqueId with == and != needs the operators to accept null on the left.
            UniqueId id = new UniqueId(), none = null;

            Assert.True(id == new UniqueId(id) && id != new UniqueId());
            Assert.True(none == null);
            Assert.False(none != null);
        }

        [Fact]
        public void EndAsyncRequestRethrowsTheFailure()
        {
            using (var connector = Connector("failsvc"))
            {
                IAsyncResult pending = connector.BeginAsyncRequest(new EchoRequest { Text = "x" }, Timeout, null, null);

                // Waits for completion first, so EndAsyncRequest rethrows the stored WebException
                // rather than failing while the request is still running.
                Assert.True(pending.AsyncWaitHandle.WaitOne(Timeout));
                Assert.Throws<WebException>(() => connector.EndAsyncRequest(pending));
            }
        }

        [Fact]
        public void SendRequestBerPostsBerAndDecodesTheResponse()
        {
            using (var connector = new BasvProxyConnector<BerRequest, BerResponse>(new ServiceInformation(BASRouterType.Prod, "bersvc", 1, 0)))
            {
                BerResponse response = connector.SendRequestBer(NewBerRequest(), Timeout);

                Assert.Equal("application/x-ber", contentType);
                Assert.Equal(-42, response.Id);
                Assert.True(response.Flag);
                Assert.Equal("IBM US Equity", response.Name);
                Assert.Equal(new byte[] { 0, 1, 255 }, response.Payload);
                Assert.Equal(5000000000L, response.Inner.Count);
                Assert.Equal("inner", response.Inner.Label);
            }
        }

        private static BerRequest NewBerRequest()
        {
            return new BerRequest
            {
                Id = -42,
                Flag = true,
                Name = "IBM US Equity",
                Payload = new byte[] { 0, 1, 255 },
                Inner = new BerInner { Count = 5000000000L, Label = "inner" }
            };
        }
    }
}
