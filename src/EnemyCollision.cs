/*
 * Handles pickups for the object MyPar, whose Enemy component holds the flags this script reads
 * and writes. Stars, bonuses, smaller enemies and, through PlayerCheck, a smaller player are eaten
 * and removed through StartGame.DestroyObj on the object named Canvas. Each pickup adds GrowthRate
 * plus 0.5 points, and every target-th pickup grows MyPar. A Split contact swaps MyPar's first two
 * children for 30 seconds, and SuperNova contacts turn the Enemy's canDestroy off and back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCollision : MonoBehaviour
{

	public GameObject Star;
	public GameObject MyPar;
	public GameObject Shield;
	private float xMax;
	private float yMax;
	private float xMin;
	private float yMin;
	private float r, g, b;
	public float GrowthRate;
	public float additionInGrowth;
	public float MaxSize;
	public int MultipleFactor;
	/// <summary>
	/// Pickup counter, and the count that triggers the next growth. When current reaches target, it
	/// resets and target grows by MultipleFactor. With MultipleFactor 2, MyPar grows on pickups 3,
	/// 8 and 15.
	/// </summary>
	private int current;
	private int target = 3;
	public bool isSplit;
	public GameObject[] Bound;
	
	void Start()
	{
		// Float overload, so any value from 0.1 to 0.2; it is both the growth step and the extra
		// part of every score.
		GrowthRate = UnityEngine.Random.Range(0.1f, 0.2f);
		xMax = GameObject.Find("Xmax").transform.localPosition.x;
		yMax = GameObject.Find("YMax").transform.localPosition.y;
		xMin = GameObject.Find("Xmin").transform.localPosition.x;
		yMin = GameObject.Find("YMin").transform.localPosition.y;
	}
	void OnTriggerEnter(Collider other)
	{

		
        if (GameManager.Instance.isTeam)
        {
			// Team mode skips contacts whose parent has MyPar's name. other.transform.parent is
			// read directly, so every collider met here must have a parent.
			if (other.gameObject.transform.parent.name != MyPar.name&&other.tag!="Split"&& MyPar.GetComponent<Enemy>().canDestroy)
			{
				takeAction(other);
			}
			// isSplit keeps a second Split contact from scheduling another Rejoin while one is
			// pending.
			if (other.tag == "Split"&&!isSplit)
            {
				MyPar.transform.GetChild(1).gameObject.SetActive(true);
				MyPar.transform.GetChild(0).GetComponent<Image>().enabled = false;
				 isSplit = true;
				Invoke("Rejoin", 30);
			}
        }
        else
        {
			if (MyPar.GetComponent<Enemy>().canDestroy)
			{
				takeAction(other);
			}
        }
        
	}
	/// <summary>
	/// Runs 30 seconds after a split: child 1 is hidden and child 0's Image is shown again.
	/// </summary>
	public void Rejoin()
	{
		MyPar.transform.GetChild(1).gameObject.SetActive(false);
		MyPar.transform.GetChild(0).GetComponent<Image>().enabled = true;
		isSplit = false;
	}
	/// <summary>
	/// Adds GrowthRate to the x and y scale while x is below MaxSize, and sets z to 1. From scale 2
	/// up, GrowthRate itself rises by additionInGrowth each time. With rate 0.15, addition 0.05 and
	/// scale 2.0, the rate becomes 0.2 and the scale 2.2. Only the old size is checked, so the last
	/// step can pass MaxSize.
	/// </summary>
	void IncreaseSize()
	{
		if (MyPar.transform.localScale.x < MaxSize)
		{
			if (MyPar.transform.localScale.x >= 2.0)
			{
				GrowthRate = GrowthRate + additionInGrowth;
			}
			MyPar.transform.localScale = new Vector3(MyPar.transform.localScale.x + GrowthRate, MyPar.transform.localScale.y + GrowthRate, 1);
		}
	}
	public void takeAction(Collider other)
	{
        // A star counts only while its Image is enabled, the game is not stopped and this body's
        // Shield object is inactive.
        if (other.tag == "Star" && GameManager.Instance.isStop==false && other.gameObject.GetComponent<Image>().enabled && Shield.activeSelf==false)
        {

            current=current+1;
            if(current == target)
            {
                current = 0;
				target=target+ MultipleFactor;
                IncreaseSize();
            }
			// A pickup scores GrowthRate + 0.5, so 0.65 with a rate of 0.15. In team mode, the
			// parent's name picks Team1Score or Team2Score, and any other name goes to
			// PlayerScore.
			if (GameManager.Instance.isTeam)
			{
				if (MyPar.name == "Team1")
				{
					
					GameManager.Instance.Team1Score = GameManager.Instance.Team1Score + GrowthRate+ 0.5f;
				}
				else if (MyPar.name == "Team2")
				{
					
					GameManager.Instance.Team2Score = GameManager.Instance.Team2Score + GrowthRate+ 0.5f;
				}
                else
                {
					
					GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
				}
			}
            else
            {
				MyPar.GetComponent<Enemy>().Score = MyPar.GetComponent<Enemy>().Score + GrowthRate + 0.5f;
			}
			
			

        }
		else if (other.tag == "Eatable" && GameManager.Instance.isStop==false && Shield.activeSelf == false)
		{
            // Player parts go through PlayerCheck. In team mode, a split player is tested by
            // whether its parent's child 1 is active, not by this part's Image.
            if (other.gameObject.transform.parent.name == "Player" && other.gameObject.transform.parent.GetComponent<Move>() != null)
            {
                    if (GameManager.Instance.isTeam)
                    {
                       
                         if (other.GetComponent<StarCollision>().isSplit)
                        {
                            if (other.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf)
                            {
                                PlayerCheck(other);
                            }
                        }
                        else
                        {
                            if (other.gameObject.GetComponent<Image>().enabled)
                            {
                                PlayerCheck(other);
                            }
                        }

                    }
                    else
                    {
                        if (other.gameObject.GetComponent<Image>().enabled)
                        {
                            PlayerCheck(other);
                        }
                    }
            }
            else
            {
                // An enemy is eaten only if its parent is smaller in localScale.x than this
                // object's parent, has canDestroy and is active.
                if (other.transform.parent.gameObject.transform.localScale.x < gameObject.transform.parent.gameObject.transform.localScale.x && other.gameObject.transform.parent.GetComponent<Enemy>().canDestroy == true && other.gameObject.transform.parent.gameObject.activeSelf)
                {
                    current=current+1;
                    if(current == target && Shield.activeSelf==false)
                    {
                        IncreaseSize();
                        current = 0;
                        target =target+ MultipleFactor;
                    }
                    
                    // Clears MyPar's chase flag and rest, so it can react again at once.
                    MyPar.GetComponent<Enemy>().isAttack = false;
                    MyPar.GetComponent<Enemy>().isWait = false;
                    MyPar.GetComponent<Enemy>().count = 0;
                    MyPar.GetComponent<Enemy>().canDestroy = true;
                    // The touched collider and its parent's sphere collider are switched off
                    // before DestroyObj, so the object raises no further triggers while being
                    // removed.
                    other.enabled = false;
                    other.transform.gameObject.transform.parent.GetComponent<SphereCollider>().enabled = false;
                    GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
					if (GameManager.Instance.isTeam)
					{
						if (MyPar.name == "Team1")
						{
							
							GameManager.Instance.Team1Score = GameManager.Instance.Team1Score + GrowthRate + 0.5f;
						}
						else if (MyPar.name == "Team2")
						{
							
							GameManager.Instance.Team2Score = GameManager.Instance.Team2Score + GrowthRate + 0.5f;
						}
						else
						{
							
							GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
						}
					}
					else
					{
						MyPar.GetComponent<Enemy>().Score = MyPar.GetComponent<Enemy>().Score + GrowthRate + 0.5f;
					}
					
					

				}

			}


		}
		else if (other.tag == "Bonus" && GameManager.Instance.isStop == false && other.gameObject.activeSelf == true && Shield.activeSelf==false)
        {
			
			
					// A bonus object itself is destroyed, not its parent.
					current = current + 1;
					if (current == target)
					{
						IncreaseSize();
						current = 0;
						target = target + MultipleFactor;
					}
					if (GameManager.Instance.isTeam)
					{
						if (MyPar.name == "Team1")
						{
							
							GameManager.Instance.Team1Score = GameManager.Instance.Team1Score + GrowthRate+ 0.5f;
						}
						else if (MyPar.name == "Team2")
						{
							
							GameManager.Instance.Team2Score = GameManager.Instance.Team2Score + GrowthRate+ 0.5f;
						}
						else
						{
							
							GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
						}
					}
					else
					{
						MyPar.GetComponent<Enemy>().Score = MyPar.GetComponent<Enemy>().Score + GrowthRate + 0.5f;
					}

					GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject);
		}




		// Checked separately from the pickup branches, so a SuperNova contact turns canDestroy off
		// whatever else happened; OnTriggerExit turns it back on.
		if (other.tag == "SuperNova")
            {
			MyPar.GetComponent<Enemy>().canDestroy = false;
		}
		
		
		
	}
	void OnTriggerExit(Collider other)
	{
		if(other.tag== "SuperNova")
        {
			MyPar.GetComponent<Enemy>().canDestroy = true;
		}
	}

	/// <summary>
	/// Eats the player when the global shield is off, its Move allows it and its parent is smaller
	/// than this object's parent. It then counts, removes and scores just as for an eaten enemy.
	/// </summary>
	public void PlayerCheck(Collider other)
    {
		if (GameManager.Instance.isShield == false && other.gameObject.transform.parent.GetComponent<Move>().canDestroy == true)
		{
			if (other.transform.parent.gameObject.transform.localScale.x < gameObject.transform.parent.gameObject.transform.localScale.x)
			{
				
					current = current + 1;
					if (current == target)
					{
						IncreaseSize();
						current = 0;
						target = target + MultipleFactor;
					}
					MyPar.GetComponent<Enemy>().isAttack = false;
					MyPar.GetComponent<Enemy>().isWait = false;
					other.enabled = false;
					other.transform.gameObject.transform.parent.GetComponent<SphereCollider>().enabled = false;
					GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
					if (GameManager.Instance.isTeam)
					{
						if (MyPar.name == "Team1")
						{
							
							GameManager.Instance.Team1Score = GameManager.Instance.Team1Score + GrowthRate + 0.5f;
						}
						else if (MyPar.name == "Team2")
						{
							
							GameManager.Instance.Team2Score = GameManager.Instance.Team2Score + GrowthRate + 0.5f;
						}
						else
						{
							
							GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
						}
					}
					else
					{
						MyPar.GetComponent<Enemy>().Score = MyPar.GetComponent<Enemy>().Score + GrowthRate + 0.5f;
					}

				}
			}
	}
}
