using UnityEngine;
using UnityEngine.UI;

// Shows a message to the player on the Text beside it.
public class TwitterMessagePosted : MonoBehaviour
{
    public static TwitterMessagePosted instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowText(string message)
    {
        GetComponent<Text>().text = message;
        gameObject.SetActive(true);
    }
}
