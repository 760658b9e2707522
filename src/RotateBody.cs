using UnityEngine;

/// <summary>
/// Referenced by CharacterScript; no member is called.
/// </summary>
public class RotateBody : MonoBehaviour {
}
