/*
 * Classifies a dataflow segment by format: HL7 v2 or v3, SOAP, or REST with XML or JSON.
 */
namespace Almevan.Shared
{
  public enum DataflowSegmentType
  {
    Other,
    HL7v2_0,
    HL7v3_0,
    SOAP,
    REST_XML,
    REST_JSON
  }
}
