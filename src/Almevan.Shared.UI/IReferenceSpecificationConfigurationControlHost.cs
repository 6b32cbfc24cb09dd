/*
 * Declares the contract by which a host accepts a Windows Forms control passed to it for adding.
 */
namespace Almevan.Shared.UI
{
    public interface IReferenceSpecificationConfigurationControlHost
    {
        void AddReferenceSpecificationConfigurationControl(System.Windows.Forms.Control newControl);
    }
}
