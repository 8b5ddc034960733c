using UnityEngine;

// The chosen ship, counted from 0 like VRModeEvent's ids.
public class VRButtonEvents : MonoBehaviour
{
    public static int currentId;
}
