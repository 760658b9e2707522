using UnityEngine;

/// <summary>
/// Referenced by EnemyScript; no member is called.
/// </summary>
public class DamageGeneratorScript : MonoBehaviour {
}
