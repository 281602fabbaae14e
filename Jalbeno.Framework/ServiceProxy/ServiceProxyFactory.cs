/*
 * Wraps a WCF ChannelFactory so each call runs on its own channel. The factory lives as long as
 * the wrapper. Return creates a channel, runs the call, then closes the channel. Execute reuses
 * Return with a null result.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Jalbeno.Framework.ServiceProxy
{
    public static class ServiceProxyFactory
    {
        public static IServiceProxyWrapper<TChannel> Create<TChannel>(Binding binding, EndpointAddress endpointAddress) =>
            new ChannelProxy<TChannel>(new ChannelFactory<TChannel>(binding, endpointAddress));

        private sealed class ChannelProxy<TChannel> : IServiceProxyWrapper<TChannel>
        {
            private readonly ChannelFactory<TChannel> m_factory;

            public ChannelProxy(ChannelFactory<TChannel> factory)
            {
                m_factory = factory;
            }

            public TResult Return<TResult>(Func<TChannel, TResult> call)
            {
                var channel = m_factory.CreateChannel();
                var communicationObject = (ICommunicationObject)channel;
                try
                {
                    var result = call(channel);
                    // Close runs only after the call succeeded. If the call or Close itself
                    // throws, the catch aborts the channel and rethrows the original exception.
                    communicationObject.Close();
                    return result;
                }
                catch
                {
                    communicationObject.Abort();
                    throw;
                }
            }

            public void Execute(Action<TChannel> call) => Return<object>(c => { call(c); return null; });
        }
    }
}
