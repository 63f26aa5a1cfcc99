// Stand-in for the Console Pro remote-log plug-in: the component type only.
namespace FlyingWormConsole3
{
	public class ConsoleProRemoteServer : UnityEngine.MonoBehaviour { }
}
