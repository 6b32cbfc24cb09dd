using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// A WCF client channel whose calls are made without the calling thread's synchronization context. Under Mono, a
    /// call made on a form's thread (a WindowsFormsSynchronizationContext) waits for a completion the HTTP request posts
    /// to that same, blocked thread: it times out. Casts to the service contract and to <c>IClientChannel</c> as the channel does.
    /// </summary>
    public class ClientChannelProxy : RealProxy, IRemotingTypeInfo
    {
        #region Fields

        private readonly object _channel;

        #endregion

        #region Constructors

        public ClientChannelProxy(Type contract, object channel)
            : base(contract)
        {
            _channel = channel;
        }

        #endregion

        #region Properties

        public string TypeName { get; set; }

        #endregion

        #region Methods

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
                return new ReturnMessage(call.MethodBase.Invoke(_channel, call.Args), null, 0, call.LogicalCallContext, call);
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
