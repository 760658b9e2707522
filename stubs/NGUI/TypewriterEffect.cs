// Stand-in for NGUI's TypewriterEffect, which types a label's text out letter by letter.
// TutorialScript only removes and re-adds it; no member is called, and nothing is drawn here.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour {
}
