// Stands in for PaperPlaneTools' Alert (Rate Box plugin): a title and a message shown through an adapter.
namespace PaperPlaneTools
{
    public class Alert
    {
        public string Title { get; }
        public string Message { get; }

        public Alert(string title, string message)
        {
            Title = title;
            Message = message;
        }
    }
}
