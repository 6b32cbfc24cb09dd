/*
 * Name-and-value pair stored in BaseDataAccessConnection.Arguments, whose IsRequired flag feeds
 * the connection's required-value check.
 */
namespace Almevan.Connectors
{
    public class BaseDataAccessConnectionArgument
    {
        /// <summary>
        /// Leaves every member at its default: Name and Value null, both flags false.
        /// </summary>
        public BaseDataAccessConnectionArgument()
        {
        }

        public BaseDataAccessConnectionArgument(string name, string value, bool isRequired, bool containsSensibleInformation)
        {
            this.Name = name;
            this.Value = value;
            this.IsRequired = isRequired;
            this.ContainsSensibleInformation = containsSensibleInformation;
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsRequired { get; set; }
        public bool ContainsSensibleInformation { get; set; }
    }
}
