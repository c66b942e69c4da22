// Stand-in for vendor packages whose namespaces the scripts only import; a marker type makes each namespace exist.
namespace Coffee.UIEffects { internal static class Imported { } }
namespace I2.Loc { internal static class Imported { } }
namespace Funly.SkyStudio { internal static class Imported { } }
namespace MoreMountains.Feedbacks { internal static class Imported { } }
namespace Sirenix.OdinInspector { internal static class Imported { } }
namespace Spine { internal static class Imported { } }
namespace DanielLochner.Assets.SimpleScrollSnap { internal static class Imported { } }
namespace TrailsFX { internal static class Imported { } }
namespace GoogleMobileAds { internal static class Imported { } }
