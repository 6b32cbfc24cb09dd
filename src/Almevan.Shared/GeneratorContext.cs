/*
 * Holds the generators of one generation run by name and substitutes their current values for
 * ${name} tokens in text. The dictionary is created on first write, and the read paths check the
 * field first, so queries on an empty context allocate nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Almevan.Shared
{

    public class GeneratorContext
    {

        #region FIELDS

        private Dictionary<string, Generator> _generators;

        #endregion


        #region PROPERTIES

        private Dictionary<string, Generator> Generators { get { if (_generators == null) { _generators = new Dictionary<string, Generator>(); } return _generators; } set { _generators = value; } }
        public bool ContainsGenerator { get { return _generators != null && Generators.Count > 0; } }

        #endregion


        #region METHODS

        public bool ContainsGeneratorName(string name)
        {
            return !string.IsNullOrEmpty(name) && ContainsGenerator && Generators.ContainsKey(name);
        }

        public Generator GetGenerator(string name)
        {
            return ContainsGeneratorName(name) ? Generators[name] : null;
        }

        public List<Generator> GetGenerators()
        {
            // Returns a new list on each call, so callers can change it without altering the
            // context.
            return !ContainsGenerator ? new List<Generator>() : Generators.Values.ToList<Generator>();
        }

        public string GetGeneratorValue(string name, bool returnNameIfNotFound)
        {
            Generator generator = GetGenerator(name);
            // A missing generator gives either the name itself or an empty string, as the flag
            // chooses.
            return generator == null ? (returnNameIfNotFound ? name : string.Empty) : generator.GetValue();
        }

        public void AddGenerator(Generator generator)
        {
            // A generator whose name is already present replaces the earlier one; null or unnamed
            // generators are ignored.
            if (generator != null && !string.IsNullOrEmpty(generator.Name)) { Generators[generator.Name] = generator; }
        }
        public string ReplaceGeneratorNames(string content)
        {
            Regex pattern = new Regex(Generator.PATTERN_GENERATOR_GENERIC);
            var matches = pattern.Matches(content);
            foreach (Match match in matches)
            {
                // The doubled braces produce the literal token, e.g. group Seq gives the key
                // ${Seq}, and that whole token is the lookup key.
                var key = string.Format("${{{0}}}", match.Groups["GeneratorName"]);
                var replacementValue = GetGeneratorValue(key, true);
                content = content.Replace(key, replacementValue);
            }
            return content;
        }

        #endregion

    }

}
