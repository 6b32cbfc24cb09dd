/*
 * Describes a data-access connection as metadata (Id, Name, Type, Version) plus two name-keyed
 * lists, parameters and arguments. Each entry carries a value and flags for required and
 * sensitive. The two lists are handled by mirrored helpers: look up by name, set or create, create
 * without touching an existing value, and prune to a given set of names. Both lists are created
 * lazily, and the Contains checks read the backing fields so that asking them never allocates.
 * AllRequiredParameterAndArgumentPopulated combines both lists into one readiness check.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors
{
    public class BaseDataAccessConnection
    {
        private List<BaseDataAccessConnectionParameter> _parameters = null;
        private List<BaseDataAccessConnectionArgument> _arguments = null;

        public string Version { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }

        public List<BaseDataAccessConnectionParameter> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = new List<BaseDataAccessConnectionParameter>();
                }
                return _parameters;
            }
            set
            {
                _parameters = value;
            }
        }

        /// <summary>
        /// Reads _parameters before going through the getter, so an untouched connection reports
        /// false without creating an empty list.
        /// </summary>
        public bool ContainsParameter
        {
            get
            {
                return ((_parameters != null) && (this.Parameters.Count > 0));
            }
        }

        public List<BaseDataAccessConnectionArgument> Arguments
        {
            get
            {
                if (_arguments == null)
                {
                    _arguments = new List<BaseDataAccessConnectionArgument>();
                }
                return _arguments;
            }
            set
            {
                _arguments = value;
            }
        }

        public bool ContainsArgument
        {
            get
            {
                return ((_arguments != null) && (this.Arguments.Count > 0));
            }
        }

        /// <summary>
        /// True when every required entry in both lists has a non-empty value; optional entries and
        /// empty lists never make it false. Example: a required parameter with Value "" or null
        /// gives false, while the same parameter marked not required gives true.
        /// </summary>
        public bool AllRequiredParameterAndArgumentPopulated
        {
            get
            {
                if ((!this.ContainsParameter || this.Parameters.All(p => !p.IsRequired || !string.IsNullOrEmpty(p.Value))) &&
                    (!this.ContainsArgument || this.Arguments.All(p => !p.IsRequired || !string.IsNullOrEmpty(p.Value))))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns string.Empty when no parameter has this name, but returns the stored Value when
        /// one does, and that value can be null, as after CreateParameterIfNotExist. Names are
        /// compared with ==, so matching is case-sensitive, and with duplicate names the first one
        /// wins.
        /// </summary>
        public string GetParameterValue(string name)
        {
            string value = string.Empty;
            BaseDataAccessConnectionParameter parameter = this.ContainsParameter ? this.Parameters.FirstOrDefault(p => p.Name == name) : null;
            if (parameter != null)
            {
                value = parameter.Value;
            }

            return value;
        }

        /// <summary>
        /// Updates the value and both flags of the first parameter with this name, or appends a new
        /// one, so repeated calls add no duplicates.
        /// </summary>
        public void SetParameterValue(string name, string value, bool isRequired, bool containsSensibleInformation)
        {
            BaseDataAccessConnectionParameter parameter = this.ContainsParameter ? this.Parameters.FirstOrDefault(p => p.Name == name) : null;
            if (parameter != null)
            {
                parameter.Value = value;
                parameter.IsRequired = isRequired;
                parameter.ContainsSensibleInformation = containsSensibleInformation;
            }
            else
            {
                parameter = new BaseDataAccessConnectionParameter(name, value, isRequired, containsSensibleInformation);
                this.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Keeps only the parameters whose names are listed. A null array leaves the list as is,
        /// while a call with no names removes every parameter.
        /// </summary>
        public void RemoveOtherParameters(params string[] names)
        {
            if (null != names)
            {
                HashSet<string> validNames = new HashSet<string>(names);
                this.Parameters.RemoveAll(p => !validNames.Contains(p.Name));
            }
        }

        /// <summary>
        /// Adds a parameter with a null value if the name is missing; an existing parameter keeps
        /// its value and only has its flags overwritten.
        /// </summary>
        public void CreateParameterIfNotExist(string name, bool isRequired, bool containsSensibleInformation)
        {
            BaseDataAccessConnectionParameter parameter = this.ContainsParameter ? this.Parameters.FirstOrDefault(p => p.Name == name) : null;
            if (parameter == null)
            {
                parameter = new BaseDataAccessConnectionParameter(name, null, isRequired, containsSensibleInformation);
                this.Parameters.Add(parameter);
            }
            else
            {
                parameter.IsRequired = isRequired;
                parameter.ContainsSensibleInformation = containsSensibleInformation;
            }
        }

        /// <summary>
        /// Uses the same lookup rules as GetParameterValue, applied to Arguments, including the
        /// empty-string result for a missing name.
        /// </summary>
        public string GetArgumentValue(string name)
        {
            string value = string.Empty;
            BaseDataAccessConnectionArgument argument = this.ContainsArgument ? this.Arguments.FirstOrDefault(p => p.Name == name) : null;
            if (argument != null)
            {
                value = argument.Value;
            }

            return value;
        }

        /// <summary>
        /// Argument counterpart of SetParameterValue: updates the first match or appends a new
        /// argument.
        /// </summary>
        public void SetArgumentValue(string name, string value, bool isRequired, bool containsSensibleInformation)
        {
            BaseDataAccessConnectionArgument argument = this.ContainsArgument ? this.Arguments.FirstOrDefault(p => p.Name == name) : null;
            if (argument != null)
            {
                argument.Value = value;
                argument.IsRequired = isRequired;
                argument.ContainsSensibleInformation = containsSensibleInformation;
            }
            else
            {
                argument = new BaseDataAccessConnectionArgument(name, value, isRequired, containsSensibleInformation);
                this.Arguments.Add(argument);
            }
        }

        /// <summary>
        /// Argument counterpart of RemoveOtherParameters, with the same behaviour for a null array
        /// and for an empty array.
        /// </summary>
        public void RemoveOtherArguments(params string[] names)
        {
            if (null != names)
            {
                HashSet<string> validNames = new HashSet<string>(names);
                this.Arguments.RemoveAll(p => !validNames.Contains(p.Name));
            }
        }

        /// <summary>
        /// Argument counterpart of CreateParameterIfNotExist; an existing argument keeps its value
        /// and gets new flags.
        /// </summary>
        public void CreateArgumentIfNotExist(string name, bool isRequired, bool containsSensibleInformation)
        {
            BaseDataAccessConnectionArgument argument = this.ContainsArgument ? this.Arguments.FirstOrDefault(p => p.Name == name) : null;
            if (argument == null)
            {
                argument = new BaseDataAccessConnectionArgument(name, null, isRequired, containsSensibleInformation);
                this.Arguments.Add(argument);
            }
            else
            {
                argument.IsRequired = isRequired;
                argument.ContainsSensibleInformation = containsSensibleInformation;
            }
        }
    }
}
