/*
 * Event data carrying a template name, passed in or set later; it starts null with the
 * parameterless constructor.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class NameCustomTemplateEventArgs : EventArgs
    {
        public NameCustomTemplateEventArgs()
        {
        }

        public NameCustomTemplateEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
