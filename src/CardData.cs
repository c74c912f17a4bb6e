/// <summary>
/// Holds card stats and a copy count; Copy returns a shallow clone with equal values.
/// </summary>
public class CardData {
	public int Id;
	public string Name;
	public int Rarity;
	public int Top;
	public int Bottom;
	public int Left;
	public int Right;
	public int copies;

	public CardData Copy () {
		return (CardData)MemberwiseClone();
	}

	public void ReduceCounter () {
		copies--;
	}
}
