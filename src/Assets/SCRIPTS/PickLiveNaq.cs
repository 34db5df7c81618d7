/*
 * Adds Amount to the player's naquadah, or to lives when Naq is false, when the player touches it,
 * then removes the pickup.
 */
using UnityEngine;

public class PickLiveNaq : MonoBehaviour
{
    public int Amount;
    public bool Naq = true;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(Naq)
            {
                PLmove.Naquadah += Amount;
            }
            else
            {
                PLmove.Lives += Amount;
            }
            Destroy(transform.gameObject);
        }
    }
}
