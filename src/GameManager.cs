/*
 * Holds game-wide state in one lazily created object that all scripts share through Instance: mode
 * flags such as isTeam, isStop and isShield, and the team and player scores.
 */
using UnityEngine;

public class GameManager
{
	public int Current;
	 private static GameManager instance;
	public int Dcount;
    public int GlaxyId;
    public int SkinId;
    public int vid_Id;
    public int PackId;
    public int RateCount;
    public int Target = 3;
    public int MainCount;
    public bool isTeam;
    public bool isShield;
    public bool isGiant;
    public bool isMute;
    public bool isFromGamePlay;
    public bool isStop;
    public bool isMusicOff;
    public bool isGemsRew;
    public bool isIAP2;
    public bool isSucssesful;
    public float Team1Score;
    public float Team2Score;
    public float PlayerScore;
    public float MyPlayerScore;
    public string EnteredName = "You";
    private GameManager()
    {

    }
    /// <summary>
    /// Created on first access; the private constructor leaves this the only way to get one.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
    

    /// <summary>
    /// Resets per-match fields. isMute, isMusicOff, MainCount, RateCount, EnteredName and
    /// MyPlayerScore are left as they are.
    /// </summary>
    public void ResestAll()
    {
        Target = 3;
        Current = 0;
        Dcount = 0;
        Team1Score = 0;
        Team2Score = 0;
        PlayerScore = 0;
        GlaxyId = 0;
        SkinId = 0;
        isTeam = false;
        isShield = false;
        isGiant = false;
        isFromGamePlay = false;
        PackId = 0;
        vid_Id = 0;
        isStop = false;
    }
}
