using UnityEngine;

// Keeps which levels are open: one entry a level from scene 3 to 9; false is locked.
public class ProgressController : MonoBehaviour
{
    public static bool[] levelProgress;

    void Awake()
    {
        if (levelProgress == null)
        {
            levelProgress = new bool[7];
        }
    }
}
