using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// A WCF client channel whose operations run outside the caller's synchronization context: Mono's HTTP channel
    /// completes a request through that context, which a Windows Forms thread waiting for the reply never runs (every
    /// call from a form then waited for its timeout).
    /// </summary>
    public class ServiceChannelProxy : RealProxy, IRemotingTypeInfo
    {
        #region Fields

        private readonly object _channel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceChannelProxy"/> class for a channel of that contract.
        /// </summary>
        public ServiceChannelProxy(object channel, Type contractType)
            : base(contractType)
        {
            _channel = channel;
        }

        #endregion

        #region Properties

        public string TypeName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The proxy is the contract and every other interface of the channel (IClientChannel, IDisposable...).
        /// </summary>
        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInstanceOfType(_channel);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                object result = call.MethodBase.Invoke(_channel, call.Args);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException ex)
            {
                return new ReturnMessage(ex.InnerException, call);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        #endregion
    }
}
