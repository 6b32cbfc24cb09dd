/*
 * Watches a grid's event queue for property-changed notifications and re-raises, through its own
 * PropertyChanged event, only those for the RadProperty given at construction. It asks for both
 * event types in process mode at normal priority. Pre- and post-processing do nothing, and every
 * phase returns null.
 */
using System;
using System.Collections.Generic;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public class CxGridViewEventListener : IGridViewEventListener
    {
        private RadProperty _property;

        public event EventHandler<RadPropertyChangedEventArgs> PropertyChanged;

        public CxGridViewEventListener(RadProperty property)
        {
            _property = property;
        }

        protected void OnPropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }

        public bool AnalyzeQueue(List<GridViewEvent> events)
        {
            return false;
        }

        public GridEventType DesiredEvents => GridEventType.Both;

        public GridEventProcessMode DesiredProcessMode => GridEventProcessMode.Process;

        public EventListenerPriority Priority => EventListenerPriority.Normal;

        public GridViewEventResult PreProcessEvent(GridViewEvent eventData)
        {
            return null;
        }

        public GridViewEventResult ProcessEvent(GridViewEvent eventData)
        {
            try
            {
                // The arguments are cast to an object array and only the first element is tested.
                // Any other event id or argument shape, and any exception from the cast or the
                // handlers, ends in the catch below.
                if (eventData.Info.Id == KnownEvents.RE_OnPropertyChanged && ((object[])eventData.Arguments)[0] is RadPropertyChangedEventArgs e)
                {
                    // This is a reference comparison with the constructor's property, so changes
                    // to any other property are dropped.
                    if (e.Property == this._property)
                    {
                        OnPropertyChanged(eventData.Sender, e);
                    }
                }
            }
            catch
            {/*Non critical*/
            }
            return null;
        }

        public GridViewEventResult PostProcessEvent(GridViewEvent eventData)
        {
            return null;
        }
    }
}
