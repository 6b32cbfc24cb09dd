using System;
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class implements the simple type structure
    /// </summary>
    public class SimpleType
    {
        public String Name { get; set; }
        public Boolean Abstract { get; set; }
        public Annotation Annotation { get; set; }
        public DataTypeList List { get; set; }
        public Union Union { get; set; }
        public Restriction Restriction { get; set; }
    }
}
