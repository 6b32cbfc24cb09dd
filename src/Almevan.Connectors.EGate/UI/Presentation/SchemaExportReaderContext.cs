/*
 * Carries parse state for a schema export as pairs of settable start and end flags, one pair per
 * section kind: entities such as brokers, publishers, subscribers, queues, messages,
 * collaborations and hosts, as well as roles and access control lists. Each flag is independent;
 * nothing here checks that a section is ended after it starts, or that only one section is open at
 * a time.
 */
namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class SchemaExportReaderContext
    {
        /// <summary>
        /// Every flag starts false, so a new context reports that no section has been opened.
        /// </summary>
        public bool ControlBrokerStart { get; set; }
        public bool ControlBrokerEnd { get; set; }

        public bool PublisherStart { get; set; }
        public bool PublisherEnd { get; set; }

        public bool SubscriberStart { get; set; }
        public bool SubscriberEnd { get; set; }

        public bool MonitorStart { get; set; }
        public bool MonitorEnd { get; set; }

        public bool IQueueStart { get; set; }
        public bool IQueueEnd { get; set; }

        public bool MessageStart { get; set; }
        public bool MessageEnd { get; set; }

        public bool CollaborationStart { get; set; }
        public bool CollaborationEnd { get; set; }

        public bool HostStart { get; set; }
        public bool HostEnd { get; set; }

        public bool LogStart { get; set; }
        public bool LogEnd { get; set; }

        public bool ModuleStart { get; set; }
        public bool ModuleEnd { get; set; }

        public bool IQServiceStart { get; set; }
        public bool IQServiceEnd { get; set; }

        public bool GroupStart { get; set; }
        public bool GroupEnd { get; set; }

        public bool LayoutStart { get; set; }
        public bool LayoutEnd { get; set; }


        /// <summary>
        /// These pairs work like the ones above; only their section names differ.
        /// </summary>
        public bool CollaborationServiceStart { get; set; }
        public bool CollaborationServiceEnd { get; set; }

        public bool GroupEntityStart { get; set; }
        public bool GroupEntityEnd { get; set; }

        public bool ConnectionPointStart { get; set; }
        public bool ConnectionPointEnd { get; set; }


        public bool PublisherMessageStart { get; set; }
        public bool PublisherMessageEnd { get; set; }

        public bool SubscriberMessageStart { get; set; }
        public bool SubscriberMessageEnd { get; set; }

        public bool MessageCollaborationMessageStart { get; set; }
        public bool MessageCollaborationMessageEnd { get; set; }

        public bool LayoutEntityStart { get; set; }
        public bool LayoutEntityEnd { get; set; }


        public bool RoleStart { get; set; }
        public bool RoleEnd { get; set; }


        public bool UserRoleStart { get; set; }
        public bool UserRoleEnd { get; set; }

        /// <summary>
        /// The access control list pair is the last section kind tracked here.
        /// </summary>
        public bool AccessControlListStart { get; set; }
        public bool AccessControlListEnd { get; set; }

    }
}
