/*
 * A validation rule made of a key, a comparison operator and an expected value. Its value can be
 * rewritten by a caller-supplied function, searched for a pattern, and round-tripped through XML
 * attributes. Reading builds a temporary instance through ScenarioSuiteReaderUtil and then copies
 * its properties onto this object. Copy and CreateInstantiatedValidation both go through the copy
 * constructor, which uses the same CopyProperties path.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject {
  public class BasicValidation : Validation {
    #region Constants

    public const string XML_ATTRIBUTE_KEY = "Key";
    public const string XML_ATTRIBUTE_OPERATOR = "Operator";
    public const string XML_ATTRIBUTE_VALUE = "Value";

    public BasicValidation() { }
    /// <summary>
    /// Key is not set here, so it stays null until assigned.
    /// </summary>
    public BasicValidation(ValidationOperationType operatorType, string value) {
      Operator = operatorType;
      Value = value;
    }
    public BasicValidation(BasicValidation copy) {
      CopyProperties(copy);
    }
    #endregion

    public override ValidationType Type => ValidationType.Default;

    public string Key { get; set; }
    public ValidationOperationType Operator { get; set; }
    public string Value { get; set; }

    /// <summary>
    /// Only Value is passed through the function and replaced by its result. Key and Operator stay
    /// as they are.
    /// </summary>
    public override void InstantiateContent(Func<string, string> instantiateContentFunc) {
      Value = instantiateContentFunc(Value);
    }

    /// <summary>
    /// Because of the as cast, the result is null when T is not a type a BasicValidation can be
    /// cast to.
    /// </summary>
    public override T CreateInstantiatedValidation<T>() {
      return new BasicValidation(this) as T;
    }

    /// <summary>
    /// Only Value is searched, so a null or empty Value yields an empty list. For example, with
    /// Value "ABC-123" and pattern "\d+", regex mode adds one entry that carries the match "123".
    /// Without regex, "\d+" is looked up as literal text and nothing is added.
    /// </summary>
    public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex) {
      var result = new List<ObjectPropertyMatchPatternArgs>();
      if (!string.IsNullOrEmpty(Value)) {
        if (useRegex) {
          var matches = Regex.Matches(Value, pattern);
          if (matches.Count > 0) {
            result.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_VALUE, matches));
          }
        }
        else {
          if (Value.Contains(pattern)) {
            result.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_VALUE));
          }
        }
      }
      return result;
    }

    public override Validation Copy() {
      return new BasicValidation(this);
    }

    public override void ReadXml(XmlReader reader) {
      var validation = ScenarioSuiteReaderUtil.ReadValidation<BasicValidation>(reader);
      CopyProperties(validation);
    }

    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttribute(writer);
      writer.WriteAttributeString(XML_ATTRIBUTE_KEY, Key);
      writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR, Operator.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
      WriteXmlElement(writer);
    }

    /// <summary>
    /// A null copy leaves Key, Operator and Value unchanged. The base part is handed the same
    /// argument before the null check.
    /// </summary>
    private void CopyProperties(BasicValidation copy) {
      base.CopyProperties(copy);
      if (copy != null) {
        Key = copy.Key;
        Operator = copy.Operator;
        Value = copy.Value;
      }
    }
  }
}
