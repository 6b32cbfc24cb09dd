/*
 * Plain data holder for a union's member type names and an associated SimpleType, with no behavior
 * of its own.
 */
using System.Collections.Generic;
namespace Almevan.Shared.Xml
{
	public class Union
	{
		public List<string> MemberTypes
		{
			get;
			set;
		}
		public SimpleType SimpleType{ get; set; }
		public Union()
		{
		}
	}
}
