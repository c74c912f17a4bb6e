/*
 * Shakes the camera after a short delay with a strength and length chosen by card rarity, then
 * restores the local position captured at Start.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour 
{
	public Camera c;
	
	public float duration = 0.5f;
	public float magnitudeScale = 1.0f;

	private float magnitude = 0.1f;
	private Vector3 originalCamPos;

	void Start () {
		originalCamPos = c.transform.localPosition;
	}
	
	/// <summary>
	/// Rarities outside 1 to 4 keep the previous magnitude and duration; rarity 1 sets both to
	/// zero, so only the reset happens.
	/// </summary>
	public void Shake (int rarity) {

		switch(rarity){
		case 1:
			magnitude = 0f;
			duration = 0f;
			break;
		case 2:
			magnitude = 0.03f*magnitudeScale;
			duration = 0.5f;
			break;
		case 3:
			magnitude= 0.06f*magnitudeScale;
			duration = 0.5f;
			break;
		case 4:
			magnitude = 0.08f*magnitudeScale;
			duration = 0.6f;
			break;
		}

		StartCoroutine (ShakeRoutine());
	}

	private IEnumerator ShakeRoutine() {
		yield return new WaitForSeconds (0.42f);
		float elapsed = 0.0f;
		while (elapsed < duration) {
			elapsed += Time.deltaTime;          
			float percentComplete = elapsed / duration;         
			// Full strength for the first three quarters, then fading linearly to zero: at 87.5
			// percent the damper is 1 minus 0.5, that is 0.5.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			float x = UnityEngine.Random.value * 2.0f - 1.0f;
			float y = UnityEngine.Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			// Only x and y are offset, each by a random value in [-1, 1] times the damped
			// magnitude.
			c.transform.localPosition = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

			yield return null;
		}
		c.transform.localPosition = originalCamPos;
	}
}
