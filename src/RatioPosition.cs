using UnityEngine;

/// <summary>
/// This script changes the RectTransform's anchoredPosition value to suit
/// a X:X ratio. Obviously you have to specify the position for both X ratios.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
public class RatioPosition : AbstractRatio {
    // Public fields
    public Vector2 position16_9;
    public Vector2 position4_3;

	// Abstract methods from AbstractRatio
	protected override void ApplyNewValues() {
		// Example: x from 0 at 9:16 to 100 at 3:4, on a 2:3 screen, gives about 55.6.
		float newXVal = GetNewValue(position16_9.x, position4_3.x);
		float newYVal = GetNewValue(position16_9.y, position4_3.y);

		// The RequireComponent attribute guarantees this lookup finds a RectTransform.
		RectTransform curRect = GetComponent<RectTransform>();
		curRect.anchoredPosition = new Vector2(newXVal, newYVal);
	}
}
