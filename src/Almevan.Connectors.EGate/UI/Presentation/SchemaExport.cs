/*
 * Holds what a schema export contains: descriptive header values and one list per kind of registry
 * entry. The constructor creates every list empty, and the list properties have private setters,
 * so the lists are present from construction on. Code filling an export adds to these lists rather
 * than replacing them. PublisherMessageModel enumerates PublisherMessages, and ContainsMessage
 * reports whether Messages has any entry.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Content of an eGate schema export file (header and registry sections), as read by SchemaExportReader.
    /// </summary>
    public class SchemaExport
    {
        #region Constructors

        /// <summary>
        /// No header property is set here. The strings stay null and Exported stays at
        /// default(DateTime) until they are assigned.
        /// </summary>
        public SchemaExport()
        {
            ControlBrokers = new List<RegistryControlBroker>();
            Publishers = new List<RegistryPublisher>();
            Subscribers = new List<RegistrySubscriber>();
            Monitors = new List<RegistryMonitor>();
            IQueues = new List<RegistryIQueue>();
            Messages = new List<RegistryMessage>();
            Collaborations = new List<RegistryCollaboration>();
            Hosts = new List<RegistryHost>();
            Logs = new List<RegistryLog>();
            Modules = new List<RegistryModule>();
            IQServices = new List<RegistryIQService>();
            Groups = new List<RegistryGroup>();
            Layouts = new List<RegistryLayout>();
            CollaborationServices = new List<RegistryCollaborationService>();
            GroupEntities = new List<RegistryGroupEntity>();
            ConnectionPoints = new List<RegistryConnectionPoint>();
            PublisherMessages = new List<RegistryPublisherMessage>();
            SubscriberMessages = new List<RegistrySubscriberMessage>();
            MessageCollaborationMessages = new List<RegistryMessageCollaborationMessage>();
            LayoutEntities = new List<RegistryLayoutEntity>();
            Roles = new List<RegistryRole>();
            UserRoles = new List<RegistryUserRole>();
            AccessControlLists = new List<RegistryAccessControlList>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The header values are plain settable properties with no checks on what is assigned.
        /// </summary>
        public String Name { get; set; }

        public String RegistryName { get; set; }

        public String ExportFile { get; set; }

        public DateTime Exported { get; set; }

        public String ClientVersion { get; set; }

        public String ServerVersion { get; set; }

        public String DBVersion { get; set; }

        public String Copyright { get; set; }

        /// <summary>
        /// Each list from here on is created in the constructor and cannot be replaced from outside
        /// the class; only its content changes.
        /// </summary>
        public List<RegistryControlBroker> ControlBrokers { get; private set; }

        public List<RegistryPublisher> Publishers { get; private set; }

        public List<RegistrySubscriber> Subscribers { get; private set; }

        public List<RegistryMonitor> Monitors { get; private set; }

        public List<RegistryIQueue> IQueues { get; private set; }

        public List<RegistryMessage> Messages { get; private set; }

        public List<RegistryCollaboration> Collaborations { get; private set; }

        public List<RegistryHost> Hosts { get; private set; }

        public List<RegistryLog> Logs { get; private set; }

        public List<RegistryModule> Modules { get; private set; }

        public List<RegistryIQService> IQServices { get; private set; }

        public List<RegistryGroup> Groups { get; private set; }

        public List<RegistryLayout> Layouts { get; private set; }

        public List<RegistryCollaborationService> CollaborationServices { get; private set; }

        public List<RegistryGroupEntity> GroupEntities { get; private set; }

        public List<RegistryConnectionPoint> ConnectionPoints { get; private set; }

        /// <summary>
        /// Source of the entries shown by PublisherMessageModel, which builds one
        /// PublisherMessageEntryModel per item, in this order.
        /// </summary>
        public List<RegistryPublisherMessage> PublisherMessages { get; private set; }

        public List<RegistrySubscriberMessage> SubscriberMessages { get; private set; }

        public List<RegistryMessageCollaborationMessage> MessageCollaborationMessages { get; private set; }

        public List<RegistryLayoutEntity> LayoutEntities { get; private set; }

        public List<RegistryRole> Roles { get; private set; }

        public List<RegistryUserRole> UserRoles { get; private set; }

        public List<RegistryAccessControlList> AccessControlLists { get; private set; }

        /// <summary>
        /// Gets whether the schema holds at least one message definition (event type).
        /// </summary>
        public bool ContainsMessage
        {
            // Needs no null check because Messages is set in the constructor. It is false for a
            // new instance until messages are added.
            get { return Messages.Count > 0; }
        }

        #endregion
    }
}
