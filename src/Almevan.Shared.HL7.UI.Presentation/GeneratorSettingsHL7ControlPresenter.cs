/*
 * Presents generator settings for HL7 use by storing an HL7 field provider before handing the rest
 * of the display work to the shared settings presenter. The first DisplayData overload also
 * supplies a default example generator when the caller passes none. That default fills each SQL
 * query, HL7 field and keep-original variable with localized placeholder text and then
 * instantiates the generator, so an example can be shown without real data. The stored provider is
 * read back by the base class through GetHL7FieldProviderLibraryDocument.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Entity;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// This class is used for implement the Model-View-Presenter pattern in the GeneratorSettingsHL7Control user-control.
    /// </summary>
    public class GeneratorSettingsHL7ControlPresenter : GeneratorSettingsControlPresenter
    {
        #region public methods

        #region DisplayData()

        public void DisplayData(GeneratorModel generator,
                                GeneratorSettingsHL7FieldProvider hl7FieldProvider,
                                List<VariableType> variableTypes,
                                bool showSequenceContinueSetting,
                                bool canSetPrecondition,
                                GeneratorSettingsControlPresenter.GenerateExampleThreadDelegate generateExampleThreadDelegate)
        {
            // The provider is stored before the base call, so it is already set if the base class
            // asks for the library document during display.
            _hL7FieldProvider = hl7FieldProvider;

            // A null delegate falls back to GenerateExampleDelegate, so an example generator is
            // always passed on to the base presenter.
            generateExampleThreadDelegate = generateExampleThreadDelegate ?? new GeneratorSettingsControlPresenter.GenerateExampleThreadDelegate(GenerateExampleDelegate);

            base.DisplayData(generator, variableTypes, showSequenceContinueSetting, true, canSetPrecondition, generateExampleThreadDelegate);
        }

        #endregion

        #region DisplayData()

        public void DisplayData(GeneratorModel generator,
                                GeneratorSettingsHL7FieldProvider hl7FieldProvider,
                                List<VariableType> variableTypes,
                                List<GeneratorModel> generators,
                                List<DevelopmentEnvironment> environments,
                                DevelopmentEnvironment activeEnvironment)
        {
            // This overload supplies no example delegate; it only records the provider and
            // forwards the environment lists.
            _hL7FieldProvider = hl7FieldProvider;

            base.DisplayData(generator, variableTypes, generators, environments, activeEnvironment);
        }

        #endregion

        #endregion

        #region overriden protected methods: base class Model-View-Presenter System

        #region GetHL7FieldProviderLibraryDocument()

        protected override LibraryDocument GetHL7FieldProviderLibraryDocument()
        {
            // The type test is also false for a null provider, so null is returned instead of an
            // exception being thrown.
            if (!(_hL7FieldProvider is GeneratorSettingsHL7FieldProvider))
                return null;

            return (_hL7FieldProvider as GeneratorSettingsHL7FieldProvider).LibraryDocument;
        }

        #endregion

        #endregion

        #region Private methods


        /// <summary>
        /// Builds fresh contexts on every call, so values instantiated in one example do not carry
        /// over into the next.
        /// </summary>
        private GeneratorInstantiatedValue GenerateExampleDelegate(Generator generator)
        {
            GeneratorContext generatorContext = new GeneratorContext();
            var variableContext = new VariableContext(generatorContext);

            foreach (SQLQueryVariable variable in generator.GetVariables<SQLQueryVariable>())
            {
                variable.InstantiatedObject = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGeneratorSettingsHL7Control_Example_SQLQuery");
                variableContext.AddVariable(variable);
            }

            foreach (HL7FieldVariable variable in generator.GetVariables<HL7FieldVariable>())
            {
                // The segment, field, component and subcomponent are combined into one position
                // string, which is then formatted into the resource template.
                string position = HL7Util.GetPositionFromSubComponent(variable.Segment, variable.Field, variable.Component, variable.SubComponent);

                variable.InstantiatedObject = String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGeneratorSettingsHL7Control_Example_HL7Field"), position);
                variableContext.AddVariable(variable);
                
            }

            foreach (KeepOriginalVariable variable in generator.GetVariables<KeepOriginalVariable>())
            {
                variable.InstantiatedObject = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGeneratorSettingsHL7Control_Example_KeepOriginal");
                variableContext.AddVariable(variable);
                
            }

            // Every placeholder variable is added before this call, so the generator can resolve
            // them from the variable context while it instantiates.
            generator.Instantiate(null, generatorContext, variableContext);

            return new GeneratorInstantiatedValue(generator.GetInstantiatedValue().Value);
        }

        #endregion
    }
}
