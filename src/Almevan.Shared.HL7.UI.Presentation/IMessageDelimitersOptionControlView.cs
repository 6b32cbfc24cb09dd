/*
 * Contract for a view that edits message delimiter options and passes property changes of its
 * options model out through one event.
 */
using Almevan.Shared.UI.Presentation;
using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageDelimitersOptionControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> MessageDelimitersOption_PropertyChanged;

        MessageDelimitersOptionModel MessageDelimitersOption { get; set; }

    }
}
