/*
 * Event data for the finished load of a specification definition. It carries the HL7 version, the
 * specification id, the loaded definition and, optionally, the path it was read from. Every
 * property keeps a public setter, so a handler can fill or change values after construction.
 */
using System;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{

    public class LoadSpecificationDefinitionCompletedEventArgs : EventArgs
    {
        public LoadSpecificationDefinitionCompletedEventArgs()
        {
            
        }
        /// <summary>
        /// This overload leaves PathSource null, so a handler cannot tell where the definition came
        /// from.
        /// </summary>
        public LoadSpecificationDefinitionCompletedEventArgs(
            string hL7Version, string specificationId, SpecificationDefinition specificationDefinition)
        {
            HL7Version = hL7Version;
            SpecificationId = specificationId;
            SpecificationDefinition = specificationDefinition;
        }

        /// <summary>
        /// Same as the three-argument overload, but it also records the source path.
        /// </summary>
        public LoadSpecificationDefinitionCompletedEventArgs(
            string pathSource, string hL7Version, string specificationId, SpecificationDefinition specificationDefinition)
        {
            PathSource = pathSource;
            HL7Version = hL7Version;
            SpecificationId = specificationId;
            SpecificationDefinition = specificationDefinition;
        }


        public String HL7Version { get; set; }
        public String SpecificationId { get; set; }
        public String PathSource { get; set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }
    }
}
