// Stands in for namespaces of packages the game imports but uses nothing from (dead imports): one empty marker each,
// so that `using X;` resolves.
namespace Pixelplacement { internal static class NamespaceMarker { } }
namespace Pixelplacement.TweenSystem { internal static class NamespaceMarker { } }
namespace Unity.Lormero.AdManager { internal static class NamespaceMarker { } }
namespace Unity.Lormero.AdManager.Scripts.PlacementModels { internal static class NamespaceMarker { } }
namespace IdleSports.Api { internal static class NamespaceMarker { } }
namespace CryptoUtils { internal static class NamespaceMarker { } }
namespace Lormero.Extensions { internal static class NamespaceMarker { } }
namespace Lormero.Monetization { internal static class NamespaceMarker { } }
namespace Lormero.Exceptions { internal static class NamespaceMarker { } }
namespace Lormero.Platform.S2S { internal static class NamespaceMarker { } }
namespace Lormero.Services.MyGameplay.Foundation { internal static class NamespaceMarker { } }
namespace Lormero.CurrencySystem { internal static class NamespaceMarker { } }
namespace Lormero.Analytics.AService { internal static class NamespaceMarker { } }
namespace Lormero.Ads.Data { internal static class NamespaceMarker { } }
namespace Lormero.AdManager { internal static class NamespaceMarker { } }
namespace Zaldetro.Utils { internal static class NamespaceMarker { } }
namespace UnityEngine.Assertions { internal static class DeadImportMarker { } }
namespace UnityEngine.Networking { internal static class DeadImportMarker { } }
