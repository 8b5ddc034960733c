using UnityEngine;

// Simple utility class to force unblock all levels in the progress
public class ForceUnblock : MonoBehaviour
{
    void Start()
    {
        // levelProgress must already be allocated here; Start runs after every Awake.
        for (int i = 0; i < ProgressController.levelProgress.Length; i++)
        {
            ProgressController.levelProgress[i] = true;
        }
    }
}
