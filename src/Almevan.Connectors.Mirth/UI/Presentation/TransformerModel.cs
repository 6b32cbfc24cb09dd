/*
 * Keeps a transformer's step list and a bindable list of step models in step with each other. The
 * models are built from the transformer's steps on first read. After that, items added to or
 * removed from the bindable list are mirrored into the transformer through the list's ListChanging
 * event.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Represents the property that the user can edit in the class Transformer.
    /// </summary>
    public class TransformerModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private Transformer _transformer;
        private CxBindingList<StepModel> _steps;

        public TransformerModel(Transformer transformer)
        {
            // A null transformer is replaced by a new one.
            _transformer = transformer != null ? transformer : new Transformer();
        }

        public Boolean ReadOnly { get; set; }
        
        public CxBindingList<StepModel> Steps
        {
            get
            {
                if (_steps == null)
                {
                    _steps = new CxBindingList<StepModel>();

                    // A transformer without a step list yields an empty bindable list.
                    if (_transformer.Steps != null)
                    {
                        foreach (Step step in _transformer.Steps)
                        {
                            StepModel stepModel = StepModel.CreateInstanceForStep(step);
                            // ReadOnly is copied when the list is built, so setting it later does
                            // not reach existing step models.
                            stepModel.ReadOnly = ReadOnly;
                            _steps.Add(stepModel);
                        }
                    }
                    // Subscribed after the loop, so any change events from the initial adds are
                    // not handled and the transformer's own steps are not added a second time.
                    _steps.ListChanging += Steps_ListChanging;
                }
                return _steps;
            }
        }

        private void Steps_ListChanging(object sender, ListChangingEventArgs e)
        {
            try
            {
                if (e.Type == ListChangingType.AddingItems)
                {
                    // The step list is created on the first add when the transformer had none.
                    if (_transformer.Steps == null)
                    {
                        _transformer.Steps = new System.Collections.Generic.List<Step>();
                    }
                    // OfType skips entries that are not StepModel instances, so only real step
                    // models are mirrored.
                    foreach (StepModel step in e.ChangingItems.OfType<StepModel>())
                    {
                        _transformer.Steps.Add(step.GetObjectFromModel());
                    }
                }
                else if (e.Type == ListChangingType.RemovingItems)
                {
                    foreach (StepModel step in e.ChangingItems.OfType<StepModel>())
                    {
                        // Removes the first matching step from the transformer. Exceptions in this
                        // handler are logged and not rethrown.
                        _transformer.Steps.Remove(step.GetObjectFromModel());
                    }
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
