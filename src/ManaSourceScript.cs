using UnityEngine;

public class ManaSourceScript : MonoBehaviour {

	public void go_spawn () {
	}

	public void desactive () {
	}
}
