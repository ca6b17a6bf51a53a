/*
 * Holds one item's required count, id, reward id and reward kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class VidClick : MonoBehaviour
{
    public int total;
    public int id;
    public int RewId;
    public string Reward;
}
