/*
 * Drives the menu's merchant, shop and friends tabs on saved profiles and checks gold, rubies, the
 * bag slots, the equipped gem and the values saved to PlayerPrefs. Profile fills all eight
 * merchant slots with the two gem strings and writes any extra saved strings alongside them. ToTab
 * starts the game, goes to the wave panel and opens one tab. Gems are handled as '@'-separated
 * strings; the stats they show and add come from their name and number pairs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu's shop panels: the gem merchant, the in-app shop, the friends.</summary>
public class ShopTests
{
	// Level 2 gems: quality 2 with power, quality 3 with critic and mana.
	const string PowerGem = "2@2@fire@2@ice@3@power@4";
	const string CriticGem = "2@3@light@1@shadow@2@critic@5@mana@7";

	/// <summary>A profile past the tutorial with these saved ints and strings; the merchant sells PowerGem, CriticGem, then PowerGem.</summary>
	static string Profile(string ints, string strings)
	{
		string prefs = Game.NewPrefs();
		// Slot 1 gets CriticGem and the other slots get PowerGem, so merchant_0 and merchant_1
		// differ in price and stats.
		for (int i = 0; i < 8; i++) strings += ",\"merchants_items_" + i + "\":\"" + (i == 1 ? CriticGem : PowerGem) + "\"";
		// TrimStart removes the comma in front of the first string member, which keeps the JSON
		// valid when no extra strings are given.
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1" + ints + "},\"strings\":{" + strings.TrimStart(',') + "}}");
		return prefs;
	}

	/// <summary>Starts on that profile, goes to the wave panel in normal mode and opens that tab.</summary>
	static void ToTab(string prefs, string tab)
	{
		Game.Start(prefs);
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Engine.Run(1);
		Game.Press(tab);
		Engine.Run(1);
	}

	/// <summary>Presses that merchant or bag slot's button.</summary>
	static void Select(string slot)
	{
		Game.Press(slot + "/Button");
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }
	static GameSettingsScript Settings { get { return Game.Find<GameSettingsScript>("__GameSettings"); } }
	static ItemGeneratorScript Items { get { return Game.Find<ItemGeneratorScript>("__Item_generator"); } }
	static int Power { get { return Settings.get_value_player(GameSettingsScript.values.lvl_power); } }
	static int Critical { get { return Settings.get_value_player(GameSettingsScript.values.lvl_critical); } }

	[Fact]
	public void TheMerchantShowsAGemBuysTwoSellsOneAndEquipsTheOther()
	{
		ToTab(Profile(",\"gold\":2000", ""), "Button_merchant");
		Assert.Equal(0f, GameObject.Find("Panel_merchant").transform.position.x);
		Assert.Equal("background_purple", Game.Find<UISlicedSprite>("merchant_1/Background_2").spriteName);
		Assert.Equal("rubys_light_shadow", Game.Find<UISlicedSprite>("merchant_1/Button/Background").spriteName);
		Select("merchant_1");
		// CriticGem's pairs appear as signed stat lines in the order they are stored. The fifth
		// line is empty because this gem has four stats.
		Assert.Equal("+1 Light|+2 Shadow|+5 Critical|+7 Mana|", string.Join("|", Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => Game.Text("select/stat_" + i))));
		Assert.Equal(Color.magenta, Game.Find<UILabel>("select/stat_0").color);
		Assert.Equal("478", Game.Text("select/price"));
		Assert.Equal("background_purple", Game.Find<UISprite>("select/Background_2").spriteName);
		Game.Press("Button_buy_gem");
		Select("merchant_0");
		Assert.Equal("319", Game.Text("select/price"));
		Game.Press("Button_buy_gem");
		Assert.Equal(2000 - 478 - 319, Settings.player_gold);
		Assert.False(Shown("select"));
		// Bought gems fill the bag from slot 0 in purchase order, leaving 2000 − 478 − 319 = 1203
		// gold and slot 2 empty.
		Assert.Equal(new[] { CriticGem, PowerGem, "" }, Items.player_items_acces()[0..3]);
		Assert.True(Shown("bag_1"));
		Assert.False(Shown("bag_2"));

		Select("bag_0");
		Assert.False(Shown("Button_buy_gem"));
		// A bag gem shows its sell price instead of a buy button: 87 for the CriticGem, which
		// brings the gold to 1290 and clears player_items_0.
		Assert.Equal("87", Game.Text("select/price"));
		Game.Press("Button_sell");
		Assert.Equal(2000 - 478 - 319 + 87, Settings.player_gold);
		Assert.False(Shown("bag_0"));
		Assert.Equal("", PlayerPrefs.GetString("player_items_0"));

		Select("bag_1");
		Assert.Equal("58", Game.Text("select/price"));
		Game.Press("Button_equip");
		Assert.Equal(1, PlayerPrefs.GetInt("rubys_equip"));
		Assert.Equal(GameObject.Find("bag_1").transform.position, GameObject.Find("equip_icon").transform.position);
		// Equipping the PowerGem in slot 1 saves that slot as rubys_equip and adds its power 4 to
		// base power 1. Critical is unchanged.
		Assert.Equal(1 + 4, Power);
		Assert.Equal(1, Critical);
		Game.Stop();
	}

	[Fact]
	public void AFullBagOrTooLittleGoldRefusesAPurchaseAndTakesNoGold()
	{
		string bag = "";
		for (int i = 0; i < 8; i++) bag += ",\"player_items_" + i + "\":\"" + PowerGem + "\"";
		ToTab(Profile(",\"gold\":1000", bag), "Button_merchant");
		Select("merchant_1");
		// With all eight slots full the purchase is refused without taking gold and without the
		// give_me_time notice, and the select panel stays open.
		Game.Press("Button_buy_gem");
		Assert.Equal(1000, Settings.player_gold);
		Assert.True(Shown("select"));
		Assert.False(Shown("Panel_merchant/give_me_time"));

		Select("bag_3");
		Game.Press("Button_sell");
		Select("merchant_1");
		// Selling bag_3 frees a slot. Gold is then set one below the 478 price, so the refusal can
		// only come from the gold, which this time shows the notice and leaves slot 3 empty.
		Settings.player_gold = 477;
		Game.Press("Button_buy_gem");
		Assert.Equal(477, Settings.player_gold);
		Assert.Equal("", Items.player_items_acces()[3]);
		Assert.True(Shown("Panel_merchant/give_me_time"));
		Game.Stop();
	}

	[Fact]
	public void TheSavedGemIsEquippedOnStartReachesPowerAndCriticalAndSellingItClearsThem()
	{
		string prefs = Profile(",\"rubys_equip\":2,\"lvl_power\":3", ",\"player_items_0\":\"" + PowerGem + "\",\"player_items_2\":\"" + CriticGem + "\"");
		ToTab(prefs, "Button_merchant");
		// rubys_equip 2 selects the CriticGem in slot 2 at startup. It has no power pair, so power
		// stays at the saved 3 while critical becomes 1 + 5.
		Assert.Equal(3, Power);
		Assert.Equal(1 + 5, Critical);
		Assert.True(Shown("equip_icon"));
		Assert.Equal(GameObject.Find("bag_2").transform.position, GameObject.Find("equip_icon").transform.position);

		Select("bag_2");
		Game.Press("Button_sell");
		// Selling the equipped gem sets the equip index to −1 both in memory and in PlayerPrefs,
		// and removes the gem's critical bonus.
		Assert.Equal(-1, Items.get_item_equip());
		Assert.Equal(-1, PlayerPrefs.GetInt("rubys_equip"));
		Assert.False(Shown("equip_icon"));
		Assert.Equal(3, Power);
		Assert.Equal(1, Critical);
		Assert.Equal(0, Items.value_equip_item_acces()[8]);
		Game.Stop();
	}

	[Fact]
	public void AnInAppPurchaseGoesToTheBillingWhichAnswersUnpaid()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to read the billing log. The finally block restores the
		// console even when ToTab or the press throws.
		Console.SetOut(log);
		try
		{
			ToTab(Profile(",\"ruby\":7,\"gold\":50", ""), "Button_shop");
			Game.Press("Button_gems_200");
		}
		finally { Console.SetOut(console); }
		Assert.Contains("Billing: loaded", log.ToString());
		Assert.Contains("Billing: purchase of gems_200 asked: not paid, nothing granted", log.ToString());
		// An unpaid purchase leaves the saved rubies and gold as they were.
		Assert.Equal(7, Settings.player_ruby);
		Assert.Equal(50, Settings.player_gold);
		Game.Stop();
	}

	[Fact]
	public void ADigitsOnlyFriendIdIsSavedAndListedAndOneWithALetterOrAnEmptyOneRefusedInRed()
	{
		string prefs = Profile("", "");
		ToTab(prefs, "Button_friends");
		foreach (string id in new[] { "12", "345" })
		{
			Game.Find<UIInput>("Input").text = id;
			Game.Press("Button_add");
		}
		// Accepted ids are listed joined by ", " and saved joined by '@', which the restart below
		// reads back.
		Assert.Equal("12, 345", Game.Text("Panel_friends/list"));
		Assert.Equal("Friend added!", Game.Text("event_info"));
		Assert.Equal(Color.green, Game.Find<UILabel>("event_info").color);
		foreach (string id in new[] { "12a", "" })
		{
			Game.Find<UIInput>("Input").text = id;
			Game.Press("Button_add");
			// A letter or an empty id is refused with a red message, and the list is unchanged.
			Assert.Equal("Invalid ID: digits only!", Game.Text("event_info"));
			Assert.Equal(Color.red, Game.Find<UILabel>("event_info").color);
			Assert.Equal("12, 345", Game.Text("Panel_friends/list"));
		}
		Game.Stop();

		ToTab(prefs, "Button_friends");
		Assert.Equal("12@345", PlayerPrefs.GetString("friends_list"));
		Assert.Equal("12, 345", Game.Text("Panel_friends/list"));
		Game.Stop();
	}
}
