// Stand-ins for two imported namespaces, the mission-system kit and the standard assets' cross-platform input:
// the game uses nothing in them.
namespace IndieGameStudio.MissionSystem { }

namespace UnityStandardAssets.CrossPlatformInput { }
