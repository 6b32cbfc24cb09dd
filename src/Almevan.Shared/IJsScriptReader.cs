/*
 * Reads one JsScript definition from an XmlReader.
 */
using Almevan.Shared.Entity;
using System.Xml;

namespace Almevan.Shared
{
  public interface IJsScriptReader
  {
    JsScript ReadJsScript(XmlReader reader);
  }
}
