using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] level1;
    public GameObject[] level2;
    public GameObject[] level3;
    public GameObject[] level4;
    public GameObject[] level5;
    public GameObject[] level6;

    // Start is called before the first frame update
    void Start()
    {
        

        // Reset because timeScale persists across scene loads.
        Time.timeScale = 1;

        // GetInt returns 0 when the key is unset, so an unset key or a value outside 1 to 6 shows
        // no description.
        if (PlayerPrefs.GetInt("LevelDescription") == 1) //if 'LevelDescription' is is 1 then display the description for level 1, and so on.
        {
            // Each level array needs at least one element, or [0] throws.
            level1[0].SetActive(true);      //the number in [0] means, first item in that array.
        }

        else if (PlayerPrefs.GetInt("LevelDescription") == 2) 
        {
            level2[0].SetActive(true);
        }

        else if (PlayerPrefs.GetInt("LevelDescription") == 3)
        {
            level3[0].SetActive(true);
        }

        else if (PlayerPrefs.GetInt("LevelDescription") == 4)
        {
            level4[0].SetActive(true);
        }

        else if (PlayerPrefs.GetInt("LevelDescription") == 5)
        {
            level5[0].SetActive(true);
        }

        else if (PlayerPrefs.GetInt("LevelDescription") == 6)
        {
            level6[0].SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
