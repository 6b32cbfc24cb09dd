/*
 * View contract whose only member is the channel whose scripts it shows.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
   public interface IChannelScriptControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
       ChannelModel Channel
       {
           get;
           set;
       }
        
    }
}
