using Almevan.Shared.Comparison;
using Almevan.Shared.Table;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Describes differences within <see cref="TableEntry"/> attribute 
    /// </summary>
    public class TableEntryDifference
    {
        #region CTor
        /// <summary>
        /// Create a new empty instance of <see cref="TableEntryDifference"/> class
        /// </summary>
        public TableEntryDifference() { }

        /// <summary>
        /// Create a new instance of <see cref="TableEntryDifference"/> class
        /// </summary>
        /// <param name="value">Table entry value for difference</param>
        public TableEntryDifference(string value) 
        {
            Value = value;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Table entry value for difference
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Difference between 2 attribute values
        /// </summary>
        public List<Difference> Differences { get; set; }

        /// <summary>
        /// Gets or sets table 1 with specification context 
        /// </summary>
        public Almevan.Shared.Table.Table Table1 { get; set; }
        /// <summary>
        /// Gets or sets table 2 with specification context 
        /// </summary>
        public Almevan.Shared.Table.Table Table2 { get; set; }

        /// <summary>
        /// Gets or sets table entry of table 1 
        /// </summary>
        public Almevan.Shared.Table.TableEntry TableEntry1 { get; set; }
        /// <summary>
        /// Gets or sets table entry of table 2 
        /// </summary>
        public Almevan.Shared.Table.TableEntry TableEntry2 { get; set; }

        /// <summary>
        /// Gets indication if difference was detected in this table entry difference.
        /// </summary>
        public bool AnyDifferenceExists
        {
            get
            {
                return DifferenceExists;
            }
        }

        /// <summary>
        /// Gets indication if difference was detected in this attribute difference.
        /// </summary>
        public bool DifferenceExists
        {
            get
            {
                return Differences != null && Differences.Count > 0;
            }
        }

        /// <summary>
        /// Gets table ID by querying Table1 and Table2
        /// </summary>
        public string TableId
        {
            get
            {
                if (Table1 == null)
                {
                    if (Table2 == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return Table2.Id;
                    }
                }
                else
                {
                    return Table1.Id;
                }
            }
        }

        /// <summary>
        /// Gets table type by querying Table1 and Table2
        /// </summary>
        public TableType TableType
        {

            get
            {
                if (Table1 == null)
                {
                    if (Table2 == null)
                    {
                        return TableType.User;
                    }
                    else
                    {
                        return Table2.Type;
                    }
                }
                else
                {
                    return Table1.Type;
                }
            }
        }
        #endregion
    }
}
