// Stand-in for NGUI's UISlicedSprite: a sprite stretched to its size. The scripts use only what it
// has as a sprite (spriteName, color, enabled).
using UnityEngine;

public class UISlicedSprite : UISprite {
}
