using UnityEngine;

/// <summary>
/// An effect sprite in the scene; the game only turns its object on and off.
/// </summary>
public class NSprite : MonoBehaviour
{
}
