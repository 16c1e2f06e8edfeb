using UnityEngine;

/// <summary>
/// The driving or walking script of a traffic car or civilian; the player's contacts turn it off and on.
/// </summary>
public class CharterScript : MonoBehaviour {
}
