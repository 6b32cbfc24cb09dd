// Stands in for Telerik WinControls (no registry serves it): the event listeners a grid template notifies.
using System.Collections.Generic;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Which events a listener wants.
    /// </summary>
    public enum GridEventType
    {
        UI,
        Data,
        Both
    }

    /// <summary>
    /// Which phases besides Process (always called) a listener is called in.
    /// </summary>
    public enum GridEventProcessMode
    {
        PreProcess = 1,
        Process = 2,
        PostProcess = 4,
        All = 7
    }

    /// <summary>
    /// The order of listeners.
    /// </summary>
    public enum EventListenerPriority
    {
        Highest,
        High,
        Normal,
        Low,
        Lowest
    }

    /// <summary>
    /// The identity of a grid event.
    /// </summary>
    public enum KnownEvents
    {
        RE_OnPropertyChanged
    }

    /// <summary>
    /// What a view element is told to update.
    /// </summary>
    public enum GridUINotifyAction
    {
        DataChanged,
        Reset
    }

    /// <summary>
    /// Describes an event kind.
    /// </summary>
    public class GridViewEventInfo
    {
        public GridViewEventInfo(KnownEvents id, GridEventType type)
        {
            Id = id;
            Type = type;
        }

        public KnownEvents Id { get; private set; }
        public GridEventType Type { get; private set; }
    }

    /// <summary>
    /// An event delivered to listeners: who raised it, what it is, and its arguments.
    /// </summary>
    public class GridViewEvent
    {
        public GridViewEvent(object sender, object originator, object[] arguments, GridViewEventInfo info)
        {
            Sender = sender;
            Originator = originator;
            Arguments = arguments;
            Info = info;
        }

        public object Sender { get; private set; }
        public object Originator { get; private set; }
        public object[] Arguments { get; private set; }
        public GridViewEventInfo Info { get; private set; }
    }

    /// <summary>
    /// What a listener answers.
    /// </summary>
    public class GridViewEventResult
    {
        public GridViewEventResult(bool handled, bool stopDispatch)
        {
            Handled = handled;
            StopDispatch = stopDispatch;
        }

        public bool Handled { get; private set; }
        public bool StopDispatch { get; private set; }
    }

    /// <summary>
    /// Receives the events of a grid template.
    /// </summary>
    public interface IGridViewEventListener
    {
        GridEventType DesiredEvents { get; }
        EventListenerPriority Priority { get; }
        GridEventProcessMode DesiredProcessMode { get; }
        GridViewEventResult PreProcessEvent(GridViewEvent eventData);
        GridViewEventResult ProcessEvent(GridViewEvent eventData);
        GridViewEventResult PostProcessEvent(GridViewEvent eventData);
        bool AnalyzeQueue(List<GridViewEvent> events);
    }

    /// <summary>
    /// Delivers template events (column property changes) to the registered listeners.
    /// </summary>
    public class GridViewSynchronizationService
    {
        private readonly GridViewTemplate _template;
        private readonly List<IGridViewEventListener> _listeners = new List<IGridViewEventListener>();

        public GridViewSynchronizationService(GridViewTemplate template)
        {
            _template = template;
        }

        public void AddListener(IGridViewEventListener listener)
        {
            if (listener != null && !_listeners.Contains(listener))
            {
                _listeners.Add(listener);
                _listeners.Sort((left, right) => left.Priority.CompareTo(right.Priority));
            }
        }

        public void RemoveListener(IGridViewEventListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>Delivers an event to every listener, in its wanted phases.</summary>
        public void DispatchEvent(GridViewEvent eventData)
        {
            foreach (IGridViewEventListener listener in _listeners.ToArray())
            {
                GridEventProcessMode mode = listener.DesiredProcessMode;
                GridViewEventResult result = null;
                if ((mode & GridEventProcessMode.PreProcess) != 0)
                {
                    result = listener.PreProcessEvent(eventData);
                }
                if (result == null || !result.StopDispatch)
                {
                    result = listener.ProcessEvent(eventData);
                }
                if ((result == null || !result.StopDispatch) && (mode & GridEventProcessMode.PostProcess) != 0)
                {
                    result = listener.PostProcessEvent(eventData);
                }
                if (result != null && result.StopDispatch)
                {
                    break;
                }
            }
        }

        internal void DispatchPropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            if (_listeners.Count == 0)
            {
                return;
            }
            DispatchEvent(new GridViewEvent(sender, _template, new object[] { e }, new GridViewEventInfo(KnownEvents.RE_OnPropertyChanged, GridEventType.UI)));
        }
    }
}
