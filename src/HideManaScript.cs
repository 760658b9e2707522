/*
 * Component with no behaviour; its public test method does nothing.
 */
using UnityEngine;

public class HideManaScript : MonoBehaviour {

	void  Start () {
	
	}
	
	void  Update () {
	
	}

	public void test () {
	}
}
