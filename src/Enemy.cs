/*
 * Moves an enemy inside a rectangle whose edges come from four scene marker objects, and switches
 * it between three modes when its trigger touches an object tagged Enemy. While wandering it
 * bounces off the edges and picks a new random diagonal every few seconds. A larger object, or any
 * object named Red, makes it flee. A smaller one makes it chase with a speed boost and its own
 * sphere collider off. A chase or flight ends after a random time in StartMove, or a flight ends
 * at a side or certain corners; a three-second rest held in isWait then blocks new reactions until
 * StopWait clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Play-area edges in local coordinates, read once in Start; every bounce test in FixedUpdate
    /// compares transform.localPosition against them.
    /// </summary>
    private float xMax;
    private float yMax;
    private float xMin;
    private float yMin;
    /// <summary>
    /// Current velocity per axis in units per second; FixedUpdate multiplies it by Time.deltaTime,
    /// and every assignment sets it to plus or minus velocidadMax as it stands at that moment.
    /// </summary>
    private float x=0,y=0;
    [SerializeField]
    public float velocidadMax = 0.05f;
    /// <summary>
    /// Seconds since the last bounce or direction pick; wandering compares it with DirTime.
    /// </summary>
    private float tiempo = 0;
    public bool isStop = false;
    /// <summary>
    /// Mode flags: takeAction sets one and clears the other, and the wander block in FixedUpdate
    /// runs only while both are false.
    /// </summary>
    public bool isEscape;
    public bool isAttack;
    /// <summary>
    /// Rest after a move; while true, takeAction starts nothing new. StopWait clears it three
    /// seconds after it is set.
    /// </summary>
    public bool isWait;
	/// <summary>
	/// Gate for trigger reactions on both sides of a contact; EnemyCollision turns it off on
	/// entering a SuperNova and back on when leaving.
	/// </summary>
	public bool canDestroy;
	public float wait;
	/// <summary>
	/// Object that started the current chase or flight. The mode blocks steer relative to its world
	/// position and do nothing while it is null. The wander block is also skipped then, so the
	/// enemy stands still until StartMove ends the mode.
	/// </summary>
	private GameObject OTEnemy;
    /// <summary>
    /// Length in seconds of the current chase or flight, passed to StartMove as its wait.
    /// </summary>
    private float Movtime;
    /// <summary>
    /// Wander interval before a new random diagonal; Start gives it 3 or 4, because the integer
    /// Random.Range excludes its upper bound.
    /// </summary>
    private float DirTime;
    /// <summary>
    /// Set to 1 when a move starts and back to 0 when it ends.
    /// </summary>
    public int count = 0;
   
    /// <summary>
    /// Set by GiantRed just before it passes this enemy to StartGame.DestroyObj.
    /// </summary>
    public bool isFromGiant = false;
    /// <summary>
    /// Points collected outside team mode; EnemyCollision adds GrowthRate plus 0.5 per pickup.
    /// </summary>
    public float Score;
    public bool isBonus;
    public bool isPlayer;
    /// <summary>
    /// Base speed saved in Start, so the chase boost can be undone.
    /// </summary>
    private float velocided;
    public GameObject[] Bounds;
    /// <summary>
    /// Extra speed added for the current chase.
    /// </summary>
    private float AtRan;
    
    void Start()
    {
        velocided = velocidadMax;
        // Each marker must exist under exactly this name, with these capitals, because
        // GameObject.Find returns null otherwise and .transform is read from it directly.
        xMax = GameObject.Find("Xmax").transform.localPosition.x;
        yMax = GameObject.Find("YMax").transform.localPosition.y;
        xMin = GameObject.Find("Xmin").transform.localPosition.x;
        yMin = GameObject.Find("YMin").transform.localPosition.y;
        // Starts moving up and to the right at base speed.
        x = velocidadMax;
        y = velocidadMax;
        DirTime = UnityEngine.Random.Range(3, 5);
    }
    /// <summary>
    /// TriggerAction is public, so the same checks can also run without a physics contact.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        TriggerAction(other);
        
    }
    /// <summary>
    /// Decides whether a contact goes on to takeAction, and a bonus never reacts. Both branches
    /// apply the same checks, except that team mode skips an object whose name equals this one's. A
    /// player counts only if it has a Move component, the global shield is off and both sides have
    /// canDestroy. Another Enemy needs both canDestroy flags. Anything else needs only this one's.
    /// </summary>
    public void TriggerAction(Collider other)
    {
        if (!isBonus)
        {
            if (GameManager.Instance.isTeam)
            {
                if (other.gameObject.name != gameObject.name)
                {
                    if (other.gameObject.name == "Player" && other.gameObject.GetComponent<Move>() != null)
                    {
                        if (!GameManager.Instance.isShield && other.GetComponent<Move>().canDestroy && canDestroy)
                        {
                            takeAction(other);
                        }
                    }
                    else
                    {
                        if (other.GetComponent<Enemy>() != null)
                        {
                            if (other.GetComponent<Enemy>().canDestroy && canDestroy)
                            {
                                takeAction(other);
                            }
                        }
                        else
                        {
                            if (canDestroy)
                            {
                                takeAction(other);
                            }
                        }
                    }
                }
            }
            else
            {
                if (other.gameObject.name == "Player" && other.gameObject.GetComponent<Move>() != null)
                {
                    if (!GameManager.Instance.isShield && other.GetComponent<Move>().canDestroy && canDestroy)
                    {
                        takeAction(other);
                    }
                }
                else
                {
                    if (other.GetComponent<Enemy>() != null)
                    {
                        if (other.GetComponent<Enemy>().canDestroy && canDestroy)
                        {
                            takeAction(other);
                        }
                    }
                    else
                    {
                        if (canDestroy)
                        {
                            takeAction(other);
                        }
                    }
                }
            }
        }
        
        
    }
    /// <summary>
    /// Only objects tagged Enemy start a move, and sizes are compared by localScale.x. With an own
    /// scale of 1.0, an object of 1.5 not named Red means flight, 0.5 means chase, and exactly 1.0
    /// means nothing. An object named Red means flight whatever its size.
    /// </summary>
    public void takeAction(Collider other)
    {
        
        if (other.gameObject.tag == "Enemy")
        {
            if (canDestroy)
            {
                OTEnemy = other.gameObject;
                if (other.gameObject.transform.localScale.x > gameObject.transform.localScale.x)
                {
                    if (other.name != "Red")
                    {
                        // The guard blocks only a second flight, so a chasing enemy can switch
                        // straight into flight here.
                        if (!isWait && !GameManager.Instance.isStop && !isEscape)
                        {
                            if (canDestroy)
                            {
                                tiempo = 0;
                                isEscape = true;
                                isAttack = false;
                                // Kinematic, so physics forces do not move the body while
                                // FixedUpdate writes its position by hand.
                                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                                // Integer overload: 3 to 7 seconds.
                                Movtime = UnityEngine.Random.Range(3, 8);
                                count = 1;
                                StopAllCoroutines();
                                CancelInvoke("StopWait");
                                StartCoroutine(StartMove(other, Movtime));
                            }

                        }
                    }


                }
                else if (other.transform.localScale.x < gameObject.transform.localScale.x)
                {
                    if (other.name != "Red")
                    {
                        // Likewise only a second chase is blocked, so a fleeing enemy can turn to
                        // chase.
                        if (!isWait && !GameManager.Instance.isStop && !isAttack)
                        {
                            if (canDestroy)
                            {
                                tiempo = 0;
                                isAttack = true;
                                isEscape = false;
                                // Float overload, so any boost from 10 to 30. With the default
                                // base of 0.05, the chase runs at about 10.05 to 30.05 units per
                                // second per axis.
                                AtRan = UnityEngine.Random.Range(10f, 30f);
                                velocidadMax = velocidadMax + AtRan;
                                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                                // Integer overload: 5 to 7 seconds.
                                Movtime = UnityEngine.Random.Range(5, 8);
                                count = 1;
                                // The collider stays off for the whole chase; FixedUpdate turns it
                                // back on once neither mode is set.
                                gameObject.GetComponent<SphereCollider>().enabled = false;
                                StopAllCoroutines();
                                CancelInvoke("StopWait");
                                StartCoroutine(StartMove(other, Movtime));
                            }

                        }
                    }
                }
                // Checked after the size branches, which both skip Red, so Red is handled only
                // here, whatever its scale.
                if (other.name == "Red")
                {
                    if (!isWait && !GameManager.Instance.isStop && !isEscape)
                    {
                        if (canDestroy)
                        {
                            tiempo = 0;
                            isEscape = true;
                            isAttack = false;
                            gameObject.GetComponent<Rigidbody>().isKinematic = true;
                            Movtime = UnityEngine.Random.Range(3, 8);
                            count = 1;
                            StopAllCoroutines();
                            CancelInvoke("StopWait");
                            StartCoroutine(StartMove(other, Movtime));
                        }

                    }
                }
            }
        }
    }
    //AI WORK

    // Each new move stops the one before and its pending rest, so the end of an old move never
    // cuts a new one short.
    IEnumerator StartMove(Collider other, float WaitTime)
    {
        // Every chase or flight not ended earlier by an edge ends here; clearing the flags is
        // harmless if an edge already cleared them.
        yield return new WaitForSeconds(WaitTime);
        onTriggerExit();
        gameObject.GetComponent<SphereCollider>().enabled = true;
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        isAttack = false;
        isEscape = false;
        // A Red encounter ends without the three-second rest, so the enemy can react again at
        // once.
        if (other.gameObject.name != "Red")
        {
            isWait = true;
            Invoke("StopWait", 3);
        }
    }
    /// <summary>
    /// Runs wander, flight and chase in that order, then restores speed and collider.
    /// Time.deltaTime here equals the fixed step, so a speed of 0.05 with a 0.02 step moves each
    /// axis 0.001 units per call.
    /// </summary>
    private void FixedUpdate()
    {

        if (!isEscape && !isAttack && !GameManager.Instance.isStop)
        {
            tiempo += Time.deltaTime;
            // Side edges flip only x, and only while y is strictly between the bounds. At a corner
            // neither this test nor the top and bottom test holds, so the corner checks below set
            // both components.
            if (transform.localPosition.x >= xMax && transform.localPosition.y < yMax && transform.localPosition.y > yMin)
            {
                x = -velocidadMax;
                // Each bounce resets tiempo, so a direction pick waits a full DirTime after the
                // last bounce.
                tiempo = 0.0f;
            }

            else if (transform.localPosition.x <= xMin && transform.localPosition.y < yMax && transform.localPosition.y > yMin)
            {
                x = velocidadMax;
                tiempo = 0.0f;
            }

            if (transform.localPosition.y >= yMax && transform.localPosition.x < xMax && transform.localPosition.x > xMin)
            {
                y = -velocidadMax;
                tiempo = 0.0f;
            }

            else if (transform.localPosition.y <= yMin && transform.localPosition.x < xMax && transform.localPosition.x > xMin)
            {
                y = velocidadMax;
                tiempo = 0.0f;
            }


            // Corner checks point the velocity diagonally back inside; at or past the top-right
            // corner, both components become negative.
            if (transform.localPosition.x >= xMax && transform.localPosition.y >= yMax)
            {
                y = -velocidadMax;
                x = -velocidadMax;
                tiempo = 0.0f;
            }

            if (transform.localPosition.x >= xMax && transform.localPosition.y <= yMin)
            {
                y = velocidadMax;
                x = -velocidadMax;
                tiempo = 0.0f;
            }


            if (transform.localPosition.x <= xMin && transform.localPosition.y <= yMin)
            {
                y = velocidadMax;
                x = velocidadMax;
                tiempo = 0.0f;
            }

            if (transform.localPosition.x <= xMin && transform.localPosition.y >= yMax)
            {
                y = -velocidadMax;
                x = velocidadMax;
                tiempo = 0.0f;
            }


            // After DirTime seconds with no bounce, a new random diagonal is chosen, and the next
            // interval is 2 or 3 seconds.
            if (tiempo > DirTime)
            {
                DirTime = UnityEngine.Random.Range(2, 4);
                // Integer Random.Range excludes the upper bound, so direction is 0..14 and the
                // value 15 in the first test never occurs; 3, 7 and 11 give the up-right diagonal.
                int direction = UnityEngine.Random.Range(0, 15);
                if (direction == 3 || direction == 7 || direction == 11 || direction == 15)
                {
                    x = velocidadMax;
                    y = velocidadMax;
                }
                else if (direction == 0 || direction == 4 || direction == 8 || direction == 12)
                {
                    x = -velocidadMax;
                    y = -velocidadMax;
                }
                else if (direction == 1 || direction == 5 || direction == 9 || direction == 13)
                {
                    x = -velocidadMax;
                    y = velocidadMax;
                }
                else if (direction == 2 || direction == 6 || direction == 10 || direction == 14)
                {
                    x = velocidadMax;
                    y = -velocidadMax;
                }
                tiempo = 0.0f;
            }
            // z is kept, so movement stays in the local x-y plane.
            transform.localPosition = new Vector3(transform.localPosition.x + x * Time.deltaTime, transform.localPosition.y + y * Time.deltaTime, transform.localPosition.z);
        }

        // Flight steers by world positions, while its edge checks use local positions.
        if (isEscape)
        {
            if (OTEnemy != null && !GameManager.Instance.isStop)
            {
                tiempo += Time.deltaTime;
                // If the other object is to the left, x becomes positive, pointing away from it.
                if (OTEnemy.transform.position.x < gameObject.transform.position.x)
                {
                    x = velocidadMax;
                    tiempo = 0.0f;

                }
                else
                {
                    x = -velocidadMax;
                    tiempo = 0.0f;


                }
                if (OTEnemy.transform.position.y < gameObject.transform.position.y)
                {
                    // For an object named Red the vertical sign is reversed, so only the
                    // horizontal part points away; Red below gives negative y.
                    if (OTEnemy.name == "Red")
                    {
                        y = -velocidadMax;
                    }
                    else
                    {
                        y = velocidadMax;
                    }
                }
                else
                {
                    if (OTEnemy.name == "Red")
                    {
                        y = velocidadMax;
                    }
                    else
                    {
                        y = -velocidadMax;
                    }
                }
                // Reaching the left or right side, or the top-right, bottom-left or top-left
                // corner, ends the flight at once and starts the rest. The top and bottom edges
                // and the bottom-right corner only reflect y, and the flight goes on.
                if (transform.localPosition.x >= xMax && transform.localPosition.y < yMax && transform.localPosition.y > yMin)
                {
                    x = -velocidadMax;
					gameObject.GetComponent<SphereCollider>().enabled = true;
					isAttack = false;
                    isEscape = false;
                    isWait = true;
					Invoke("StopWait", 3);
                    tiempo = 0.0f;
                }

                else if (transform.localPosition.x <= xMin && transform.localPosition.y < yMax && transform.localPosition.y > yMin)
                {
                    x = velocidadMax;
                    gameObject.GetComponent<SphereCollider>().enabled = true;
                    isAttack = false;
                    isEscape = false;
                    isWait = true;
                    Invoke("StopWait", 3);
                    tiempo = 0.0f;
                }

                if (transform.localPosition.y >= yMax && transform.localPosition.x < xMax && transform.localPosition.x > xMin)
                {
                    y = -velocidadMax;
                    tiempo = 0.0f;
                }

                else if (transform.localPosition.y <= yMin && transform.localPosition.x < xMax && transform.localPosition.x > xMin)
                {
                    y = velocidadMax;
                    tiempo = 0.0f;
                }


                if (transform.localPosition.x >= xMax && transform.localPosition.y >= yMax)
                {
                    y = -velocidadMax;
                    x = -velocidadMax;
                    gameObject.GetComponent<SphereCollider>().enabled = true;
                    isAttack = false;
                    isEscape = false;
                    isWait = true;
					Invoke("StopWait", 3);
                    tiempo = 0.0f;
                }

                if (transform.localPosition.x >= xMax && transform.localPosition.y <= yMin)
                {
                    y = velocidadMax;
                    x = -velocidadMax;
                    tiempo = 0.0f;
                }


                if (transform.localPosition.x <= xMin && transform.localPosition.y <= yMin)
                {
                    y = velocidadMax;
                    x = velocidadMax;
                    gameObject.GetComponent<SphereCollider>().enabled = true;
                    isAttack = false;
                    isEscape = false;
                    isWait = true;
                    Invoke("StopWait", 3);
                    tiempo = 0.0f;
                }

                if (transform.localPosition.x <= xMin && transform.localPosition.y >= yMax)
                {
                    y = -velocidadMax;
                    x = velocidadMax;
                    gameObject.GetComponent<SphereCollider>().enabled = true;
                    isAttack = false;
                    isEscape = false;
                    isWait = true;
                    Invoke("StopWait", 3);
                    tiempo = 0.0f;
                }
                if (tiempo > Movtime)
                {
                    int direction = UnityEngine.Random.Range(0, 15);
                    if (direction == 3 || direction == 7 || direction == 11 || direction == 15)
                    {
                        x = velocidadMax;
                        y = velocidadMax;
                    }
                    else if (direction == 0 || direction == 4 || direction == 8 || direction == 12)
                    {
                        x = -velocidadMax;
                        y = -velocidadMax;
                    }
                    else if (direction == 1 || direction == 5 || direction == 9 || direction == 13)
                    {
                        x = -velocidadMax;
                        y = velocidadMax;
                    }
                    else if (direction == 2 || direction == 6 || direction == 10 || direction == 14)
                    {
                        x = velocidadMax;
                        y = -velocidadMax;
                    }
                    tiempo = 0.0f;
                    count = 0;
                    isWait = true;
                    isEscape = false;
                    Invoke("StopWait", 3);
                }



                transform.localPosition = new Vector3(transform.localPosition.x + x * Time.deltaTime, transform.localPosition.y + y * Time.deltaTime, transform.localPosition.z);
            }
        }


        // Chase steers both axes toward OTEnemy each step. The bound checks after it override the
        // chase direction on any axis that is at or past an edge.
        if (isAttack)
        {
            if (OTEnemy != null && !GameManager.Instance.isStop)
            {
                tiempo += Time.deltaTime;

                if (OTEnemy.transform.position.x < gameObject.transform.position.x)
                {
                    x = -velocidadMax;
                    if (OTEnemy.transform.position.y < gameObject.transform.position.y)
                    {
                        y = -velocidadMax;
                    }
                    else
                    {
                        y = velocidadMax;
                    }
                    tiempo = 0.0f;

                }
                else
                {
                    x = velocidadMax;
                    if (OTEnemy.transform.position.y < gameObject.transform.position.y)
                    {
                        y = -velocidadMax;
                    }
                    else
                    {
                        y = velocidadMax;
                    }
                    tiempo = 0.0f;

                }
                // Unlike wandering, these tests have no strict inner range, so at a corner each
                // axis is reflected on its own.
                if (transform.localPosition.x >= xMax)
                {
                    x = -velocidadMax;
                    tiempo = 0.0f;
                }

                if (transform.localPosition.x <= xMin)
                {
                    x = velocidadMax;
                    tiempo = 0.0f;
                }

                if (transform.localPosition.y >= yMax)
                {
                    y = -velocidadMax;
                    tiempo = 0.0f;
                }

                if (transform.localPosition.y <= yMin)
                {
                    y = velocidadMax;
                    tiempo = 0.0f;
                }



                if (tiempo > Movtime)
                {
                    int direction = UnityEngine.Random.Range(0, 15);
                    if (direction == 3 || direction == 7 || direction == 11 || direction == 15)
                    {
                        x = velocidadMax;
                        y = velocidadMax;
                    }
                    else if (direction == 0 || direction == 4 || direction == 8 || direction == 12)
                    {
                        x = -velocidadMax;
                        y = -velocidadMax;
                    }
                    else if (direction == 1 || direction == 5 || direction == 9 || direction == 13)
                    {
                        x = -velocidadMax;
                        y = velocidadMax;
                    }
                    else if (direction == 2 || direction == 6 || direction == 10 || direction == 14)
                    {
                        x = velocidadMax;
                        y = -velocidadMax;
                    }
                    tiempo = 0.0f;
                    count = 0;
                    isWait = true;
                    isAttack = false;
                    Invoke("StopWait", 3);
                }



                transform.localPosition = new Vector3(transform.localPosition.x + x * Time.deltaTime, transform.localPosition.y + y * Time.deltaTime, transform.localPosition.z);
            }

        }
        // Runs on every step with neither mode set, including all of wandering, so base speed and
        // the sphere collider return as soon as a chase ends. x and y keep their boosted size
        // until the next bounce or direction pick rewrites them.
        if (!isAttack)
        {
            if (!isEscape)
            {
                gameObject.GetComponent<SphereCollider>().enabled = true;
                velocidadMax = velocided;
                
            }
            
        }

    }




    /// <summary>
    /// Called through Invoke three seconds after a rest begins; besides isWait, it clears both mode
    /// flags, count and isPlayer.
    /// </summary>
    public void StopWait()
    {
        isAttack = false;
        isEscape = false;
        isWait = false;
        count = 0;
        isWait = false;
        isPlayer = false;
    }
    public void onTriggerExit()
    {
    }
}
