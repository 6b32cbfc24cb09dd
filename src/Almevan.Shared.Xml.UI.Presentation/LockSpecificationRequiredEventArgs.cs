/*
 * Event data asking handlers whether the specification is locked for the given object; a handler
 * answers by setting SpecificationLocked.
 */
using System;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class LockSpecificationRequiredEventArgs : EventArgs
    {
        public LockSpecificationRequiredEventArgs(object currentObject)
        {
            CurrentObject = currentObject;
        }

        public object CurrentObject { get; private set; }
        public bool SpecificationLocked { get; set; }
    }
}
