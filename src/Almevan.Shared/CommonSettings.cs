/*
 * Keeps the application's shared settings as five lists: database connections, custom templates,
 * network connections, data access connections and JavaScript snippets, each created on first read
 * of its property. Lookup methods search these lists by name, id or type. Most add and update
 * methods change a list and then persist the whole object by calling
 * ApplicationContext.Instance.SaveCommonSettings. ReadXml and WriteXml map the lists to and from
 * child elements named by the constants below, and both change state as a side effect: reading
 * appends entries and then ensures a default template exists, and writing first trims duplicate
 * incomplete templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public class CommonSettings : IXmlSerializable
    {
        /// <summary>
        /// Element names used by ReadXml and WriteXml; DataSource and CustomColumnTemplate are only
        /// recognised when reading and WriteXml never emits them, so their contents come back under
        /// DataAccessConnection and CustomTemplate after a round trip.
        /// </summary>
        public const string XML_ELEMENT_DATABASE_CONNECTION = "DatabaseConnection";
        public const string XML_ELEMENT_DATA_SOURCE = "DataSource";
        public const string XML_ELEMENT_CUSTOM_TEMPLATE = "CustomTemplate";
        public const string XML_ELEMENT_CUSTOM_COLUMN_TEMPLATE = "CustomColumnTemplate";
        public const string XML_ELEMENT_NETWORK_CONNECTION = "NetworkConnection";
        public const string XML_ELEMENT_DATA_ACCESS_CONNECTION = "DataAccessConnection";
        public const string XML_ELEMENT_JAVASCRIPT_CODE_SNIPPET = "JavascriptCodeSnippet";

        /// <summary>
        /// Backing lists stay null until their property getter is first read; the Contains
        /// properties test these fields directly, so asking whether a list has items does not
        /// create it.
        /// </summary>
        private List<DatabaseConnection> _databaseConnections;
        private List<CustomTemplate> _customTemplates;
        private List<NetworkConnection> _networkConnections;
        private List<DataAccessConnection> _dataAccessConnections;
        private List<JsScript> _javascriptCodeSnippets;

        public CommonSettings()
        {

        }

        /// <summary>
        /// Builds new lists filled with new instances made by each item type's copy constructor, so
        /// adding or removing entries on the copy leaves the source's lists unchanged; a null
        /// source gives empty settings, and lists the source lacks stay uncreated.
        /// </summary>
        public CommonSettings(CommonSettings copy)
        {
            if (copy != null)
            {
                if (copy.ContainsDatabaseConnection)
                {
                    foreach (DatabaseConnection databaseConnection in copy.DatabaseConnections)
                    {
                        DatabaseConnections.Add(new DatabaseConnection(databaseConnection));
                    }
                }
                if (copy.ContainsCustomTemplate)
                {
                    foreach (CustomTemplate customTemplate in copy.CustomTemplates)
                    {
                        CustomTemplates.Add(new CustomTemplate(customTemplate));
                    }
                }
                if (copy.ContainsNetworkConnection)
                {
                    foreach (NetworkConnection networkConnection in copy.NetworkConnections)
                    {
                        NetworkConnections.Add(new NetworkConnection(networkConnection));
                    }
                }
                if (copy.ContainsDataAccessConnection)
                {
                    foreach (DataAccessConnection dataAccessConnection in copy.DataAccessConnections)
                    {
                        DataAccessConnections.Add(new DataAccessConnection(dataAccessConnection));
                    }
                }
                if (copy.ContainsJavascriptCodeSnippets)
                {
                    JavascriptCodeSnippets.AddRange(copy.JavascriptCodeSnippets.Select(entry => new JsScript(entry)));
                }
            }
        }

        /// <summary>
        /// The getter creates an empty list on first read, so callers may Add without a null check;
        /// the setter may store null, after which the next read supplies a new empty list. The four
        /// list properties below follow the same pattern.
        /// </summary>
        public List<DatabaseConnection> DatabaseConnections
        {
            get
            {
                if (_databaseConnections == null)
                {
                    _databaseConnections = new List<DatabaseConnection>();
                }
                return _databaseConnections;
            }
            set
            {
                _databaseConnections = value;
            }
        }

        public bool ContainsDatabaseConnection
        {
            get { return _databaseConnections != null && DatabaseConnections.Count > 0; }
        }

        public List<CustomTemplate> CustomTemplates
        {
            get
            {
                if (_customTemplates == null)
                {
                    _customTemplates = new List<CustomTemplate>();
                }
                return _customTemplates;
            }
            set
            {
                _customTemplates = value;
            }
        }

        public bool ContainsCustomTemplate
        {
            get { return _customTemplates != null && CustomTemplates.Count > 0; }
        }

        public List<NetworkConnection> NetworkConnections
        {
            get
            {
                if (_networkConnections == null)
                {
                    _networkConnections = new List<NetworkConnection>();
                }
                return _networkConnections;
            }
            set
            {
                _networkConnections = value;
            }
        }

        public bool ContainsNetworkConnection
        {
            get { return _networkConnections != null && NetworkConnections.Count > 0; }
        }

        public List<DataAccessConnection> DataAccessConnections
        {
            get
            {
                if (_dataAccessConnections == null)
                {
                    _dataAccessConnections = new List<DataAccessConnection>();
                }
                return _dataAccessConnections;
            }
            set
            {
                _dataAccessConnections = value;
            }
        }
        
        public bool ContainsDataAccessConnection
        {
            get { return _dataAccessConnections != null && DataAccessConnections.Count > 0; }
        }

        public List<JsScript> JavascriptCodeSnippets
        {
            get
            {
                if (_javascriptCodeSnippets == null)
                {
                    _javascriptCodeSnippets = new List<JsScript>();
                }
                return _javascriptCodeSnippets;
            }
            set
            {
                _javascriptCodeSnippets = value;
            }
        }

        public bool ContainsJavascriptCodeSnippets
        {
            get { return _javascriptCodeSnippets != null && JavascriptCodeSnippets.Count > 0; }
        }

        /// <summary>
        /// Exact, case-sensitive name match; returns null when none matches and the first entry
        /// when names repeat.
        /// </summary>
        public DatabaseConnection GetDatabaseConnectionByName(string name)
        {
            return DatabaseConnections.FirstOrDefault(p => p.Name == name);
        }

        public DatabaseConnection GetDefaultOrFirstDatabaseConnection()
        {
            // Name of the preferred connection, read from application settings on each call.
            string defaultDatabaseConnectionName = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DatabaseConnectionName);

            // With connections A and B and a preferred name of B, B is returned; with a preferred
            // name of C, A is returned as the fallback; with no connections, null.
            if (DatabaseConnections != null && DatabaseConnections.Count > 0)
            {
                return DatabaseConnections.FirstOrDefault(p => p.Name == defaultDatabaseConnectionName) ?? DatabaseConnections[0];
            }

            return null;
        }

        public void AddDatabaseConnection(string name, DatabaseType databaseType, string connectionString)
        {
            // Adds without checking for an existing name, then saves at once.
            DatabaseConnections.Add(new DatabaseConnection(name, databaseType, connectionString));

            ApplicationContext.Instance.SaveCommonSettings();
        }

        /// <summary>
        /// Returns the name of an existing connection that has the same DatabaseType and
        /// ConnectionString, otherwise adds the new one and returns its generated name; only the
        /// add path saves.
        /// </summary>
        public string AddDatabaseConnection(string provider, string server, string schema, string username, string password)
        {
            string newName = GetNewDatabaseConnectionName();

            // Built from alternating key and value entries; the generated name is discarded when
            // an equivalent connection already exists.
            DatabaseConnection newDatabaseConnection = new DatabaseConnection(newName, new string[] { "Provider", provider, "Data Source", server, "Initial Catalog", schema, "User Id", username, "Password", password });


            DatabaseConnection databaseConnection = DatabaseConnections.FirstOrDefault(p => p.DatabaseType == newDatabaseConnection.DatabaseType && p.ConnectionString == newDatabaseConnection.ConnectionString);
            if (databaseConnection == null)
            {
                databaseConnection = newDatabaseConnection;
                DatabaseConnections.Add(newDatabaseConnection);
                ApplicationContext.Instance.SaveCommonSettings();
            }

            return databaseConnection.Name;
        }

        /// <summary>
        /// Appends a counter to the localized base name only from 2 upward. If base name B and B2
        /// already exist, index goes 1 (B taken), 2 (B2 taken), 3 (free), giving B3; with no
        /// matching names the plain base name is returned.
        /// </summary>
        public string GetNewDatabaseConnectionName()
        {
            string newConnectionName = ResourceUtil.GetResource(Resource.ResourceManager, "namNewDatabaseConnectionName");

            int index = 1;

            if (DatabaseConnections != null)
            {
                // The candidate name is rebuilt on each test, and the return statement rebuilds
                // the first unused candidate the same way.
                while (DatabaseConnections.Where(e => e.Name.Equals(newConnectionName + (index == 1 ? string.Empty : index.ToString()))).Any())
                {
                    index++;
                }
            }

            return newConnectionName + (index == 1 ? string.Empty : index.ToString());
        }

        public DataAccessConnection GetDataAccessConnectionByName(string name)
        {
            return DataAccessConnections.FirstOrDefault(p => p.Name == name);
        }

        /// <summary>
        /// Returns null when no id matches, and the first entry when ids repeat.
        /// </summary>
        public DataAccessConnection GetDataAccessConnectionById(string id)
        {
            return DataAccessConnections.FirstOrDefault(p => p.Id == id);
        }

        /// <summary>
        /// Returns a new list, so changing its membership leaves CustomTemplates as it is, though
        /// the template objects are shared.
        /// </summary>
        public List<CustomTemplate> GetCustomTemplateByType(CustomTemplateType type)
        {
            return CustomTemplates.Where(p => p.Type == type).ToList();
        }

        /// <summary>
        /// A template is identified by Id and Type together, so the same Id may appear once per
        /// type.
        /// </summary>
        public CustomTemplate GetCustomTemplateById(string id, CustomTemplateType type)
        {
            return CustomTemplates.FirstOrDefault(p => p.Id == id && p.Type == type);
        }

        /// <summary>
        /// Equality here is whatever CustomTemplate.Compare decides, not the Id and Type pair used
        /// by the other lookups.
        /// </summary>
        public bool IsCustomTemplateExists(CustomTemplate template)
        {
            return CustomTemplates.Any(p => p.Compare(template));
        }

        public void AddCustomTemplate(CustomTemplate template)
        {
            if (template != null)
            {
                // Null input, or an Id and Type pair already present, is ignored without saving.
                if (!CustomTemplates.Any(p => p.Id == template.Id && p.Type == template.Type))
                {
                    CustomTemplates.Add(template);
                    ApplicationContext.Instance.SaveCommonSettings();
                }
            }
        }

        public string CopyCustomTemplate(CustomTemplate template)
        {
            string copyTemplateId = string.Empty;

            if (template != null)
            {
                // The copy is built from the original and its name, and the Id is read from the
                // new instance, so the returned value is the copy's Id, or an empty string for
                // null input.
                template = new CustomTemplate(template, template.Name);

                copyTemplateId = template.Id;

                CustomTemplates.Add(template);
                ApplicationContext.Instance.SaveCommonSettings();
            }

            return copyTemplateId;
        }

        public void UpdateCustomTemplate(CustomTemplate template)
        {
            if (template != null)
            {
                // An existing template is edited in place, keeping its object identity for anyone
                // holding it; only Name, LastUpdatedDate and CustomControls are copied, the last
                // as the same reference. Without a match the passed instance itself is added. Both
                // paths save.
                CustomTemplate customTemplate = GetCustomTemplateById(template.Id, template.Type);

                if (customTemplate != null)
                {
                    customTemplate.Name = template.Name;
                    customTemplate.LastUpdatedDate = template.LastUpdatedDate;
                    customTemplate.CustomControls = template.CustomControls;
                }
                else
                {
                    CustomTemplates.Add(template);
                }

                ApplicationContext.Instance.SaveCommonSettings();
            }
        }

        /// <summary>
        /// Replaces every template of the given type with the supplied list and keeps other types;
        /// an empty list removes that type entirely, while null changes nothing and skips the save.
        /// </summary>
        public void UpdateCustomTemplates(List<CustomTemplate> templates, CustomTemplateType type)
        {
            if (templates != null)
            {
                CustomTemplates.RemoveAll(p => p.Type == type);
                CustomTemplates.AddRange(templates);
                ApplicationContext.Instance.SaveCommonSettings();
            }
        }

        /// <summary>
        /// Walks from the template found by Id and Type to the named control, which must be a grid
        /// with child controls, then to the named child grid and its column; any missing step ends
        /// the call silently. Only a ComboBox column gets values, each stored as a pair whose key
        /// and value are both the string, skipping strings already present as a value. With
        /// existing x and new x, y, z, only y and z are added. It saves whenever a ComboBox column
        /// is reached, even if nothing was added.
        /// </summary>
        public void AddPossibleValuesToCustomColumn(string templateId, CustomTemplateType templateType, string customControlName, string customControlGridName, string columnName, List<string> newValues)
        {
            CustomTemplate template = GetCustomTemplateById(templateId, templateType);
            if (template != null && template.CustomControls.ContainsKey(customControlName))
            {
                CustomControl customControl = template.CustomControls[customControlName];
                if (customControl != null && customControl.Type == CustomControlType.Grid && customControl.ContainsControl)
                {
                    // The as cast yields null for a grid-typed control that is not a
                    // CustomControlGrid, which the next check treats as not found.
                    CustomControlGrid customControlGrid = customControl.Controls.FirstOrDefault(p => p.Type == CustomControlType.Grid && p.Name == customControlGridName) as CustomControlGrid;
                    if (customControlGrid != null && customControlGrid.CustomColumns != null)
                    {
                        CustomColumn customColumn = customControlGrid.CustomColumns.FirstOrDefault(p => p.Name == columnName);
                        if (customColumn != null)
                        {
                            if (customColumn.Type == CustomColumnType.ComboBox)
                            {
                                if (customColumn.PossibleValues == null)
                                {
                                    customColumn.PossibleValues = new List<KeyValuePair<string, string>>();
                                }

                                foreach (string value in newValues)
                                {
                                    if (!customColumn.PossibleValues.Any(p => p.Value == value))
                                    {
                                        customColumn.PossibleValues.Add(new KeyValuePair<string, string>(value, value));
                                    }
                                }

                                ApplicationContext.Instance.SaveCommonSettings();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds without any duplicate check and saves immediately.
        /// </summary>
        public void AddNetworkConnection(NetworkConnection networkConnection)
        {
            NetworkConnections.Add(networkConnection);
            ApplicationContext.Instance.SaveCommonSettings();
        }

        /// <summary>
        /// Takes a unique name from GetNewConnectionName and saves through the overload above.
        /// </summary>
        public NetworkConnection AddNetworkConnection(string ip, int port, double timeout)
        {
            NetworkConnection networkConnection = new NetworkConnection()
            {
                Name = GetNewConnectionName(),
                Ip = ip,
                Port = port,
                Timeout = timeout
            };

            AddNetworkConnection(networkConnection);

            return networkConnection;
        }

        public NetworkConnection CreateNetworkConnectionIfNotExists(string ip, int port, double timeout)
        {
            // Reuses an entry whose Ip, Port and Timeout all match exactly; Timeout is a double
            // compared with ==, so 1.0 and 1.0000001 count as different connections.
            NetworkConnection networkConnection = NetworkConnections.FirstOrDefault(entry => entry.Ip == ip && entry.Port == port && entry.Timeout == timeout);
            if (networkConnection == null)
            {
                networkConnection = AddNetworkConnection(ip, port, timeout);
            }
            return networkConnection;
        }

        public void AddOrReplaceNetworkConnection(NetworkConnection networkConnection)
        {
            // Matches by Id and copies the fields onto the existing object rather than replacing
            // it in the list.
            NetworkConnection networkConnectionToReplace = NetworkConnections.FirstOrDefault(entry => entry.Id == networkConnection.Id);

            if (networkConnectionToReplace != null)
            {
                networkConnectionToReplace.Name = networkConnection.Name;
                networkConnectionToReplace.Ip = networkConnection.Ip;
                networkConnectionToReplace.Port = networkConnection.Port;
                networkConnectionToReplace.Timeout = networkConnection.Timeout;
                ApplicationContext.Instance.SaveCommonSettings();
            }
            else
            {
                // The add path goes through the settings instance held by ApplicationContext,
                // which need not be this object.
                ApplicationContext.Instance.CommonSettings.AddNetworkConnection(networkConnection);
            }
        }

        public string GetNewConnectionName()
        {
            // The base name comes from localized resources, and StringUtil.GetUniqueName is given
            // it together with the current network connection names.
            string connectionTitle = ResourceUtil.GetResource(Resource.ResourceManager, "lblNetworkConnectionEditorNewConnectionName");

            IEnumerable<string> existingNames = NetworkConnections.Select(entry => entry.Name);

            return StringUtil.GetUniqueName(connectionTitle, existingNames);
        }

        /// <summary>
        /// Ensures the default specification-definition template is present, matched by Name and
        /// Type; it does not save, so the addition is persisted only when settings are next
        /// written.
        /// </summary>
        private void CreateDefaultCustomTemplateIfNotExists()
        {
            CustomTemplate defaultCustomTemplate = CustomTemplate.GetDefaultCustomTemplate(CustomTemplateType.SpecificationDefinition);
            if (!CustomTemplates.Any(p => p.Name == defaultCustomTemplate.Name && p.Type == defaultCustomTemplate.Type))
            {
                CustomTemplates.Add(defaultCustomTemplate);
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            // IXmlSerializable doc states to return null
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Does nothing when no element is found, so neither the lists nor the default template
            // are touched.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be read before ReadStartElement moves past the start tag; an empty element
                // has no end tag, so ReadEndElement is called only for non-empty ones.
                bool wasEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    // Each branch relies on the item reader consuming its whole element; otherwise
                    // MoveToContent would land on the same element again and the loop would not
                    // advance. Entries are appended to any existing list contents rather than
                    // replacing them.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_DATABASE_CONNECTION)
                        {
                            DatabaseConnection databaseConnection = new DatabaseConnection();
                            databaseConnection.ReadXml(reader);
                            DatabaseConnections.Add(databaseConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_SOURCE)
                        {
                            DataAccessConnection dataQACConnection = DataAccessReaderUtil.ReadDataAccessConnection(reader);
                            DataAccessConnections.Add(dataQACConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CUSTOM_TEMPLATE || reader.LocalName == XML_ELEMENT_CUSTOM_COLUMN_TEMPLATE)
                        {
                            CustomTemplate customTemplate = new CustomTemplate();
                            customTemplate.ReadXml(reader);
                            CustomTemplates.Add(customTemplate);
                        }
                        else if (reader.LocalName == XML_ELEMENT_NETWORK_CONNECTION)
                        {
                            NetworkConnection networkConnection = new NetworkConnection();
                            networkConnection.ReadXml(reader);
                            NetworkConnections.Add(networkConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_ACCESS_CONNECTION)
                        {
                            DataAccessConnection dataAccessConnection = new DataAccessConnection();
                            dataAccessConnection.ReadXml(reader);
                            DataAccessConnections.Add(dataAccessConnection);
                        }
                        else if (reader.LocalName == XML_ELEMENT_JAVASCRIPT_CODE_SNIPPET)
                        {
                            JsScript jsScript = new JsScript();
                            jsScript.ReadXml(reader);
                            JavascriptCodeSnippets.Add(jsScript);
                        }
                        else
                        {
                            // Unknown elements are skipped together with their subtree, so extra
                            // elements do not stop the load.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }

                // Runs for empty and non-empty elements alike, so loaded settings always include
                // the default template.
                CreateDefaultCustomTemplateIfNotExists();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Lists that are null or empty produce no elements at all.
            if (ContainsDatabaseConnection)
            {
                XmlUtil.WriteXmlSerializableEnumerable<DatabaseConnection>(writer, XML_ELEMENT_DATABASE_CONNECTION, DatabaseConnections);
            }
            if (ContainsCustomTemplate)
            {
                // Keeps every template that has both custom controls and sub-controls; of the
                // incomplete templates, only the first with each Name is kept. With a complete A
                // and incomplete B and C both named T, A and B are written and C is dropped.
                List<CustomTemplate> templates = new List<CustomTemplate>();
                foreach (CustomTemplate customTemplate in CustomTemplates)
                {
                    if (customTemplate.ContainsCustomControl && customTemplate.ContainsSubCustomControl)
                    {
                        templates.Add(customTemplate);
                    }
                    else
                    {
                        if (!templates.Any(p => (!p.ContainsCustomControl || !p.ContainsSubCustomControl) && p.Name == customTemplate.Name))
                        {
                            templates.Add(customTemplate);
                        }
                    }
                }
                // The filtered list replaces CustomTemplates, so writing also removes the dropped
                // templates from memory.
                CustomTemplates = templates;

                // All templates are written under the CustomTemplate element name, including those
                // that were read from CustomColumnTemplate.
                XmlUtil.WriteXmlSerializableEnumerable<CustomTemplate>(writer, XML_ELEMENT_CUSTOM_TEMPLATE, CustomTemplates);
            }
            if (ContainsNetworkConnection)
            {
                XmlUtil.WriteXmlSerializableEnumerable<NetworkConnection>(writer, XML_ELEMENT_NETWORK_CONNECTION, NetworkConnections);
            }
            if (ContainsDataAccessConnection)
            {
                XmlUtil.WriteXmlSerializableEnumerable<DataAccessConnection>(writer, XML_ELEMENT_DATA_ACCESS_CONNECTION, DataAccessConnections);
            }
            if (ContainsJavascriptCodeSnippets)
            {
                XmlUtil.WriteXmlSerializableEnumerable<JsScript>(writer, XML_ELEMENT_JAVASCRIPT_CODE_SNIPPET, JavascriptCodeSnippets);
            }
        }

        #endregion
    }
}
