using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameMaster : MonoBehaviour
{
    public int totalHealthBarLength;
    public GameObject[] totalEnemies;
    public FunctionScript functionScript;

    public int totalEnemiesInt;

    public float totalTime;
    public int totalTimeInt;


    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale carries over between scenes, and the one-second WaitForSeconds delays
        // below run on scaled time, so it must not be 0.
        Time.timeScale = 1;
        totalTimeInt = functionScript.totalTimeInt;
        totalEnemies = GameObject.FindGameObjectsWithTag("Enemy");
    }

    // Update is called once per frame
    void Update()
    {
        totalTimeInt = functionScript.totalTimeInt;
        // Only active objects tagged "Enemy" are found, so destroyed enemies drop out and none
        // left gives a count of 0.
        totalEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        totalEnemiesInt = totalEnemies.Length;

        // A win needs every enemy gone while the timer is still 1 or more.
        if (totalEnemiesInt < 1 && totalTimeInt > 0)
        {
            StartCoroutine(WaitForLevelComplete());
        }
        
        else if (totalEnemiesInt > 0 && totalTimeInt < 1)
        {
            totalTimeInt = 0;   //sets time to '0' int if the timer has gone below 1, so it never shows a negative value.
            StartCoroutine(WaitForGameOver());
        }
        
    }

    IEnumerator WaitForGameOver()
    {
        yield return new WaitForSeconds(1);     //to allow last alien to explode in gameplay for 1 second, when 'totalEnemiesInt' is '>0' and 'totalTimeInt' is '<1'.
        functionScript.isGameOver = true;
    }

    IEnumerator WaitForLevelComplete()
    {
        yield return new WaitForSeconds(1);            //to allow alien to explode in gameplay for 1 second, when 'totalEnemiesInt' is '<1' and 'totalTimeInt' is '>0'.
        functionScript.isLevelCompleted = true;
    }


}
