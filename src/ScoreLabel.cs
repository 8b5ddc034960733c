using UnityEngine;

// The result of the level being played.
public class ScoreLabel : MonoBehaviour
{
    public static bool isWin;
}
