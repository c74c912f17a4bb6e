/*
 * Meant for an animation event: it pauses Photon message dispatch, then loads the Friends scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationEvent : MonoBehaviour {

    public void GoFriends() {
        PhotonNetwork.isMessageQueueRunning = false;
		SceneManager.LoadScene ("Friends");
		
    }
}
