/*
 * Read-only view of a web request: done flag, url, text and error.
 */
namespace PirateKings.Web_Service
{
    public interface ICommunicationBus
    {        
        bool IsDone { get; }
        string Text { get; }
        string Error { get; }
        string Url { get; }
    }
}
