using UnityEngine;

// The gaze pointer's fill, from 0 (empty) to 1 (full), set by the gaze buttons.
public class GazePointerFiller : MonoBehaviour
{
    public static GazePointerFiller instance;
    public float fillingInfo;

    void Awake()
    {
        instance = this;
    }

    public void ForceEmpty()
    {
        fillingInfo = 0f;
    }
}
