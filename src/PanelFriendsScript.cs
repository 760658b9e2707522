using UnityEngine;

public class PanelFriendsScript : MonoBehaviour {

	public UILabel list;

	void Start () {
		refresh_score();
	}

	/// <summary>
	/// Shows the saved friends: "friends_list" holds their IDs joined by "@".
	/// </summary>
	public void refresh_score () {
		list.text = PlayerPrefs.GetString("friends_list", string.Empty).Replace("@", ", ");
	}
}
