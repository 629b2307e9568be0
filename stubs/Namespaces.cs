// Stand-ins for namespaces the game's scripts import and use nothing from (DOTween, Spine, Kayac, Unity UI,
// Unity Ads): declared only so that the usings compile.
namespace DG.Tweening { internal class Imported { } }
namespace Spine { internal class Imported { } }
namespace Kayac { internal class Imported { } }
namespace UnityEngine.UI { internal class Imported { } }
namespace UnityEngine.Advertisements { internal class Imported { } }
