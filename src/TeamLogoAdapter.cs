/*
 * Exposes the base class's SetLogo as a public Setup that takes a team id.
 */
using UnityEngine;

public class TeamLogoAdapter : MELTANIATeamLogo {
	public void Setup (int teamId) {
		SetLogo (teamId);
	}
}
