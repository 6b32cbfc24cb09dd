/*
 * Parses a line-oriented schema export text file into a SchemaExport object. ReadExport reads the
 * file once and sorts each non-empty line into one of three kinds: a '#' comment, a '!' section
 * marker, or a data entry. It then hands the line to ManageHeader, ManageSectionStart,
 * ManageSectionEntry or ManageSectionEnd. Those helpers share one SchemaExportReaderContext, whose
 * paired Start/End flags record which section is open, and each entry is built from its raw line
 * and appended to the result list of that section. Header values are read only from comment lines
 * that appear before the control broker section starts.
 */
using System;
using System.IO;
using Almevan.Shared.Util;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Holds only constants and static methods, and each ReadExport call creates its own context,
    /// so separate calls share no parsing state.
    /// </summary>
    public class SchemaExportReader
    {
        #region Constants

        #region Lines

        /// <summary>
        /// A line starting with this is read as a header line until the control broker section
        /// starts; once a section has entries, it is the marker that closes that section.
        /// </summary>
        public const string LINE_COMMENT = "#";

        /// <summary>
        /// A line starting with this names the section whose entries follow; the text after this
        /// character is matched against the SECTION_ constants.
        /// </summary>
        public const string LINE_SECTION = "!";

        #endregion


        #region Header

        /// <summary>
        /// Header labels are matched with StartsWith after leading and trailing '#' and spaces are
        /// trimmed, and the label is then removed to leave the value.
        /// </summary>
        public const string HEADER_EGATE_SCHEMA = "E*Gate Schema:";

        public const string HEADER_REGISTRY_NAME = "Registry Name:";

        public const string HEADER_EXPORT_FILE = "Export File:";

        /// <summary>
        /// The value after this label must end in a one-character marker, where 'p' means
        /// afternoon; ManageHeader always cuts that last character off before parsing.
        /// </summary>
        public const string HEADER_EXPORTED = "Exported:";

        public const string HEADER_CLIENT_VERSION = "Client Version:";

        public const string HEADER_SERVER_VERSION = "Server Version:";

        public const string HEADER_DB_VERSION = "DB Version:";

        public const string HEADER_COPYRIGHT = "Copyright:";

        #endregion


        #region Sections

        /// <summary>
        /// Section names are matched by prefix in ManageSectionStart, so any marker text that
        /// begins with one of these values selects that section.
        /// </summary>
        public const string SECTION_CONTROL_BROKER = "REGISTRY_CONTROLBROKER";

        public const string SECTION_PUBLISHER = "REGISTRY_PUBLISHER";

        public const string SECTION_SUBSCRIBER = "REGISTRY_SUBSCRIBER";

        public const string SECTION_MONITOR = "REGISTRY_MONITOR";

        public const string SECTION_IQUEUE = "REGISTRY_IQUEUE";

        public const string SECTION_MESSAGE = "REGISTRY_MESSAGE";

        /// <summary>
        /// This value is also a prefix of SECTION_COLLABORATION_SERVICE, which is why
        /// ManageSectionStart excludes the longer name when testing this one.
        /// </summary>
        public const string SECTION_COLLABORATION = "REGISTRY_COLLAB";

        public const string SECTION_HOST = "REGISTRY_HOST";

        public const string SECTION_LOG = "REGISTRY_LOG";

        public const string SECTION_MODULE = "REGISTRY_MODULE";

        public const string SECTION_IQ_SERVICE = "REGISTRY_IQSERVICE";

        public const string SECTION_GROUPS = "REGISTRY_GROUPS";

        public const string SECTION_LAYOUTS = "REGISTRY_LAYOUTS";

        public const string SECTION_COLLABORATION_SERVICE = "REGISTRY_COLLABSERVICE";

        public const string SECTION_GROUP_ENTITY = "REGISTRY_GROUPENT";

        public const string SECTION_CONNECTION_POINT = "REGISTRY_CONNECTION_POINT";

        public const string SECTION_PUBLISHER_MESSAGE = "REGISTRY_PUBMSG";

        public const string SECTION_SUBSCRIBER_MESSAGE = "REGISTRY_SUBMSG";

        public const string SECTION_MESSAGE_COLLABORATION_MESSAGE = "REGISTRY_MSGCOLLABMSG";

        public const string SECTION_LAYOUT_ENTITY = "REGISTRY_LAYENT";

        public const string SECTION_ROLE = "REGISTRY_ROLE";

        public const string SECTION_USER_ROLE = "REGISTRY_USERROLE";

        public const string SECTION_ACCESS_CONTROL_LIST = "REGISTRY_ACL";

        #endregion

        #endregion


        #region Public Methods

        /// <summary>
        /// Returns an empty SchemaExport, never null, when the path is null, empty or names no
        /// existing file. Otherwise it reads the file line by line and fills the result. Exceptions
        /// from opening or reading the file are not caught here.
        /// </summary>
        public static SchemaExport ReadExport(string pathSource)
        {
            SchemaExport result = new SchemaExport();

            if (!string.IsNullOrEmpty(pathSource) && System.IO.File.Exists(pathSource))
            {
                string line = string.Empty;

                // The using block disposes the reader both when the loop ends and when an
                // exception leaves it.
                using (StreamReader reader = new StreamReader(pathSource))
                {
                    // Holds the Start/End flags for every section for this one file only, so a
                    // section closed earlier in the file stays closed for the rest of the read.
                    SchemaExportReaderContext context = new SchemaExportReaderContext();

                    // Set once an entry line has been read since the last section boundary. It
                    // decides whether a '#' line closes the current section or is offered to
                    // ManageHeader.
                    bool sectionStarted = false;

                    while ((line = reader.ReadLine()) != null)
                    {
                        // Empty lines are skipped entirely, so they neither close a section nor
                        // count as entries.
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith(LINE_COMMENT))
                            {
                                // A comment that follows entries ends the open section. Entry
                                // lines after it that have no new '!' marker then match no open
                                // section and are dropped by ManageSectionEntry.
                                if (sectionStarted)
                                {
                                    ManageSectionEnd(context);

                                    sectionStarted = false;
                                }
                                else if (!context.ControlBrokerStart)
                                    ManageHeader(line, result);
                            }
                            else if (line.StartsWith(LINE_SECTION))
                            {
                                // Strips the leading '!'. A bare "!" yields an empty name, which
                                // matches no section, so that line only closes the currently open
                                // section.
                                string lineBis = (line.Length > 1) ? line.Substring(1, line.Length - 1) : string.Empty;

                                // Closing before starting keeps at most one section open.
                                // ManageSectionEntry and ManageSectionEnd rely on this, because
                                // each acts on the first open section in its fixed order.
                                ManageSectionEnd(context);

                                sectionStarted = false;

                                ManageSectionStart(lineBis, context);
                            }
                            else
                            {
                                // Any other non-empty line is a data entry. The flag below is set
                                // even when no section is open and the line is discarded, so a
                                // following '#' line is then not read as a header.
                                ManageSectionEntry(line, context, result);

                                sectionStarted = true;
                            }
                        }
                    }
                }
            }

            return result;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Fills the descriptive fields of the result from one header comment line. A line matching
        /// none of the labels is ignored, and a later line with the same label overwrites the
        /// earlier value.
        /// </summary>
        private static void ManageHeader(string line, SchemaExport result)
        {
            // Trims both ends, so "## Registry Name: main #" becomes "Registry Name: main" before
            // the labels are tested.
            line = line.Trim(new char[] { '#', ' ' });

            // Replace removes every occurrence of the label, not just the leading one, before the
            // rest of the line is trimmed.
            if (line.StartsWith(HEADER_EGATE_SCHEMA))
                result.Name = line.Replace(HEADER_EGATE_SCHEMA, string.Empty).Trim();
            else if (line.StartsWith(HEADER_REGISTRY_NAME))
                result.RegistryName = line.Replace(HEADER_REGISTRY_NAME, string.Empty).Trim();
            else if (line.StartsWith(HEADER_EXPORT_FILE))
                result.ExportFile = line.Replace(HEADER_EXPORT_FILE, string.Empty).Trim();
            else if (line.StartsWith(HEADER_EXPORTED))
            {
                string sExported = line.Replace(HEADER_EXPORTED, string.Empty).Trim();

                if (!string.IsNullOrEmpty(sExported))
                {
                    // Only a trailing lowercase 'p' marks afternoon. Any other last character
                    // leaves the parsed hour unchanged.
                    bool isPM = sExported.EndsWith("p");

                    // The last character is cut off whatever it is, so a value ending in "02:30p"
                    // is parsed as ending in "02:30" with the given 24-hour pattern.
                    DateTime exported = FormatUtil.TryParseDateTime(sExported.Substring(0, sExported.Length - 1), "MM/dd/yyyy - HH:mm");

                    // Converts the 12-hour reading: with 'p', hour 2 becomes 14, while hours of 12
                    // or more are kept as parsed.
                    result.Exported = (isPM && exported.Hour < 12) ? exported.AddHours(12) : exported;
                }
            }
            else if (line.StartsWith(HEADER_CLIENT_VERSION))
                result.ClientVersion = line.Replace(HEADER_CLIENT_VERSION, string.Empty).Trim();
            else if (line.StartsWith(HEADER_SERVER_VERSION))
                result.ServerVersion = line.Replace(HEADER_SERVER_VERSION, string.Empty).Trim();
            else if (line.StartsWith(HEADER_DB_VERSION))
                result.DBVersion = line.Replace(HEADER_DB_VERSION, string.Empty).Trim();
            else if (line.StartsWith(HEADER_COPYRIGHT))
                result.Copyright = line.Replace(HEADER_COPYRIGHT, string.Empty).Trim();
        }

        /// <summary>
        /// Marks the named section as started. Prefixes are tested in a fixed order and the first
        /// match wins. An unknown name sets nothing. A section that was already started and ended
        /// cannot be reopened, because its End flag stays true and the other methods skip it.
        /// </summary>
        private static void ManageSectionStart(string line, SchemaExportReaderContext context)
        {
            // The SECTION_COLLABORATION test below must exclude the collaboration service name, or
            // that marker would open the collaboration section instead.
            if (line.StartsWith(SECTION_CONTROL_BROKER))
                context.ControlBrokerStart = true;
            else if (line.StartsWith(SECTION_PUBLISHER))
                context.PublisherStart = true;
            else if (line.StartsWith(SECTION_SUBSCRIBER))
                context.SubscriberStart = true;
            else if (line.StartsWith(SECTION_MONITOR))
                context.MonitorStart = true;
            else if (line.StartsWith(SECTION_IQUEUE))
                context.IQueueStart = true;
            else if (line.StartsWith(SECTION_MESSAGE))
                context.MessageStart = true;
            else if (line.StartsWith(SECTION_COLLABORATION) && !line.StartsWith(SECTION_COLLABORATION_SERVICE))
                context.CollaborationStart = true;
            else if (line.StartsWith(SECTION_HOST))
                context.HostStart = true;
            else if (line.StartsWith(SECTION_LOG))
                context.LogStart = true;
            else if (line.StartsWith(SECTION_MODULE))
                context.ModuleStart = true;
            else if (line.StartsWith(SECTION_IQ_SERVICE))
                context.IQServiceStart = true;
            else if (line.StartsWith(SECTION_GROUPS))
                context.GroupStart = true;
            else if (line.StartsWith(SECTION_LAYOUTS))
                context.LayoutStart = true;
            else if (line.StartsWith(SECTION_COLLABORATION_SERVICE))
                context.CollaborationServiceStart = true;
            else if (line.StartsWith(SECTION_GROUP_ENTITY))
                context.GroupEntityStart = true;
            else if (line.StartsWith(SECTION_CONNECTION_POINT))
                context.ConnectionPointStart = true;
            else if (line.StartsWith(SECTION_PUBLISHER_MESSAGE))
                context.PublisherMessageStart = true;
            else if (line.StartsWith(SECTION_SUBSCRIBER_MESSAGE))
                context.SubscriberMessageStart = true;
            else if (line.StartsWith(SECTION_MESSAGE_COLLABORATION_MESSAGE))
                context.MessageCollaborationMessageStart = true;
            else if (line.StartsWith(SECTION_LAYOUT_ENTITY))
                context.LayoutEntityStart = true;
            else if (line.StartsWith(SECTION_ROLE))
                context.RoleStart = true;
            else if (line.StartsWith(SECTION_USER_ROLE))
                context.UserRoleStart = true;
            else if (line.StartsWith(SECTION_ACCESS_CONTROL_LIST))
                context.AccessControlListStart = true;
        }

        /// <summary>
        /// Builds one registry object from the raw line and appends it to the result list of the
        /// open section. That section is the first, in this order, whose Start flag is set and
        /// whose End flag is not. With no open section, the line is discarded.
        /// </summary>
        private static void ManageSectionEntry(string line, SchemaExportReaderContext context, SchemaExport result)
        {
            // The order of these tests matches ManageSectionEnd, so entries and the closing step
            // always address the same section.
            if (context.ControlBrokerStart && !context.ControlBrokerEnd)
                result.ControlBrokers.Add(new RegistryControlBroker(line));
            else if (context.PublisherStart && !context.PublisherEnd)
                result.Publishers.Add(new RegistryPublisher(line));
            else if (context.SubscriberStart && !context.SubscriberEnd)
                result.Subscribers.Add(new RegistrySubscriber(line));
            else if (context.MonitorStart && !context.MonitorEnd)
                result.Monitors.Add(new RegistryMonitor(line));
            else if (context.IQueueStart && !context.IQueueEnd)
                result.IQueues.Add(new RegistryIQueue(line));
            else if (context.MessageStart && !context.MessageEnd)
                result.Messages.Add(new RegistryMessage(line));
            else if (context.CollaborationStart && !context.CollaborationEnd)
                result.Collaborations.Add(new RegistryCollaboration(line));
            else if (context.HostStart && !context.HostEnd)
                result.Hosts.Add(new RegistryHost(line));
            else if (context.LogStart && !context.LogEnd)
                result.Logs.Add(new RegistryLog(line));
            else if (context.ModuleStart && !context.ModuleEnd)
                result.Modules.Add(new RegistryModule(line));
            else if (context.IQServiceStart && !context.IQServiceEnd)
                result.IQServices.Add(new RegistryIQService(line));
            else if (context.GroupStart && !context.GroupEnd)
                result.Groups.Add(new RegistryGroup(line));
            else if (context.LayoutStart && !context.LayoutEnd)
                result.Layouts.Add(new RegistryLayout(line));
            else if (context.CollaborationServiceStart && !context.CollaborationServiceEnd)
                result.CollaborationServices.Add(new RegistryCollaborationService(line));
            else if (context.GroupEntityStart && !context.GroupEntityEnd)
                result.GroupEntities.Add(new RegistryGroupEntity(line));
            else if (context.ConnectionPointStart && !context.ConnectionPointEnd)
                result.ConnectionPoints.Add(new RegistryConnectionPoint(line));
            else if (context.PublisherMessageStart && !context.PublisherMessageEnd)
                result.PublisherMessages.Add(new RegistryPublisherMessage(line));
            else if (context.SubscriberMessageStart && !context.SubscriberMessageEnd)
                result.SubscriberMessages.Add(new RegistrySubscriberMessage(line));
            else if (context.MessageCollaborationMessageStart && !context.MessageCollaborationMessageEnd)
                result.MessageCollaborationMessages.Add(new RegistryMessageCollaborationMessage(line));
            else if (context.LayoutEntityStart && !context.LayoutEntityEnd)
                result.LayoutEntities.Add(new RegistryLayoutEntity(line));
            else if (context.RoleStart && !context.RoleEnd)
                result.Roles.Add(new RegistryRole(line));
            else if (context.UserRoleStart && !context.UserRoleEnd)
                result.UserRoles.Add(new RegistryUserRole(line));
            else if (context.AccessControlListStart && !context.AccessControlListEnd)
                result.AccessControlLists.Add(new RegistryAccessControlList(line));

        }

        /// <summary>
        /// Sets the End flag of the first open section, using the same order as ManageSectionEntry.
        /// It has no effect when nothing is open, as happens when the first '!' marker of the file
        /// is read.
        /// </summary>
        private static void ManageSectionEnd(SchemaExportReaderContext context)
        {
            // Only one flag is set per call; with a single section open at a time, that is the
            // section that just received entries.
            if (context.ControlBrokerStart && !context.ControlBrokerEnd)
                context.ControlBrokerEnd = true;
            else if (context.PublisherStart && !context.PublisherEnd)
                context.PublisherEnd = true;
            else if (context.SubscriberStart && !context.SubscriberEnd)
                context.SubscriberEnd = true;
            else if (context.MonitorStart && !context.MonitorEnd)
                context.MonitorEnd = true;
            else if (context.IQueueStart && !context.IQueueEnd)
                context.IQueueEnd = true;
            else if (context.MessageStart && !context.MessageEnd)
                context.MessageEnd = true;
            else if (context.CollaborationStart && !context.CollaborationEnd)
                context.CollaborationEnd = true;
            else if (context.HostStart && !context.HostEnd)
                context.HostEnd = true;
            else if (context.LogStart && !context.LogEnd)
                context.LogEnd = true;
            else if (context.ModuleStart && !context.ModuleEnd)
                context.ModuleEnd = true;
            else if (context.IQServiceStart && !context.IQServiceEnd)
                context.IQServiceEnd = true;
            else if (context.GroupStart && !context.GroupEnd)
                context.GroupEnd = true;
            else if (context.LayoutStart && !context.LayoutEnd)
                context.LayoutEnd = true;
            else if (context.CollaborationServiceStart && !context.CollaborationServiceEnd)
                context.CollaborationServiceEnd = true;
            else if (context.GroupEntityStart && !context.GroupEntityEnd)
                context.GroupEntityEnd = true;
            else if (context.ConnectionPointStart && !context.ConnectionPointEnd)
                context.ConnectionPointEnd = true;
            else if (context.PublisherMessageStart && !context.PublisherMessageEnd)
                context.PublisherMessageEnd = true;
            else if (context.SubscriberMessageStart && !context.SubscriberMessageEnd)
                context.SubscriberMessageEnd = true;
            else if (context.MessageCollaborationMessageStart && !context.MessageCollaborationMessageEnd)
                context.MessageCollaborationMessageEnd = true;
            else if (context.LayoutEntityStart && !context.LayoutEntityEnd)
                context.LayoutEntityEnd = true;
            else if (context.RoleStart && !context.RoleEnd)
                context.RoleEnd = true;
            else if (context.UserRoleStart && !context.UserRoleEnd)
                context.UserRoleEnd = true;
            else if (context.AccessControlListStart && !context.AccessControlListEnd)
                context.AccessControlListEnd = true;
        }

        #endregion
    }
}
