// Stand-in for IIOP.NET's client channel (Ch.Elca.Iiop.IiopClientChannel), which no registry serves.
// It does NOT speak GIOP/IIOP: it carries the remoting calls addressed iiop://host:port/uri over the
// framework's TCP remoting channel, so it reaches only the stand-in Nextage controller (stubs/NextageController),
// never a real Nextage controller.
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;

namespace Ch.Elca.Iiop
{
    public class IiopClientChannel : TcpClientChannel
    {
        private const string IiopScheme = "iiop://";

        public IiopClientChannel()
            : base("IIOPChannel", null)
        {
        }

        public override IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            if (url == null || !url.StartsWith(IiopScheme))
            {
                // object references that the server hands out carry tcp:// addresses
                return base.CreateMessageSink(url, remoteChannelData, out objectURI);
            }
            IMessageSink next = base.CreateMessageSink("tcp://" + url.Substring(IiopScheme.Length), remoteChannelData, out objectURI);
            return new ObjectUriSink(next, objectURI);
        }

        /// <summary>
        /// Gives each call the object URI in place of its iiop:// address, which a TCP server cannot parse.
        /// </summary>
        private class ObjectUriSink : IMessageSink
        {
            private readonly IMessageSink _next;
            private readonly string _objectUri;

            public ObjectUriSink(IMessageSink next, string objectUri)
            {
                _next = next;
                _objectUri = objectUri;
            }

            public IMessageSink NextSink
            {
                get { return _next; }
            }

            public IMessage SyncProcessMessage(IMessage msg)
            {
                msg.Properties["__Uri"] = _objectUri;
                return _next.SyncProcessMessage(msg);
            }

            public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
            {
                msg.Properties["__Uri"] = _objectUri;
                return _next.AsyncProcessMessage(msg, replySink);
            }
        }
    }
}
