using UnityEngine;
using System.Collections;

/// <summary>
/// On "restore_generator": the stone of a carrier killed on its way is not lost; one of
/// max_stones pooled copies of stone_restore (with a TweenPosition) flies from where it fell back
/// to the generator, by the crystals, then hides.
/// </summary>
public class RestoreManaGeneratorScript : MonoBehaviour {

	public GameObject stone_restore;
	public int max_stones = 5;
	private GameObject[] pool_stone;
	private int pos_stone;

	void Awake () {
		pool_stone = new GameObject[max_stones];
		for (int i = 0; i < max_stones; i++) {
			pool_stone[i] = Instantiate(stone_restore) as GameObject;
			pool_stone[i].SetActive(false);
		}
	}

	public void restore_one (Transform stone) {
		GameObject restored = pool_stone[pos_stone];
		// Reused in turn, so a sixth stone at once takes the oldest one.
		pos_stone = (pos_stone + 1) % pool_stone.Length;
		TweenPosition tween = restored.GetComponent<TweenPosition>();
		tween.from = stone.position;
		tween.to = transform.position;
		restored.SetActive(true);
		tween.Reset();
		tween.Play(true);
		StartCoroutine(hide(restored, tween.duration));
	}

	IEnumerator hide (GameObject restored, float time) {
		yield return new WaitForSeconds(time);
		restored.SetActive(false);
	}
}
