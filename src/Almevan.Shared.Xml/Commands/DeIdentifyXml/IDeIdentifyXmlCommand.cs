namespace Almevan.Shared.Xml.Commands.DeIdentifyXml
{
    using Almevan.Shared.Commands;

    /// <summary>
    /// The console command that de-identifies XML documents (De-Identify-Xml).
    /// </summary>
    public interface IDeIdentifyXmlCommand : ICommand
    {
    }
}
