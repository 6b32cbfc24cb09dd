/*
 * Forwards specification lookups, by identifier or by file path, to the static HL7LibraryUtil
 * methods, so callers can depend on IHL7LibraryUtilAdapter instead of the static class.
 */
using System.Diagnostics.CodeAnalysis;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
namespace Almevan.Shared.HL7.Adapters
{
	[ExcludeFromCodeCoverage]
	public class HL7LibraryUtilAdapter : IHL7LibraryUtilAdapter
	{
		public SpecificationDefinition GetSpecificationDefinitionFromId(string specificationId)
		{
			return HL7LibraryUtil.GetSpecificationDefinitionFromId(specificationId);
		}

		public SpecificationDefinition GetSpecificationDefinitionFromPath(string specificationPath)
		{
			return HL7LibraryUtil.GetSpecificationDefinitionFromPath(specificationPath);
		}
	}
}
