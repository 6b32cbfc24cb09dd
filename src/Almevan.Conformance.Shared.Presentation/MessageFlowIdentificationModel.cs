/*
 * Wraps a MessageFlowIdentification for editing, exposing its numeric-id flag and its identifiers
 * as a bindable list of field models. Field models added to that list are given this model's
 * specification definition. GetObjectFromModel rebuilds the wrapped object's identifier list from
 * the edited entries and then returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
namespace Almevan.Conformance.Shared.Presentation
{
  public class MessageFlowIdentificationModel
  {
    public const string PROPERTY_CONSIDER_ID_AS_NUMERIC = "ConsiderIdAsNumeric";
    public const string PROPERTY_IDENTIFIERS            = "Identifiers";
    private MessageFlowIdentification                        _identification;
    private CxBindingList<MessageFlowIdentificationFieldModel> _identifier;
    public MessageFlowIdentificationModel()
    {
      this._identification = new MessageFlowIdentification();
    }
    public MessageFlowIdentificationModel(MessageFlowIdentification identification, SpecificationDefinition specificationDefinition)
    {
      // A null identification is replaced with an empty one, so later property reads never
      // dereference null.
      _identification       = identification ?? new MessageFlowIdentification();
      // SpecificationDefinition is set before the identifiers are added, so fields_ListChanging
      // has a definition to copy onto the new entries.
      SpecificationDefinition = specificationDefinition;
      if (_identification.ContainsIdentifier == true)
      {
        Identifiers.AddRange(_identification.Identifiers.Select(entry => new MessageFlowIdentificationFieldModel(entry)));
      }
    }
    private void fields_ListChanging(object sender, ListChangingEventArgs e)
    {
      try
      {
        // Only additions receive the definition, other change types leave entries untouched, and
        // errors are logged rather than thrown.
        if (e.ChangingItems != null && e.Type == ListChangingType.Add)
        {
          foreach (MessageFlowIdentificationFieldModel entry in e.ChangingItems)
          {
            entry.SpecificationDefinition = this.SpecificationDefinition;
          }
        }
      }
      catch (Exception exception)
      {
        ErrorUtil.LogError(exception);
      }
    }
    public SpecificationDefinition SpecificationDefinition { get; private set; }
    public bool ConsiderIdAsNumeric
    {
      get { return _identification.ConsiderIdAsNumeric; }
      set
      {
        if (value != this.ConsiderIdAsNumeric)
        {
          _identification.ConsiderIdAsNumeric = value;
        }
      }
    }
    public CxBindingList<MessageFlowIdentificationFieldModel> Identifiers
    {
      get
      {
        if (_identifier == null)
        {
          _identifier = new CxBindingList<MessageFlowIdentificationFieldModel>();
          _identifier.ListChanging += new ListChangingEventHandler(fields_ListChanging);
        }
        return _identifier;
      }
    }
    public bool ContainsIdentifier
    {
      get
      {
        // Checks the backing field rather than Identifiers, so asking the question does not create
        // an empty list.
        return _identifier != null && _identifier.Count > 0;
      }
    }
    public MessageFlowIdentification GetObjectFromModel()
    {
      // The wrapped list is cleared and refilled, so entries removed from the model are dropped,
      // and the same object is returned on every call.
      _identification.Identifiers.Clear();
      _identification.Identifiers.AddRange(Identifiers.Select(entry => entry.GetObjectFromModel()));
      return _identification;
    }
  }
}
