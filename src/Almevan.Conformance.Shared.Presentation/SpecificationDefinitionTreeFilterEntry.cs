/*
 * Holds one usage type and whether it is enabled in a specification tree filter. The display name
 * is looked up from UsageType on every read, so it follows later changes to that property.
 */
using Almevan.Shared.HL7.Specification;
namespace Almevan.Conformance.Shared.Presentation
{
  public class SpecificationDefinitionTreeFilterEntry
  {
    public const string PROPERTY_ENABLED    = "Enabled";
    public const string PROPERTY_USAGE_TYPE = "UsageType";
    public const string PROPERTY_DISPLAY_NAME = "DisplayName";
    public SpecificationDefinitionTreeFilterEntry(bool enabled, UsageType usageType)
    {
      Enabled   = enabled;
      UsageType = usageType;
    }
    public bool Enabled { get; set; }
    public UsageType UsageType { get; set; }
    public string DisplayName { get { return UsageTypeUtil.GetDisplayName(UsageType); } }
  }
}
