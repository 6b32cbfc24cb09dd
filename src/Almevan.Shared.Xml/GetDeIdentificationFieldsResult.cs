/*
 * Groups XPathDataTypeHierarchy results under a data type key, creating the dictionary and each
 * key's list only when first needed. AddResult skips null or empty keys and null results, so a key
 * added through it always has at least one entry.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class GetDeIdentificationFieldsResult
    {
        private Dictionary<string, List<XPathDataTypeHierarchy>> _results;

        public GetDeIdentificationFieldsResult()
        {

        }

        public Dictionary<string, List<XPathDataTypeHierarchy>> Results
        {
            get
            {
                if (_results == null)
                {
                    _results = new Dictionary<string, List<XPathDataTypeHierarchy>>();
                }
                return _results;
            }
            set { _results = value; }
        }

        /// <summary>
        /// Reads the field first, so asking never creates the dictionary.
        /// </summary>
        public bool ContainsResult => _results != null && Results.Count > 0;


        public void AddResult(string dataType, XPathDataTypeHierarchy result)
        {
            if (!string.IsNullOrEmpty(dataType) && result != null)
            {
                if (!Results.ContainsKey(dataType))
                {
                    Results.Add(dataType, new List<XPathDataTypeHierarchy>());
                }

                Results[dataType].Add(result);
            }
        }
    }
}
