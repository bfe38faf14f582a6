// Stand-in for Unity namespaces the game only imports (UI, Events, Analytics, Advertisements): one small real type each so the namespace exists.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour { }
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
