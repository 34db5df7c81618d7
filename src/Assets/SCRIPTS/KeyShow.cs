/*
 * Shows exactly one of the first 27 children, chosen by Key clamped to 0–26, and hides the rest
 * every frame.
 */
using UnityEngine;

public class KeyShow : MonoBehaviour
{
    public int Key;
    void Update()
    {
        if (Key < 0)
        {
            Key = 0;
        }
        else if (Key > 26)
        {
            Key = 26;
        }

        SetKeyNoActive();
        
        transform.GetChild(Key).gameObject.SetActive(true);
    }
    void SetKeyNoActive()
    {
        for (int i = 0; i < 27; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
