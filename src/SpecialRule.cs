/// <summary>
/// NONE is 0, so a default value means no rule; the rest are 1 to 3.
/// </summary>
public enum SpecialRule {
	NONE = 0,
	FAST_MATCH,
	BLOCK_MATCH,
	BONUS_MATCH
}
