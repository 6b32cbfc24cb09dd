/*
 * View model for a channel-writer connector that maps the target channel name, the
 * wait-for-response choice and the template onto the connector's ChannelWriter settings. In
 * read-only mode the setters skip the write but still raise the change notice, so bound controls
 * re-read the stored value and drop the edit. Properties reports the connector property types this
 * connector exposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;


namespace Almevan.Connectors.Mirth.UI.Presentation
{
  public class ConnectorChannelWriterModel : ConnectorBaseModel
  {
    /// <summary>
    /// Created empty on first read; this class only creates it, so callers fill it with the channel
    /// choices.
    /// </summary>
    private List<KeyValuePair<string, string>> _channels;

    public static string PROPERTY_CHANNEL_NAME = "ChannelName";
    public static string PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_YES_SELECTED = "WaitForChannelResponseYesSelected";
    public static string PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_NO_SELECTED = "WaitForChannelResponseNoSelected";
    public static string PROPERTY_TEMPLATE = "Template";

    /// <summary>
    /// Hides the base PROPERTIES; the Properties override returns this set, so a caller holding a
    /// base reference still gets it.
    /// </summary>
    public static new HashSet<ConnectorPropertyType> PROPERTIES = new HashSet<ConnectorPropertyType>(
      new ConnectorPropertyType[]
      {
        ConnectorPropertyType.Host, 
        ConnectorPropertyType.Synchronized, 
        ConnectorPropertyType.Template, 

      });

    /// <summary>
    /// A connector built here is typed ChannelWriter. A connector passed to the second constructor
    /// is used as given, and only null falls back to a new one.
    /// </summary>
    public ConnectorChannelWriterModel()
    {
      _connector = new Connector { ConnectorType = ConnectorType.ChannelWriter };
    }

    public ConnectorChannelWriterModel(Connector connector)
    {
      _connector = connector ?? new Connector { ConnectorType = ConnectorType.ChannelWriter };
    }

    public List<KeyValuePair<string, string>> Channels
    {
      get
      {
        if ( _channels == null )
        {
          _channels = new List<KeyValuePair<string, string>>();
        }
        return _channels;
      }
    }


    public string ChannelName
    {
      // The channel name is stored in the ChannelWriter Host field.
      get { return _connector.ChannelWriter.Host; }
      set
      {
        value = value != null ? value : String.Empty;
        if ( value != _connector.ChannelWriter.Host )
        {
          // When read-only, the value is dropped but the event still fires, so the bound control
          // reverts to the stored name.
          if ( !ReadOnly )
          {
            _connector.ChannelWriter.Host = value;
          }
          OnPropertyChanged(PROPERTY_CHANNEL_NAME);
        }
      }
    }

    public bool WaitForChannelResponseYesSelected
    {
      get { return _connector.ChannelWriter.Synchronized; }
      set
      {
        // Radio-style pair over the single Synchronized flag: only assigning true does anything,
        // and it raises both names so the opposite button clears as well.
        if ( value && value != WaitForChannelResponseYesSelected )
        {
          if ( !ReadOnly )
          {
            _connector.ChannelWriter.Synchronized = true;
          }
          OnPropertyChanged(PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_NO_SELECTED);
          OnPropertyChanged(PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_YES_SELECTED);
        }
      }
    }

    public bool WaitForChannelResponseNoSelected
    {
      get { return !_connector.ChannelWriter.Synchronized; }
      set
      {
        // Mirror of the Yes option: selecting No clears Synchronized unless the model is
        // read-only.
        if ( value && value != WaitForChannelResponseNoSelected )
        {
          if ( !ReadOnly )
          {
            _connector.ChannelWriter.Synchronized = false;
          }
          OnPropertyChanged(PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_YES_SELECTED);
          OnPropertyChanged(PROPERTY_WAIT_FOR_CHANNEL_RESPONSE_NO_SELECTED);
        }
      }
    }

    public string Template
    {
      get { return _connector.ChannelWriter.Template; }
      set
      {
        // Null is stored as an empty string, and a read-only model leaves the stored template
        // unchanged.
        value = value != null ? value : String.Empty;
        if ( value != _connector.ChannelWriter.Template )
        {
          if ( !ReadOnly )
          {
            _connector.ChannelWriter.Template = value;
          }
          OnPropertyChanged(PROPERTY_TEMPLATE);
        }
      }
    }

    public override HashSet<ConnectorPropertyType> Properties
    {
      get
      {
        return PROPERTIES;
      }
    }
  }
}
