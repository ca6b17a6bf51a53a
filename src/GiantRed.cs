/*
 * Destroys eatable parts that touch it, with no size comparison. A player part needs the global
 * shield off and its Move to allow it; eating the player sets isGiant. In team mode, the split
 * state of the parent's first child decides the test: unsplit needs this part's Image enabled,
 * split needs the parent's child 1 active. An enemy part needs to be active, with canDestroy set
 * on its Enemy.
 */
using UnityEngine;

public class GiantRed : MonoBehaviour
{
	
	void Start()
	{

	}
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Eatable")
		{
			if(other.gameObject.transform.parent.name== "Player" && other.gameObject.transform.parent.GetComponent<Move>() != null)
            {
				if (GameManager.Instance.isTeam)
				{
                    
					if (!other.gameObject.transform.parent.transform.GetChild(0).GetComponent<StarCollision>().isSplit)
					{
						if (other.GetComponent<UnityEngine.UI.Image>().enabled && GameManager.Instance.isShield == false && other.gameObject.transform.parent.GetComponent<Move>().canDestroy == true)
						{
							GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
							GameManager.Instance.isGiant = true;
						}
					}
					else
					{
                        if (other.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf && GameManager.Instance.isShield == false && other.gameObject.transform.parent.GetComponent<Move>().canDestroy == true)
                        {
                            GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
                            GameManager.Instance.isGiant = true;
                        }

                    }
					   
				}
				else
				{
                    if (other.GetComponent<UnityEngine.UI.Image>().enabled && GameManager.Instance.isShield == false && other.gameObject.transform.parent.GetComponent<Move>().canDestroy == true)
                    {
                        GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
                        GameManager.Instance.isGiant = true;
                    }
                }
			}
            else
            {
				if(other.gameObject.transform.parent.GetComponent<Enemy>()!=null && other.gameObject.activeSelf==true && other.gameObject.transform.parent.GetComponent<Enemy>().canDestroy == true)
                {
					// isFromGiant is set before DestroyObj, so it is already true while the enemy
					// is being removed.
					other.gameObject.transform.parent.GetComponent<Enemy>().isFromGiant = true;
					GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
				}
            }
			
		}
	}
}
