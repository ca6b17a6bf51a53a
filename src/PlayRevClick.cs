/*
 * Inspector data for a reward button: flags, an Id and a Reward kind.
 */
using UnityEngine;

public class PlayRevClick : MonoBehaviour
{

    public bool play;
    public bool Win;
    public bool contWin;
    public bool GlaxyOpen;
    public bool EatEnemy;
    public bool Time;

    public int Id;
    public string Reward;
}
