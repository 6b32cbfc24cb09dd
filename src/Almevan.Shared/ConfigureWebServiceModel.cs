namespace Almevan.Shared
{
    /// <summary>
    /// Data of the web service configuration dialogs: the url of the web service.
    /// </summary>
    public class ConfigureWebServiceModel
    {
        public ConfigureWebServiceModel(string url)
        {
            Url = url;
        }

        public string Url { get; set; }
    }
}
