/*
 * Serializable record of one leaderboard row: name, score and size.
 */
using UnityEngine;
[System.Serializable]
public class LeaderBoardData {

	public string Name;
	public float Score;
	public float Size;

}
