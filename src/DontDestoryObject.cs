/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of every later
 * copy.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour
{
    private static DontDestoryObject _instance;
    void Awake()
    {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }
            else
            {
                if (this != _instance)
                {
                    Destroy(this.gameObject);
                }
            }
    }
}
