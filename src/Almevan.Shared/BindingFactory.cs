/*
 * Hands out WCF bindings built from named configuration entries, caching one instance per name and
 * binding kind in static dictionaries. GetBinding picks the kind, and each typed getter creates
 * the binding on first request for a name and returns that same object afterwards.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Almevan.Shared
{
    /// <summary>
    /// Binding factory.
    /// </summary>
    public class BindingFactory
    {
        /// <summary>
        /// Keyed by configuration name and created lazily by the properties below, so code should
        /// reach it through them.
        /// </summary>
        private static Dictionary<string, BasicHttpBinding> _basicHttpBindings;
        private static Dictionary<string, WSHttpBinding> _wsHttpBindings;

        private static Dictionary<string, BasicHttpBinding> BasicHttpBinding
        {
            get
            {
                if (_basicHttpBindings == null)
                {
                    _basicHttpBindings = new Dictionary<string, BasicHttpBinding>();
                }
                return _basicHttpBindings;
            }
        }

        private static Dictionary<string, WSHttpBinding> WsHttpBindings
        {
            get
            {
                if (_wsHttpBindings == null)
                {
                    _wsHttpBindings = new Dictionary<string, WSHttpBinding>();
                }
                return _wsHttpBindings;
            }
        }

        public static Binding GetBinding(ServiceBindingType serviceBindingType, string name)
        {
            switch (serviceBindingType)
            {
                case ServiceBindingType.WsHttp:
                    return GetWsHttpBinding(name);
                // Any value other than WsHttp falls through to a basic HTTP binding.
                default:
                    return GetBasicHttpBinding(name);
            }
        }

        public static BasicHttpBinding GetBasicHttpBinding(string name)
        {
            if (!BasicHttpBinding.ContainsKey(name))
            {
                // The string constructor loads the binding settings from the configuration entry
                // with this name.
                BasicHttpBinding.Add(name, new BasicHttpBinding(name));
            }
            // Repeat calls with the same name return this same instance, so changes made to it are
            // seen by every caller.
            return BasicHttpBinding[name];
        }

        public static WSHttpBinding GetWsHttpBinding(string name)
        {
            if (!WsHttpBindings.ContainsKey(name))
            {
                // Kept in a separate dictionary, so one name can map to a binding of each kind.
                WsHttpBindings.Add(name, new WSHttpBinding(name));
            }
            return WsHttpBindings[name];
        }
    }
}
