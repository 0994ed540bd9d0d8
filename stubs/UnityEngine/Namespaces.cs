// Stand-in for Unity: one type in each namespace that files import without using anything from it.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
