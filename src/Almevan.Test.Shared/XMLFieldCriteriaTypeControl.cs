/*
 * A WinForms user control edits an XML field criterion's task path and X-Path by data-binding two
 * text boxes to a model object, and re-raises the model's property changes and browse-button
 * clicks as its own events. Setting XMLFieldCriteriaType moves the PropertyChanged subscription
 * from the old model to the new one and rebuilds the bindings. X-Path edits drive autocomplete
 * from the model's specification definition, and errors there are logged rather than thrown.
 */
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.UI;
using Almevan.Test.Shared.Presentation;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Test.Shared
{
     public partial class XMLFieldCriteriaTypeControl : Almevan.Shared.UI.BaseControl
                                                       , IXMLFieldCriteriaTypeControlView {
          #region Variable Declarations
          private XMLFieldCriteriaTypeControlPresenter _presenter;
          private XMLFieldCriteriaTypeModel _xmlFieldCriteriaType;
          #endregion //Variable declarations

          #region Events
          public event EventHandler<PropertyChangedEventArgs> XMLFieldCriteriaType_PropertyChanged;
          public event EventHandler<EventArgs> BrowseTask_Clicked;
          #endregion // Events

          #region Constructors
          public XMLFieldCriteriaTypeControl(XMLFieldCriteriaTypeControlPresenter presenter) {
               _presenter = presenter;
               InitializeComponent();
               // Registration happens only after InitializeComponent has created the child
               // controls.
               _presenter.RegisterView(this, Resources.Resource.ResourceManager);
          }
          #endregion // Constructors

          #region Event Methods
          void xmlFieldCriteriaType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
               OnXMLFieldCriteriaType_PropertyChanged(sender, e);
          }
          private void btnBrowse_Click(object sender, EventArgs e) {
               OnBrowseTask_Clicked(EventArgs.Empty);
          }

          private void txtXPath_TextChanged(object sender, EventArgs e) {
               try {
                   // With no model assigned, the null-conditional yields a null definition, which
                   // is still passed on to the autocomplete helper.
                   SpecificationDefinitionXml specificationDefinition = this.XMLFieldCriteriaType?.SpecificationDefinition;
                    XPathAutoCompleteUtil.ManageFieldTextBoxControlValueChanged(sender, specificationDefinition);
               }
               catch (Exception ex) {
                    ErrorUtil.LogError(ex);
               }
          }
          #endregion //Event Methods

          #region Properties
          public XMLFieldCriteriaTypeModel XMLFieldCriteriaType {
               get { return _xmlFieldCriteriaType; }
               set {
                    if (_xmlFieldCriteriaType != null) {
                         // Unhooking first stops a replaced model from raising events through this
                         // control; removal matches the delegate by target and method, so a new
                         // delegate instance still removes the old one.
                         _xmlFieldCriteriaType.PropertyChanged -= new PropertyChangedEventHandler(xmlFieldCriteriaType_PropertyChanged);
                    }
                    _xmlFieldCriteriaType = value;
                    // Bindings are rebuilt before the new model is subscribed, and are simply
                    // cleared when value is null.
                    ResetXMLFieldCriteriaTypeBindings();
                    if (_xmlFieldCriteriaType != null) {
                         _xmlFieldCriteriaType.PropertyChanged += new PropertyChangedEventHandler(xmlFieldCriteriaType_PropertyChanged);
                    }

               }
          }
          #endregion //Properties

          #region Dialog Methods
          public SelectTaskPresenter ShowSelectTask(SelectTaskModel data) {
               // TopForm is passed as the owner of the dialog.
               return NavigationManager.Instance.ShowSelectTask(TopForm, data);
          }
          #endregion Dialog Methods

          #region Raise Events
          protected void OnXMLFieldCriteriaType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
               // With no subscribers the change is dropped silently.
               if (XMLFieldCriteriaType_PropertyChanged != null) {
                    XMLFieldCriteriaType_PropertyChanged(sender, e);
               }
          }
          protected void OnBrowseTask_Clicked(EventArgs e) {
               if (BrowseTask_Clicked != null) {
                    // The sender is this control, not the button.
                    BrowseTask_Clicked(this, e);
               }
          }
          #endregion //Raise Events

          #region Private Methods
          private void ClearXMLFieldCriteriaTypeBindings() {
               // WinForms rejects a second binding for the same control property, so both bindings
               // are cleared before any rebinding.
               txtTaskPath.DataBindings.Clear();
               txtXPath.DataBindings.Clear();
          }
          private void ResetXMLFieldCriteriaTypeBindings() {
               ClearXMLFieldCriteriaTypeBindings();
               if (XMLFieldCriteriaType != null) {
                    // OnPropertyChanged writes into the model on each keystroke, and formatting is
                    // off, so the text is copied as is.
                    txtTaskPath.DataBindings.Add("Text", XMLFieldCriteriaType, "TaskPath", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtXPath.DataBindings.Add("Text", XMLFieldCriteriaType, "XPath", false, DataSourceUpdateMode.OnPropertyChanged);
               }
          }
          #endregion //Private Methods
     }
}
