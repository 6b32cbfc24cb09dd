/*
 * Declares the view for one XML field's generator settings. It holds the field model and the
 * specification definition, and raises a property-changed event so a presenter can react to edits.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IGeneratorSettingsXmlFieldControlView : IBaseView {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettingsXmlField_PropertyChanged;

        #region Getter/Setter Methods
        GeneratorSettingsXmlFieldModel GeneratorSettingsXmlField { get; set; }

        SpecificationDefinitionXml SpecificationDefinition { get; set; }
        #endregion
    }
}
