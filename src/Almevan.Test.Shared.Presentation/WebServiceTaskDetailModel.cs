using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using System.Linq;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the web service (SOAP, REST) task detail.
    /// </summary>
    public class WebServiceTaskDetailModel : BaseLoggingTaskDetailModel<WebServiceTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceTaskDetailModel"/> class.
        /// </summary>
        public WebServiceTaskDetailModel(WebServiceTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
            Headers = new BindingList<WebServiceHeaderEntryModel>(task.Headers.Select(entry => new WebServiceHeaderEntryModel(entry)).ToList());
            Headers.ListChanged += (sender, e) =>
            {
                task.Headers.Clear();
                task.Headers.AddRange(Headers.Select(entry => entry.Header));
            };
            Parameters = new BindingList<WebServiceQueryParam>(task.QueryParams);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the WebServiceType.
        /// </summary>
        public WebServiceType WebServiceType
        {
            get { return Task.WebServiceType; }
            set
            {
                if (IsReadOnly || Equals(value, WebServiceType))
                {
                    return;
                }

                Task.WebServiceType = value;
                OnPropertyChanged(nameof(WebServiceType));
            }
        }

        /// <summary>
        /// Gets or sets the UseDefaultConnection.
        /// </summary>
        public bool UseDefaultConnection
        {
            get { return Task.UseDefaultConnection; }
            set
            {
                if (IsReadOnly || Equals(value, UseDefaultConnection))
                {
                    return;
                }

                Task.UseDefaultConnection = value;
                OnPropertyChanged(nameof(UseDefaultConnection));
                OnPropertyChanged(nameof(HostNameAndPort));
            }
        }

        /// <summary>
        /// Gets or sets the NetworkConnectionId.
        /// </summary>
        public string NetworkConnectionId
        {
            get { return Task.NetworkConnectionId; }
            set
            {
                if (IsReadOnly || Equals(value, NetworkConnectionId))
                {
                    return;
                }

                Task.NetworkConnectionId = value;
                OnPropertyChanged(nameof(NetworkConnectionId));
                OnPropertyChanged(nameof(HostNameAndPort));
            }
        }

        /// <summary>
        /// The address of the web service.
        /// </summary>
        public string WebServiceUrl
        {
            get { return Task.Uri; }
            set
            {
                if (IsReadOnly || Equals(value, WebServiceUrl))
                {
                    return;
                }

                Task.Uri = value;
                OnPropertyChanged(nameof(WebServiceUrl));
            }
        }

        /// <summary>
        /// The address of the web service.
        /// </summary>
        public string Uri
        {
            get { return Task.Uri; }
            set
            {
                if (IsReadOnly || Equals(value, Uri))
                {
                    return;
                }

                Task.Uri = value;
                OnPropertyChanged(nameof(Uri));
            }
        }

        /// <summary>
        /// Gets or sets the HttpMethod.
        /// </summary>
        public HttpMethodType HttpMethod
        {
            get { return Task.HttpMethod; }
            set
            {
                if (IsReadOnly || Equals(value, HttpMethod))
                {
                    return;
                }

                Task.HttpMethod = value;
                OnPropertyChanged(nameof(HttpMethod));
            }
        }

        /// <summary>
        /// Gets or sets the Request.
        /// </summary>
        public string Request
        {
            get { return Task.Request; }
            set
            {
                if (IsReadOnly || Equals(value, Request))
                {
                    return;
                }

                Task.Request = value;
                OnPropertyChanged(nameof(Request));
            }
        }

        /// <summary>
        /// Gets or sets the SpecificationId.
        /// </summary>
        public string SpecificationId
        {
            get { return Task.SpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, SpecificationId))
                {
                    return;
                }

                Task.SpecificationId = value;
                OnPropertyChanged(nameof(SpecificationId));
            }
        }

        /// <summary>
        /// The time (milliseconds) allowed to read the description (WSDL) of the web service.
        /// </summary>
        public int Timeout { get; set; } = 100000;

        /// <summary>
        /// The HTTP headers sent.
        /// </summary>
        public BindingList<WebServiceHeaderEntryModel> Headers { get; private set; }

        /// <summary>
        /// The query parameters sent.
        /// </summary>
        public BindingList<WebServiceQueryParam> Parameters { get; private set; }

        /// <summary>
        /// The SOAP action called.
        /// </summary>
        public string SOAPAction
        {
            get { return Task.SOAPAction; }
            set
            {
                if (IsReadOnly || Equals(value, SOAPAction))
                {
                    return;
                }

                Task.SOAPAction = value;
                OnPropertyChanged(nameof(SOAPAction));
            }
        }

        /// <summary>
        /// The scheme, host and port of the network connection the task sends to (empty when there is none).
        /// </summary>
        public string HostNameAndPort
        {
            get
            {
                string id = Task.UseDefaultConnection ? Almevan.Shared.ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultWebServiceNetworkConnectionId) : Task.NetworkConnectionId;
                NetworkConnection connection = Almevan.Shared.ApplicationContext.Instance.CommonSettings.NetworkConnections.FirstOrDefault(entry => entry.Id == id);
                return connection != null ? connection.GetSchemeAndAuthority() : string.Empty;
            }
        }

        /// <summary>
        /// The REST request sent: its method and address.
        /// </summary>
        public string RestRequestDetails => string.Format("{0} {1}/{2}", HttpMethod.ToString().ToUpperInvariant(), HostNameAndPort, Uri);

        #endregion
    }
}
