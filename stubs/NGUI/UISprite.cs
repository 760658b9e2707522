// Stand-in for NGUI's UISprite: a widget that shows the sprite named by `spriteName`, which the
// scripts set and read (PanelMerchantScript copies one sprite's name to another).
using UnityEngine;

public class UISprite : UIWidget {

	public string spriteName = string.Empty;
}
