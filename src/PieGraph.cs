using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws player, team 1 and team 2 scores as stacked radial-fill wedges, one child Image per score.
/// </summary>
public class PieGraph : MonoBehaviour
{

    float[] scores;
    public Color[] wedgeColor;
    public Image wedgePrefabe;
    // Start is called before the first frame update
    void Start()
    {
        scores = new float[3];
        scores.SetValue(GameManager.Instance.PlayerScore,0);
        scores.SetValue(GameManager.Instance.Team1Score, 1);
        scores.SetValue(GameManager.Instance.Team2Score, 2);
    }

    public void MakeGraph() { 
    
        float total= 0f;
        float lastRot = 0f;
        for(int i = 0; i < scores.Length; i++) {

            total += scores[i];
        }

        // The last child is skipped, so there must be exactly one more child than scores (4). When
        // all scores are 0, every wedge is empty.
        for (int i = 0; i < this.gameObject.transform.childCount-1; i++) {



            this.gameObject.transform.GetChild(i).GetComponent<Image>().fillAmount = total > 0f ? (scores[i] / total) : 0f;
            this.gameObject.transform.GetChild(i).
                GetComponent<Image>().transform.rotation = Quaternion.Euler(0f, 0f, lastRot);
            // Each wedge starts where the previous one ended, for example fills of 0.5 and 0.25
            // give rotations of 0° and -180°.
            lastRot -= (this.gameObject.transform.GetChild(i).GetComponent<Image>().fillAmount * 360f);
        }
    
    }


    // Update is called once per frame
    void Update()
    {

        // Refreshed every frame so the graph follows live scores.
        scores.SetValue(GameManager.Instance.PlayerScore, 0);
        scores.SetValue(GameManager.Instance.Team1Score, 1);
        scores.SetValue(GameManager.Instance.Team2Score, 2);

        MakeGraph();
    }
}
