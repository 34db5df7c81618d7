/*
 * Shows an interaction prompt while the player is inside this trigger and hides it on exit. During
 * the stay the prompt follows PLmove.NOworldACTION and is hidden while that flag is true.
 */
using UnityEngine;

public class Interract : MonoBehaviour
{
    public GameObject IntertButton;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            IntertButton.SetActive(true);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && PLmove.NOworldACTION == false)
        {
            IntertButton.SetActive(true);
        }
        else if (other.CompareTag("Player") && PLmove.NOworldACTION == true)
        {
            IntertButton.SetActive(false);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            IntertButton.SetActive(false);
        }
    }
}
