// Stand-in for NGUI's UIInput, a text field. The scripts read `text` (ButonAddScript passes it to
// AddFriendsScript.add_id). The scene sets `receiver` and `method_name`; the host types into
// `text` and calls Submit(), which sends the text to that method of the receiver object.
using UnityEngine;

public class UIInput : MonoBehaviour {

	public string text = string.Empty;
	public GameObject receiver;
	public string method_name;

	public void Submit() {
		if (receiver == null || string.IsNullOrEmpty(method_name)) {
			return;
		}
		receiver.SendMessage(method_name, text, SendMessageOptions.RequireReceiver);
	}
}
