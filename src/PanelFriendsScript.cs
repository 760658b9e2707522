using UnityEngine;

public class PanelFriendsScript : MonoBehaviour {

	public void refresh_score () {
	}
}
