/*
 * Static entry point that resolves SRDebugger services through SRServiceManager. Init requests the
 * console service and then the debug service, while Instance looks up the debug service again on
 * every access.
 */
using SRDebugger;
using SRF.Service;


public static class SRDebug
{
    public const string Version = "1.8.4";

    public static SRDebugger.Services.IDebugService Instance
    {
        get { return SRServiceManager.GetService<SRDebugger.Services.IDebugService>(); }
    }

    public static void Init()
    {
        SRServiceManager.GetService<SRDebugger.Services.IConsoleService>();
        SRServiceManager.GetService<SRDebugger.Services.IDebugService>();
    }
}
