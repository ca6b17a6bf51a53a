/*
 * On start, counts slots under the first six children of MyContent whose first child is inactive,
 * skipping each group's last child and empty slots, and writes the total to this object's second
 * child's Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class OpenCount : MonoBehaviour
{
    public GameObject MyContent;
    int count;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < MyContent.transform.GetChild(i).transform.childCount-1; j++)
            {
                if (MyContent.transform.GetChild(i).transform.GetChild(j).transform.childCount == 0)
                {

                }else if (!MyContent.transform.GetChild(i).transform.GetChild(j).transform.GetChild(0).gameObject.activeSelf)
                {
                    count++;                    
                }
            }
        }
        gameObject.transform.GetChild(1).GetComponent<Text>().text =count.ToString();
    }

	private void Open()
    {
        
    }
	
}
