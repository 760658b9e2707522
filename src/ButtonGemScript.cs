using UnityEngine;

public class ButtonGemScript : MonoBehaviour {
	public int pos;
	public bool from_player;
	public PanelMerchantScript parent;

	/// <summary>
	/// Shows gem pos of the merchant, or of the player's bag when from_player, on press down only.
	/// </summary>
	private void OnPress(bool isPressed){
		if(isPressed){
			if(from_player){
				parent.show_from_player(pos);
			}else{
				parent.show_from_merchant(pos);
			}
		}
	}
}
