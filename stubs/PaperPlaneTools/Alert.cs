// Stands in for PaperPlaneTools' Alert (Rate Box plugin): the alert type the game's IAlertPlatformAdapter names.
namespace PaperPlaneTools
{
    public class Alert
    {
    }
}
