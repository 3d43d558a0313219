// Stand-in for the UnityEngine.UI namespace: src only names it in a using directive and uses none of its types.
namespace UnityEngine.UI
{
	internal static class Placeholder
	{
	}
}
