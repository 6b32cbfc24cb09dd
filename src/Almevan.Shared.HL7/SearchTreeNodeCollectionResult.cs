/*
 * Plain data holder pairing a node path with its HL7Type. It has no behaviour.
 */
using System;
using System.Collections.Generic;
namespace Almevan.Shared.HL7
{
    public class SearchTreeNodeCollectionResult
    {
        public List<String> Path { get; set; }
        public HL7Type Type { get; set; }
    }
}
