using UnityEngine;

// The level's script: counts the level's time down, and holds the verdict that GameMaster sets.
public class FunctionScript : MonoBehaviour
{
    public float totalTime;         // the seconds left, set on the component to the level's time
    public int totalTimeInt;        // the whole seconds left
    public bool isGameOver;
    public bool isLevelCompleted;

    // Awake runs before any Start, so GameMaster.Start reads the level's time.
    void Awake()
    {
        totalTimeInt = (int)totalTime;
    }

    void Update()
    {
        totalTime -= Time.deltaTime;
        totalTimeInt = (int)totalTime;
    }
}
