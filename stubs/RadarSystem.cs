// Plain stand-in for the radar asset: the game only turns it on and off.
using UnityEngine;

public class RadarSystem : MonoBehaviour { }
