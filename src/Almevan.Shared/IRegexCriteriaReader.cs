/*
 * Reads a regex criteria manager and single regex criteria from XML.
 */
using System.Xml;

namespace Almevan.Shared {
  public interface IRegexCriteriaReader {
    RegexCriteriaManager ReadRegexCriteriaManager(XmlReader reader);
    RegexCriterion ReadRegexCriterion(XmlReader reader);
  }
}
