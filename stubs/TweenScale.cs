// Stand-in for the UI package's scale tween: the game only switches it off.
using UnityEngine;

public class TweenScale : MonoBehaviour { }
