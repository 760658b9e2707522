using UnityEngine;

/// <summary>
/// The menu's shop panels on the wave panel (MenuScene.Wave slides them with the others): the gem
/// merchant, the in-app shop and the friends.
/// </summary>
public static partial class MenuScene {
	/// <summary>Panel_merchant: eight gems for sale, the player's eight bag slots, the chosen gem's stats and price, buy, sell, equip.</summary>
	static GameObject PanelMerchant(GameObject parent) {
		GameObject go = Scenes.Make("Panel_merchant", parent);
		PanelMerchantScript panel = go.AddComponent<PanelMerchantScript>();
		panel.merchant_bag = new GameObject[8];
		panel.player_bag = new GameObject[8];
		for (int i = 0; i < panel.merchant_bag.Length; i++) {
			panel.merchant_bag[i] = Slot("merchant_" + i, go, new Vector3(0.1f * i, 0.2f, 0), panel, i, false);
			panel.player_bag[i] = Slot("bag_" + i, go, new Vector3(0.1f * i, -0.2f, 0), panel, i, true);
		}
		panel.select_go = Hidden("select", go);
		panel.item_selected = new UISprite[] { Scenes.Make("Background_2", panel.select_go).AddComponent<UISprite>(),
			Scenes.Make("gem", panel.select_go).AddComponent<UISprite>() };
		panel.stats_item = new UILabel[5];
		for (int i = 0; i < panel.stats_item.Length; i++)
			panel.stats_item[i] = Scenes.Make("stat_" + i, panel.select_go).AddComponent<UILabel>();
		panel.price = Scenes.Make("price", panel.select_go).AddComponent<UILabel>();
		GameObject buy = Button("Button_buy_gem", go, 15);
		buy.AddComponent<ButtonBuyRubysScript>().parent = panel;
		panel.action_button = new GameObject[] { buy, Child("Button_sell", go, 47, "want_to_sell"), Child("Button_equip", go, 49, "equip") };
		foreach (GameObject button in panel.action_button)
			button.SetActive(false);
		panel.equip_icon = Hidden("equip_icon", go).transform;
		panel.equip_icon.gameObject.AddComponent<UISprite>().spriteName = "equip";
		panel.give_me_time = Hidden("give_me_time", go);
		Text("Label", panel.give_me_time, 19);
		return go;
	}

	/// <summary>A gem slot: its quality background and its button's gem sprite, which PanelMerchantScript sets; the button shows slot pos.</summary>
	static GameObject Slot(string name, GameObject parent, Vector3 position, PanelMerchantScript panel, int pos, bool from_player) {
		GameObject go = Scenes.Make(name, parent);
		go.transform.localPosition = position;
		Scenes.Make("Background_2", go).AddComponent<UISlicedSprite>();
		ButtonGemScript button = Button("Button", go, -1).AddComponent<ButtonGemScript>();
		button.parent = panel;
		button.pos = pos;
		button.from_player = from_player;
		return go;
	}

	/// <summary>Panel_in_app: a button for each product, each sent to the billing plugin.</summary>
	static GameObject PanelInApp(GameObject parent) {
		GameObject go = Scenes.Make("Panel_in_app", parent);
		go.AddComponent<PanelInAppScript>();
		foreach (PanelInAppScript.value value in System.Enum.GetValues(typeof(PanelInAppScript.value))) {
			GameObject button = Button("Button_" + value, go, -1);
			Scenes.Make("Label", button).AddComponent<UILabel>().text = value.ToString();
			ButtonInAppScript product = button.AddComponent<ButtonInAppScript>();
			product.my_parent = go;
			product.value = value;
		}
		return go;
	}

	/// <summary>Panel_friends: the saved friends' list, the ID field, the add button that reads it, and its answer.</summary>
	static GameObject PanelFriends(GameObject parent) {
		GameObject go = Scenes.Make("Panel_friends", parent);
		PanelFriendsScript panel = go.AddComponent<PanelFriendsScript>();
		panel.list = Scenes.Make("list", go).AddComponent<UILabel>();
		GameObject add = Scenes.Make("add_friend", go);
		AddFriendsScript friends = add.AddComponent<AddFriendsScript>();
		friends.parent = panel;
		friends.event_info = Scenes.Make("event_info", add).AddComponent<UILabel>();
		UIInput input = Scenes.Make("Input", add).AddComponent<UIInput>();
		ButonAddScript button = Button("Button_add", add, 50).AddComponent<ButonAddScript>();
		button.parent = friends;
		button.input = input;
		return go;
	}
}
