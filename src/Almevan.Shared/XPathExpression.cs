/*
 * Declares a class with only a parameterless constructor and no other members.
 */
using Almevan.Shared.Util;
using System.Xml.XPath;
namespace Almevan.Shared
{
    public class XPathExpression
    {
        #region Constructors / Initializations
        public XPathExpression()
        {
        }
        #endregion Constructors / Initializations
    }
}
