/*
 * Holds the field and data-type generator rules being edited as two binding lists, and converts
 * them to and from MessageGeneratorRules. Each list is created on first access. Any change to
 * either list is passed on through the single Generators_ListChanged event, with this model as
 * sender, so the event alone does not say which list changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{

    public class MessageGeneratorRulesModel
    {
        #region Events

        public event EventHandler<System.ComponentModel.ListChangedEventArgs> Generators_ListChanged;

        #endregion Events

        #region Fields

        private CxBindingList<FieldGeneratorModel> _fields;
        private CxBindingList<DataTypeGeneratorModel> _dataTypes;

        #endregion Fields

        #region Constructors

        public MessageGeneratorRulesModel()
        {
        }

        #endregion Constructors

        #region Properties

        public CxBindingList<FieldGeneratorModel> Fields
        {
            get
            {
                // The list is created only here, in the getter, and this is where its change
                // forwarding gets hooked up.
                if (_fields == null)
                {
                    _fields = new CxBindingList<FieldGeneratorModel>();
                    _fields.ListChanged += Fields_ListChanged;
                }
                return _fields;
            }
        }

        public CxBindingList<DataTypeGeneratorModel> DataTypes
        {
            get
            {
                if (_dataTypes == null)
                {
                    _dataTypes = new CxBindingList<DataTypeGeneratorModel>();
                    _dataTypes.ListChanged += DataTypes_ListChanged;
                }
                return _dataTypes;
            }
        }

        public SpecificationDefinition SpecificationDefinition { get; set; }
        #endregion Properties

        #region Methods

        public static MessageGeneratorRulesModel FromMessageGeneratorRules(MessageGeneratorRules rules)
        {
            var model = new MessageGeneratorRulesModel();
            // Each rule is wrapped by the matching model's factory; an empty rule list leaves the
            // model's list as it is.
            if (rules.Fields.IsNotEmpty())
            {
                model.Fields.AddRange(rules.Fields.Select(x => FieldGeneratorModel.FromFieldGenerator(x)));
            }
            if (rules.DataTypes.IsNotEmpty())
            {
                model.DataTypes.AddRange(rules.DataTypes.Select(x => DataTypeGeneratorModel.FromDataTypeGenerator(x)));
            }
            return model;
        }

        public MessageGeneratorRules ToMessageGeneratorRules()
        {
            // Disabled rules are kept as well.
            return ToMessageGeneratorRules(false);
        }

        /// <summary>
        /// With removeDisabled false every rule is converted. With it true only enabled rules are,
        /// so two field rules with one disabled give one FieldGenerator.
        /// </summary>
        public MessageGeneratorRules ToMessageGeneratorRules(bool removeDisabled)
        {
            return new MessageGeneratorRules
            {
                Fields = Fields.Where(x => !removeDisabled || x.Enabled).Select(x => x.ToFieldGenerator()).ToList(),
                DataTypes = DataTypes.Where(x => !removeDisabled || x.Enabled).Select(x => x.ToDataTypeGenerator()).ToList()
            };
        }

        private void Fields_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            OnGenerators_ListChanged(e);
        }

        private void DataTypes_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            OnGenerators_ListChanged(e);
        }

        /// <summary>
        /// The list's own arguments are passed through, so any index in them refers to whichever
        /// list changed.
        /// </summary>
        protected void OnGenerators_ListChanged(System.ComponentModel.ListChangedEventArgs e)
        {
            if (Generators_ListChanged != null)
            {
                Generators_ListChanged(this, e);
            }
        }

        #endregion Methods
    }
}
