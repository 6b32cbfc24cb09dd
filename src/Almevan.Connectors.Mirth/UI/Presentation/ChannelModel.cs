/*
 * Wraps a Channel as a bindable view model whose properties read and write straight through to the
 * wrapped Channel and raise PropertyChanged only when a value really changes. Connector view
 * models are built lazily from the channel's connectors, cached, and kept in step with the
 * ReadOnly flag and the emphasized-property list. The two message-age radio properties and the
 * max-age text all derive from the single MaxMessageAge field, where -1 means keep indefinitely.
 * The four scripts can be edited directly or through CurrentScript, which routes to whichever
 * script SelectedScriptType names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;
using System.ComponentModel;


namespace Almevan.Connectors.Mirth.UI.Presentation
{
  public class ChannelModel : INotifyPropertyChanged
  {
    /// <summary>
    /// Never null after construction, because both constructors substitute a new Channel; every
    /// property below relies on that.
    /// </summary>
    private Channel _channel;
    /// <summary>
    /// Built on the first SourceConnector read and then reused, so it wraps whatever source
    /// connector the channel had at that moment.
    /// </summary>
    private ConnectorBaseModel _sourceConnector;
    /// <summary>
    /// Built once on the first DestinationConnectors read; destinations added to the channel
    /// afterwards are not picked up by this cached list.
    /// </summary>
    private CxBindingList<ConnectorBaseModel> _destinationConnectors;
    /// <summary>
    /// Copied onto each connector model when it is created and again whenever ReadOnly is set, so
    /// every model already built stays in step.
    /// </summary>
    private bool _readOnly;
    /// <summary>
    /// Each pair names a connector object and one of its properties to emphasize; the setter splits
    /// this list into a set per connector model.
    /// </summary>
    private List<KeyValuePair<Connector, ConnectorPropertyType>> _emphasizeProperties;
    /// <summary>
    /// Holds the enum's default value until set, and CurrentScript reads and writes through it.
    /// </summary>
    private ScriptType _selectedScriptType;

    /// <summary>
    /// These names are passed to OnPropertyChanged and must match the property names exactly, or
    /// bound controls will not refresh.
    /// </summary>
    public static string PROPERTY_NAME = "Name";
    public static string PROPERTY_INITIAL_STATE = "InitialState";
    public static string PROPERTY_ENCRYPT_DATA = "EncryptData";
    public static string PROPERTY_STORE_MESSAGES = "StoreMessages";
    public static string PROPERTY_DONT_STORE_FILTERED_MESSAGES = "DontStoreFilteredMessages";
    public static string PROPERTY_STORE_MESSAGES_WITH_ERRORS_ONLY = "StoreMesssagesWithErrorsOnly";
    public static string PROPERTY_STORE_MESSAGES_INDEFINITELY_SELECTED = "StoreMessageIndefinitelySelected";
    public static string PROPERTY_STORE_MESSAGES_MAX_AGE_SELECTED = "StoreMessageMaxAgeSelected";
    public static string PROPERTY_STORED_MESSAGES_MAX_AGE = "StoredMessagesMaxAge";
    public static string PROPERTY_DESCRIPTION = "Description";
    public static string PROPERTY_ENABLED = "Enabled";
    public static string PROPERTY_USE_TRANSACTIONAL_ENDPOINTS = "UseTransactionalEndpoints";
    public static string PROPERTY_SYNCHRONIZE_CHANNEL = "SynchronizeChannel";
    public static string PROPERTY_CLEAR_GLOBAL_CHANNEL_MAP_ON_DEPLOY = "ClearGlobalChannelMapOnDeploy";
    public static string PROPERTY_EMPHASIZE_PROPERTIES = "EmphasizeProperties";

    public static string PROPERTY_DEPLOY_SCRIPT = "DeployScript";
    public static string PROPERTY_SHUTDOWN_SCRIPT = "ShutdownScript";
    public static string PROPERTY_PRE_PROCESSING_SCRIPT = "PreProcessingScript";
    public static string PROPERTY_POST_PROCESSING_SCRIPT = "PostProcessingScript";
    public static string PROPERTY_SELECTED_SCRIPT_TYPE = "SelectedScriptType";
    public static string PROPERTY_CURRENT_SCRIPT = "CurrentScript";

    public ChannelModel()
    {
      _channel = new Channel();
    }

    public ChannelModel(Channel channel)
    {
      // A null argument gives an empty Channel, so the model is usable even without an existing
      // channel.
      _channel = channel ?? new Channel();
    }

    public string Name
    {
      get { return _channel.Name; }
      set
      {
        // Null is stored as an empty string; if the channel's Name is null, assigning null still
        // raises a change and leaves Name empty.
        value = value != null ? value : String.Empty;
        if ( value != _channel.Name )
        {
          _channel.Name = value;
          OnPropertyChanged(PROPERTY_NAME);
        }
      }
    }

    public ChannelStateType InitialState
    {
      get { return _channel.InitialState; }
      set
      {
        if ( value != _channel.InitialState )
        {
          _channel.InitialState = value;
          OnPropertyChanged(PROPERTY_INITIAL_STATE);
        }
      }
    }

    public bool EncryptData
    {
      get { return _channel.EncryptData; }
      set
      {
        if ( value != _channel.EncryptData )
        {
          _channel.EncryptData = value;
          OnPropertyChanged(PROPERTY_ENCRYPT_DATA);
        }
      }
    }

    public bool StoreMessages
    {
      get { return _channel.StoreMessages; }
      set
      {
        if ( value != _channel.StoreMessages )
        {
          _channel.StoreMessages = value;
          OnPropertyChanged(PROPERTY_STORE_MESSAGES);
        }
      }
    }

    public bool DontStoreFilteredMessages
    {
      get { return _channel.DontStoreFiltered; }
      set
      {
        if ( value != _channel.DontStoreFiltered )
        {
          _channel.DontStoreFiltered = value;
          OnPropertyChanged(PROPERTY_DONT_STORE_FILTERED_MESSAGES);
        }
      }
    }

    public bool StoreMesssagesWithErrorsOnly
    {
      get { return _channel.ErrorMessagesOnly; }
      set
      {
        if ( value != _channel.ErrorMessagesOnly )
        {
          _channel.ErrorMessagesOnly = value;
          OnPropertyChanged(PROPERTY_STORE_MESSAGES_WITH_ERRORS_ONLY);
        }
      }
    }

    /// <summary>
    /// True only while MaxMessageAge is -1. Assigning false does nothing, so the pair acts like
    /// radio buttons: it is cleared only by selecting StoreMessageMaxAgeSelected. Selecting it
    /// raises all three age-related names, because each one is derived from MaxMessageAge.
    /// </summary>
    public bool StoreMessageIndefinitelySelected
    {
      get { return _channel.MaxMessageAge == -1; }
      set
      {
        if ( value && value != StoreMessageIndefinitelySelected )
        {
          _channel.MaxMessageAge = -1;
          OnPropertyChanged(PROPERTY_STORE_MESSAGES_INDEFINITELY_SELECTED);
          OnPropertyChanged(PROPERTY_STORE_MESSAGES_MAX_AGE_SELECTED);
          OnPropertyChanged(PROPERTY_STORED_MESSAGES_MAX_AGE);
        }
      }
    }

    /// <summary>
    /// True for any age of 0 or more. Selecting it when the age is -1 sets the age to 0, so the age
    /// text changes from empty to "0" and the indefinite option reads false.
    /// </summary>
    public bool StoreMessageMaxAgeSelected
    {
      get { return _channel.MaxMessageAge > -1; }
      set
      {
        if ( value && value != StoreMessageMaxAgeSelected )
        {
          _channel.MaxMessageAge = 0;
          OnPropertyChanged(PROPERTY_STORE_MESSAGES_MAX_AGE_SELECTED);
          OnPropertyChanged(PROPERTY_STORE_MESSAGES_INDEFINITELY_SELECTED);
          OnPropertyChanged(PROPERTY_STORED_MESSAGES_MAX_AGE);
        }
      }
    }

    /// <summary>
    /// Text form of MaxMessageAge: -1 or below shows as empty, and 30 shows as "30". The setter
    /// parses with 0 as the fallback handed to FormatUtil.TryParseInt, so "45" stores 45. It raises
    /// only its own name, not the two selection properties.
    /// </summary>
    public string StoredMessagesMaxAge
    {
      get
      {
        if ( _channel.MaxMessageAge <= -1 )
        {
          return String.Empty;
        }
        return _channel.MaxMessageAge.ToString();
      }
      set
      {
        int maxAge = FormatUtil.TryParseInt(value, 0);
        if ( maxAge != _channel.MaxMessageAge )
        {
          _channel.MaxMessageAge = maxAge;
          OnPropertyChanged(PROPERTY_STORED_MESSAGES_MAX_AGE);
        }
      }
    }

    public string Description
    {
      get { return _channel.Description; }
      set
      {
        value = value != null ? value : String.Empty;
        if ( value != _channel.Description )
        {
          _channel.Description = value;
          OnPropertyChanged(PROPERTY_DESCRIPTION);
        }
      }
    }

    public bool Enabled
    {
      get { return _channel.IsEnabled; }
      set
      {
        if ( value != _channel.IsEnabled )
        {
          _channel.IsEnabled = value;
          OnPropertyChanged(PROPERTY_ENABLED);
        }
      }
    }

    public bool UseTransactionalEndpoints
    {
      get { return _channel.Transactional; }
      set
      {
        if ( value != _channel.Transactional )
        {
          _channel.Transactional = value;
          OnPropertyChanged(PROPERTY_USE_TRANSACTIONAL_ENDPOINTS);
        }
      }
    }

    public bool SynchronizeChannel
    {
      get { return _channel.Synchronous; }
      set
      {
        if ( value != _channel.Synchronous )
        {
          _channel.Synchronous = value;
          OnPropertyChanged(PROPERTY_SYNCHRONIZE_CHANNEL);
        }
      }
    }

    public bool ClearGlobalChannelMapOnDeploy
    {
      get { return _channel.ClearGlobalChannelMap; }
      set
      {
        if ( value != _channel.ClearGlobalChannelMap )
        {
          _channel.ClearGlobalChannelMap = value;
          OnPropertyChanged(PROPERTY_CLEAR_GLOBAL_CHANNEL_MAP_ON_DEPLOY);
        }
      }
    }

    /// <summary>
    /// Wraps the channel's source connector through CreateInstanceForConnector on first access and
    /// hands it the current ReadOnly value.
    /// </summary>
    public ConnectorBaseModel SourceConnector
    {
      get
      {
        if ( _sourceConnector == null )
        {
          _sourceConnector = ConnectorBaseModel.CreateInstanceForConnector(_channel.GetSourceConnector());
          _sourceConnector.ReadOnly = ReadOnly;
        }
        return _sourceConnector;
      }
    }

    /// <summary>
    /// Wraps every destination connector in the order the channel returns them, and gives each
    /// wrapper the current ReadOnly value.
    /// </summary>
    public CxBindingList<ConnectorBaseModel> DestinationConnectors
    {
      get
      {
        if ( _destinationConnectors == null )
        {
          _destinationConnectors = new CxBindingList<ConnectorBaseModel>();
          foreach ( var connector in _channel.GetDestinationConnectors() )
          {
            var model = ConnectorBaseModel.CreateInstanceForConnector(connector);
            model.ReadOnly = ReadOnly;
            _destinationConnectors.Add(model);
          }
        }
        return _destinationConnectors;
      }
    }

    /// <summary>
    /// Raises no change notice. Connector models not yet created pick up the value later from the
    /// lazy getters.
    /// </summary>
    public bool ReadOnly
    {
      get { return _readOnly; }
      set
      {
        _readOnly = value;
        if ( _sourceConnector != null )
        {
          _sourceConnector.ReadOnly = ReadOnly;
        }

        if ( _destinationConnectors != null )
        {
          foreach ( var destination in _destinationConnectors )
          {
            destination.ReadOnly = ReadOnly;
          }
        }

      }
    }

    /// <summary>
    /// The getter never returns null: it creates an empty list on first read.
    /// </summary>
    public List<KeyValuePair<Connector, ConnectorPropertyType>> EmphasizeProperties
    {
      get
      {
        if ( _emphasizeProperties == null )
        {
          _emphasizeProperties = new List<KeyValuePair<Connector, ConnectorPropertyType>>();
        }
        return _emphasizeProperties;
      }
      // The setter builds the source and destination models if they do not exist yet. Each model
      // keeps only the pairs whose Key is == the connector it wraps, and duplicates collapse in
      // the HashSet. A null value makes the LINQ Where call throw.
      set
      {
        _emphasizeProperties = value;

        // set the Source Connector Emphasized Properties
        SourceConnector.EmphasizeProperties = new HashSet<ConnectorPropertyType>(value.Where(entry => entry.Key == SourceConnector.GetObjectFromModel()).Select(entry => entry.Value));

        // set the Destination Connectors Emphasized Properties
        foreach ( var destinationConnector in DestinationConnectors )
        {
          destinationConnector.EmphasizeProperties = new HashSet<ConnectorPropertyType>(value.Where(entry => entry.Key == destinationConnector.GetObjectFromModel()).Select(entry => entry.Value));
        }

        OnPropertyChanged(PROPERTY_EMPHASIZE_PROPERTIES);
      }
    }
    
    /// <summary>
    /// CurrentScript is raised too, since it may be showing this script. The same holds for the
    /// other three script setters.
    /// </summary>
    public string DeployScript
    {
      get { return _channel.DeployScript; }
      set
      {
        value = value != null ? value : String.Empty;
        if ( value != _channel.DeployScript )
        {
          _channel.DeployScript = value;
          OnPropertyChanged(PROPERTY_DEPLOY_SCRIPT);
          OnPropertyChanged(PROPERTY_CURRENT_SCRIPT);
        }
      }
    }

    public string ShutdownScript
    {
      get { return _channel.ShutdownScript; }
      set
      {
        value = value != null ? value : String.Empty;
        if ( value != _channel.ShutdownScript )
        {
          _channel.ShutdownScript = value;
          OnPropertyChanged(PROPERTY_SHUTDOWN_SCRIPT);
          OnPropertyChanged(PROPERTY_CURRENT_SCRIPT);
        }
      }
    }

    public string PreProcessingScript
    {
      get { return _channel.PreProcessingScript; }
      set
      {
        value = value != null ? value : String.Empty;
        if ( value != _channel.PreProcessingScript )
        {
          _channel.PreProcessingScript = value;
          OnPropertyChanged(PROPERTY_PRE_PROCESSING_SCRIPT);
          OnPropertyChanged(PROPERTY_CURRENT_SCRIPT);
        }
      }
    }

    public string PostProcessingScript
    {
      get { return _channel.PostProcessingScript; }
      set
      {
        value = value != null ? value : String.Empty;
        if ( value != _channel.PostProcessingScript )
        {
          _channel.PostProcessingScript = value;
          OnPropertyChanged(PROPERTY_POST_PROCESSING_SCRIPT);
          OnPropertyChanged(PROPERTY_CURRENT_SCRIPT);
        }
      }
    }
    
    /// <summary>
    /// Changing the type changes which script CurrentScript returns, so both names are raised.
    /// </summary>
    public ScriptType SelectedScriptType
    {
      get { return _selectedScriptType; }
      set
      {
        if ( value != _selectedScriptType )
        {
          _selectedScriptType = value;
          OnPropertyChanged(PROPERTY_SELECTED_SCRIPT_TYPE);
          OnPropertyChanged(PROPERTY_CURRENT_SCRIPT);
        }
      }
    }

    /// <summary>
    /// Any ScriptType value without a case reads as an empty string, and a write for it is ignored.
    /// Writes go through the script setters, so null becomes empty and the matching notifications
    /// fire.
    /// </summary>
    public string CurrentScript
    {
      get
      {
        switch ( SelectedScriptType )
        {
          case ScriptType.Deploy:
            return DeployScript;
          case ScriptType.Shutdown:
            return ShutdownScript;
          case ScriptType.Preprocessor:
            return PreProcessingScript;
          case ScriptType.Postprocessor:
            return PostProcessingScript;
        }
        return String.Empty;
      }
      set
      {
        switch ( SelectedScriptType )
        {
          case ScriptType.Deploy:
            DeployScript = value;
            break;
          case ScriptType.Shutdown:
            ShutdownScript = value;
            break;
          case ScriptType.Preprocessor:
            PreProcessingScript = value;
            break;
          case ScriptType.Postprocessor:
            PostProcessingScript = value;
            break;
        }
      }
    }

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Does nothing when no handler is subscribed.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
      if ( PropertyChanged != null )
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

  }

}
