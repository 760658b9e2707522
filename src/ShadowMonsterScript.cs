using UnityEngine;

public class ShadowMonsterScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}
