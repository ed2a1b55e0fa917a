/*
 * Holds the pet's type and name, preset to 1 and the default name, behind two getters.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	// 0 means no player yet.
	public int playerType = 1;
	public string playerName = Define.DEFAULT_PLAYER_NAME;

	public int GetPlayerType()
	{
		return this.playerType;
	}

	public string GetPlayerName()
	{
		return this.playerName;
	}
}
