// Stand-in for NGUI's UIPanel, which groups widgets for drawing. The scripts only switch it on and
// off through Behaviour.enabled (PortalScript's end panel).
using UnityEngine;

public class UIPanel : MonoBehaviour {
}
