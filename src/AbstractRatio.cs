using UnityEngine;

/// <summary>
/// Common abstract class for storing common methods for ratio position/scale
/// </summary>
public abstract class AbstractRatio : MonoBehaviour {
	/// <summary>
	/// Camera.aspect is width divided by height, so these are portrait ratios: 0.5625 and 0.75, a
	/// difference of 0.1875.
	/// </summary>
	protected const float aspect16_9 = 9f / 16f;
	protected const float aspect4_3 = 3f / 4f;
	protected const float aspectdiff = aspect4_3 - aspect16_9;
	//Once the widget's been placed, call this method to re-position it
	protected abstract void ApplyNewValues();

	void Start() {
		// Applied once at Start only, so a later change of aspect is not picked up until the
		// component restarts.
		ApplyNewValues();
	}

	float CalculateActualRatio() {
		// The result is 0 at 9:16 and 1 at 3:4. Example: aspect 0.6667 (2:3) gives about 0.556.
		return (Camera.main.aspect - aspect16_9) / aspectdiff;
	}

    protected float GetNewValue(float from, float to) {
		// Unclamped, so screens narrower than 9:16 or wider than 3:4 extrapolate past both
		// endpoints rather than stopping at them.
		return Mathf.LerpUnclamped(from, to, CalculateActualRatio());
    }
}
