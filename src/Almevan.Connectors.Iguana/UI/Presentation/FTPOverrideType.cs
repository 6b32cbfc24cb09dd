/*
 * Three choices: StopChannel, Override or Skip. StopChannel is value 0, the enum default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FTPOverrideType
    {
        StopChannel,
        Override,
        Skip
    }
}
