namespace Almevan.Shared.HL7.UI.Presentation
{
}
