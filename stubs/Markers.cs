// Stand-ins for the minimap/radar package (MapMarker, RadarSystem) and the character package (CharterScript):
// the game only switches them on and off.
using UnityEngine;

public class MapMarker : MonoBehaviour { }

public class RadarSystem : MonoBehaviour { }

public class CharterScript : MonoBehaviour { }
