/*
 * Static instance set on Awake; LoadLevel passes the index on to Application.
 */
using UnityEngine;

public class LevelsLoader : MonoBehaviour
{
    public static LevelsLoader instance;

    void Awake()
    {
        instance = this;
    }

    public void LoadLevel(int index)
    {
        Application.LoadLevel(index);
    }
}
