/*
 * Describes one use of a field inside a definition: its name, type, usage, lengths, note and
 * free-form custom properties, with a repetition range kept as strings in Min and Max. The two
 * setters validate against each other so that Min never exceeds a numeric Max. Max may also be
 * "*", which leaves the upper end open and turns off the comparison.
 */
using System;
using System.Collections.Generic;


namespace Almevan.Connectors.HL7 
{
    public class BaseFieldLink
    {
        /// <summary>
        /// The range starts at 0..1, so the first assignment to either bound passes the cross
        /// check.
        /// </summary>
        private string _min = "0";
        private string _max = "1";
        private Dictionary<string, string> _customPropertyValues;

        /// <summary>
        /// The dictionary is created empty on first read; after a null is set, the next read
        /// creates a new one.
        /// </summary>
        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_customPropertyValues == null)
                {
                    _customPropertyValues = new Dictionary<string, string>();
                }
                return _customPropertyValues;
            }
            set { _customPropertyValues = value; }
        }


        public string Name { get; set; }

        public string DataType { get; set; }

        public string Reference { get; set; }

        public string Table { get; set; }

        public string Description { get; set; }

        public BaseUsageType Usage { get; set; }

        public bool Ignored { get; set; }

        public int Length { get; set; }

        public int MinLength { get; set; }

        public BaseImpNote ImpNote { get; set; }

        public string Min
        {
            get { return _min; }
            // A null value is ignored and the old Min is kept; any other value must parse as a
            // non-negative integer that is not above Max. With Max "1", setting Min to "2" throws,
            // so raise Max first, for example to "5" or "*". With Max "*" the parse of Max fails,
            // so any non-negative Min is accepted.
            set
            {
                if (value != null)
                {
                    int minValue ;
                    if (int.TryParse(value, out minValue))
                    {
                        if (minValue < 0)
                        {
                            throw new ArgumentException("Value must be non-negative");
                        }

                        int maxValue ;
                        if (int.TryParse(Max, out maxValue) && minValue > maxValue)
                        {
                            throw new ArgumentException("Max value must be greater than or equal to Min value");
                        }

                        _min = value;
                    }
                    else
                    {
                        throw new ArgumentException("Value must be numeric");
                    }
                }
            }
        }

        public string Max
        {
            get { return _max; }
            // Null is ignored. Because Min is always a non-negative integer, a negative Max such
            // as "-1" always throws here, and "*" is stored without any comparison.
            set
            {
                if (value != null)
                {
                    int maxValue;
                    if (int.TryParse(value, out maxValue) || value.Equals("*"))
                    {
                        int minValue;
                        if (!value.Equals("*") && int.TryParse(Min, out minValue) && maxValue < minValue)
                        {
                            throw new ArgumentException("Max value must be greater than or equal to Min value");
                        }
                        _max = value;
                    }
                    else
                    {
                        throw new ArgumentException("Value must be numeric or '*'");
                    }
                }
            }
        }

    }
}
