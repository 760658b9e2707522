// Stand-in for NGUI's UILabel: a widget that shows a text. The scripts write and read `text`.
using UnityEngine;

public class UILabel : UIWidget {

	public string text = string.Empty;
}
