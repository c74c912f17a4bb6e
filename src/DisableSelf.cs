/*
 * Lets other code or UI events hide or destroy this GameObject.
 */
using UnityEngine;

public class DisableSelf : MonoBehaviour {

	public void DisableMe(){
		gameObject.SetActive (false);
	}

	public void DestroyMe(){
		Destroy (gameObject);
	}
}
