/*
 * Imports HL7 v2.x conformance profiles from XML files into one specification definition and hands
 * the result to listeners. The asynchronous entry point asks the user of the calling form for one
 * or more files and passes the chosen paths to ImportSpecificationDefinition. It then wraps the
 * result and raises Import_Finished. Each constructed provider also stores itself in the shared
 * Context singleton.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.HL7;
using Almevan.Connectors.MessagingWorkbench.ConformanceProfile;
using Almevan.Connectors.MessagingWorkbench.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Connectors.MessagingWorkbench
{
    /// <summary>
    /// Connector importing the HL7 v2.x conformance profiles (XML) written by the HL7 Messaging Workbench.
    /// </summary>
    public class MessagingWorkbenchProvider : Almevan.Connectors.HL7.BaseConnectorProvider, ISpecificationDefinitionImporterConnector
    {
        #region Constants

        private const string CONNECTOR_NAME = "Messaging Workbench";
        private const string CONNECTOR_DISPLAY_NAME = "HL7 Messaging Workbench";
        private const string CONNECTOR_VENDOR = "HL7";
        private const string IMPORT_TITLE = "Import Messaging Workbench Conformance Profile";
        private const string IMPORT_FILTER = "Messaging Workbench profiles (*.xml)|*.xml|All files (*.*)|*.*";
        /// <summary>
        /// {0} receives the file path, so the message names the file that failed to load.
        /// </summary>
        private const string INVALID_FILE_ERROR = "The file {0} is not a valid Messaging Workbench conformance profile.";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the connector and registers it in the UI context.
        /// </summary>
        public MessagingWorkbenchProvider()
        {
            // Overwrites whatever connector the process-wide Context held, so the most recently
            // constructed provider is the one the UI context sees.
            Context.Instance.Connector = this;
        }

        #endregion

        #region IConnector

        public override string Name
        {
            get { return CONNECTOR_NAME; }
        }

        public override string DisplayName
        {
            get { return CONNECTOR_DISPLAY_NAME; }
        }

        public override string Vendor
        {
            get { return CONNECTOR_VENDOR; }
        }

        /// <summary>
        /// A new list is built on each call and holds only the importer interface.
        /// </summary>
        public override List<Type> GetSupportedConnectors()
        {
            return new List<Type>
            {
                typeof(ISpecificationDefinitionImporterConnector)
            };
        }

        #endregion

        #region Import

        public override event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        /// <summary>
        /// Asks for the profile files, imports them and raises Import_Finished with the specification.
        /// </summary>
        public override void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            // Without a caller form there is nothing to show the dialog on, so the method returns
            // without raising Import_Finished; the same happens when the user cancels.
            if (param != null && param.CallerForm != null)
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Title = IMPORT_TITLE;
                    openFileDialog.Filter = IMPORT_FILTER;
                    openFileDialog.Multiselect = true;

                    if (openFileDialog.ShowDialog(param.CallerForm) == DialogResult.OK)
                    {
                        // The import runs on the calling thread after the dialog closes; an
                        // invalid file throws out of this method and no event is raised.
                        SpecificationDefinitionImporterResult result = new SpecificationDefinitionImporterResult(ImportSpecificationDefinition(openFileDialog.FileNames));
                        OnImport_Finished(this, new SpecificationDefinitionImporterEventArgs(result));
                    }
                }
            }
        }

        /// <summary>
        /// Reads Messaging Workbench conformance profiles into one specification definition, one message per profile.
        /// </summary>
        /// <param name="pathSources">The profile files (XML).</param>
        public BaseSpecificationDefinition ImportSpecificationDefinition(IEnumerable<string> pathSources)
        {
            BaseSpecificationDefinition specificationDefinition = new BaseSpecificationDefinition();

            if (pathSources != null)
            {
                foreach (string pathSource in pathSources)
                {
                    HL7v2xConformanceProfile profile;
                    try
                    {
                        // Any read or parse failure is rethrown as a ConnectorException naming the
                        // path, which stops the whole import and discards messages already read.
                        profile = XmlUtil.Deserialize<HL7v2xConformanceProfile>(pathSource, null, true);
                    }
                    catch (Exception ex)
                    {
                        throw new ConnectorException(string.Format(INVALID_FILE_ERROR, pathSource), ex);
                    }

                    // A file that parses but has no static definition is rejected the same way.
                    if (profile == null || profile.HL7v2xStaticDef == null)
                    {
                        throw new ConnectorException(string.Format(INVALID_FILE_ERROR, pathSource));
                    }

                    // The version comes from the first profile that supplies a non-empty one;
                    // later profiles do not change it, even if they differ.
                    if (string.IsNullOrEmpty(specificationDefinition.HL7Version))
                    {
                        specificationDefinition.HL7Version = profile.HL7Version;
                    }

                    // The shared definition is passed in before the message is added, and messages
                    // are appended in file order.
                    BaseMessageDefinition message = profile.HL7v2xStaticDef.GetMessageDefinition(specificationDefinition);
                    if (string.IsNullOrEmpty(message.MsgStructID))
                    {
                        // Builds a default structure ID from type and event: for MsgType ADT and
                        // EventType A01 it becomes ADT_A01, and with no event type it is just ADT.
                        message.MsgStructID = string.IsNullOrEmpty(message.EventType) ? message.MsgType : string.Format("{0}_{1}", message.MsgType, message.EventType);
                    }
                    specificationDefinition.AddMessage(message);
                }
            }

            return specificationDefinition;
        }

        /// <summary>
        /// Raises nothing when no handler is attached, since the event field is then null.
        /// </summary>
        protected void OnImport_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            if (Import_Finished != null)
            {
                Import_Finished(sender, e);
            }
        }

        #endregion
    }
}
