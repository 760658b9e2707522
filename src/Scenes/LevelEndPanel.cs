/*
 * Builds the end-of-round panel as a tree of child objects and fills PanelEndScript's fields with
 * them, then returns the panel. Portal reads this panel's UIPanel, so this must run first.
 * Panel_game and survival_scr are found by name, and GameObject.Find returns null for a missing or
 * inactive object, so both must be active in the scene before this call.
 */
using UnityEngine;

/// <summary>
/// "Panel_end": the end of the round (PanelEndScript), above the screen until it slides in, its
/// results and quests sliding in from the sides, the loot gem, the survival score and rank, and
/// the next button that appears once the experience bar has filled.
/// </summary>
public static partial class LevelScene {
	static GameObject EndPanel() {
		GameObject go = Scenes.Make("Panel_end", null);
		go.AddComponent<UIPanel>();
		PanelEndScript end = go.AddComponent<PanelEndScript>();
		end.calcul_bonus = go.AddComponent<CalculBonusScript>();
		end.Panel_game = GameObject.Find("Panel_game").transform;
		end.sprite_victory = Sprite("sprite_victory", go);
		end.sprite_defeat = Sprite("sprite_defeat", go);
		end.tab_audio = new AudioClip[] { new AudioClip(), new AudioClip() };

		GameObject results = Scenes.Make("area_results", go);
		GameObject quests = Scenes.Make("area_quests", go);
		end.label_monsters = Label("label_monsters", results, "");
		end.labe_rubys = Label("label_rubys", results, "");
		end.label_quests = Label("label_quests", results, "");
		end.label_xp = Label("label_xp", results, "");
		end.label_gold = Label("label_gold", results, "");
		Scenes.Make("Progress Bar Exp", results).AddComponent<UISlider>();
		Label("Label_lvl", results, "");
		end.label_curr_exp = Label("label_curr_exp", results, "");
		// Found by name under results, so this string must match the name given to Scenes.Make
		// above; the array groups the three experience parts.
		end.exp_hide = new GameObject[] { results.transform.Find("Progress Bar Exp").gameObject, end.label_curr_exp.gameObject, end.label_xp.gameObject };

		// Each quest slot: the quest played slides out and, when the slot has one left, the next
		// one slides in.
		end.label_quest = new UILabel[6];
		end.quest_valid = new UISprite[3];
		end.refresh_new_quest = new TweenPosition[6];
		for (int i = 0; i < 3; i++) {
			Vector3 shown = new Vector3(0, -40 * i, 0);
			end.label_quest[i] = Label("quest_" + (i + 1), quests, "");
			end.label_quest[i + 3] = Label("new_quest_" + (i + 1), quests, "");
			end.refresh_new_quest[2 * i] = Slide(end.label_quest[i].gameObject, shown, shown + new Vector3(800, 0, 0));
			end.refresh_new_quest[2 * i + 1] = Slide(end.label_quest[i + 3].gameObject, shown - new Vector3(800, 0, 0), shown);
			end.quest_valid[i] = Sprite("quest_valid_" + (i + 1), quests);
		}
		// Results come in from 600 to the left and quests from 600 to the right, both ending at
		// the panel's centre.
		end.slide_panel = new TweenPosition[] {
			Slide(results, new Vector3(-600, 0, 0), Vector3.zero),
			Slide(quests, new Vector3(600, 0, 0), Vector3.zero)
		};

		GameObject loot = Scenes.Make("area_rubys", go);
		end.loot_rubys = loot.AddComponent<AreaRubysScript>();
		end.loot_rubys.item_img = new UISprite[] { Sprite("background", loot), Sprite("rubys", loot) };
		end.loot_rubys.item_stats = new UILabel[5];
		for (int i = 0; i < end.loot_rubys.item_stats.Length; i++) {
			end.loot_rubys.item_stats[i] = Label("stat_" + (i + 1), loot, "");
		}

		end.area_score = Scenes.Make("area_score", go);
		end.score_survival = Label("score_survival", end.area_score, "");
		end.scoreScript = GameObject.Find("survival_scr").GetComponent<ScoreScript>();
		GameObject rank = Scenes.Make("area_rank", go);
		end.area_rank = rank.AddComponent<AreaRankScript>();
		end.area_rank.rank_all = Label("rank_all", rank, "");
		end.area_rank.rank_day = Label("rank_day", rank, "");

		end.perso = new GameObject[3];
		for (int i = 0; i < end.perso.Length; i++) {
			end.perso[i] = Scenes.Make("perso_" + i, go);
			end.perso[i].AddComponent<SkinnedMeshRenderer>();
			end.perso[i].SetActive(false);
		}
		end.level_up_particles = Scenes.Prefab("level_up_particles", go);
		end.level_up_particles.AddComponent<ParticleSystem>();
		end.button_next = Scenes.Make("button_next", go);
		end.button_next.AddComponent<ButtonNextPanelEndScript>();
		end.button_next.SetActive(false);
		// The whole panel's own slide, from 800 above down to its place; the tween is not kept
		// here.
		Slide(go, new Vector3(0, 800, 0), Vector3.zero);
		return go;
	}
}
