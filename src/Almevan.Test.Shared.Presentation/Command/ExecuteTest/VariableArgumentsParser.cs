/*
 * Splits text of the form ${name}[index].property=value into a VariableArguments, with the
 * bracketed index optional and read as zero when absent; text that does not match raises
 * ArgumentException.
 */
using System;
using System.Text.RegularExpressions;

namespace Almevan.Test.Shared.Presentation.Command.ExecuteTest
{
    public class VariableArgumentsParser : IVariableArgumentsParser
    {
        public VariableArguments ParseArguments(string arguments)
        {
            // For ${user}[2].Name=a=b this yields name ${user}, index 2, property Name and value
            // a=b, because the property is word characters only and stops at the first equals
            // sign, while the value keeps the rest.
            const string pattern = @"^(?<variableName>\$\{.+?\})(?:\[(?<index>\d+)\])?\.(?<propertyName>\w+?)=(?<value>.+)$";
            Match mc = Regex.Match(arguments, pattern);
            var index = 0;
            if (mc.Success)
            {
                if (mc.Groups["index"].Success)
                {
                    index = int.Parse(mc.Groups["index"].Value);
                }
                return new VariableArguments
                {
                    GeneratorName = mc.Groups["variableName"]?.Value,
                    VariableIndex = index,
                    PropertyName = mc.Groups["propertyName"]?.Value,
                    Value = mc.Groups["value"]?.Value,
                };
            }
            throw new ArgumentException("Cannot parse variable arguments. '" + arguments + "'");
        }
    }
}
