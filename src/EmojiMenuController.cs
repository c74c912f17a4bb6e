/// <summary>
/// Holds only a nested enum with four emoji values.
/// </summary>
public class EmojiMenuController {
	public enum Emojis {
		Feliz,
		Triste,
		Enfadado,
		Sorprendido
	}
}
