/// <summary>
/// The local side of a match; it adds nothing to Player beyond passing the team id.
/// </summary>
public class UserPlayer : Player {
	public UserPlayer (int teamID) : base (teamID) {
	}
}
