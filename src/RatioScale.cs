using UnityEngine;

/// <summary>
/// This script modifies the actual object's scale if the aspect ratio of the main
/// camara changes. You have to specify the scale value for both main aspect ratios.
/// </summary>
[ExecuteInEditMode]
public class RatioScale : AbstractRatio {
    // Public fields
    public float scale16_9 = 1f;
    public float scale4_3 = 1f;

	// Abstract methods from AbstractRatio
	protected override void ApplyNewValues() {
		// One interpolated value drives all three axes, so the scale always stays uniform.
		// Extrapolation can reach zero or go negative on extreme aspects.
		float newVal = GetNewValue(scale16_9, scale4_3);
		transform.localScale = new Vector3(newVal, newVal, newVal);
	}
}
