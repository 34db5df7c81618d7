/*
 * Handles a weapon pickup lying in the world. Walking into it tops up ammo if the player already
 * holds the same weapon type. Pressing Jump while inside it switches the player to this weapon
 * with a fresh ammo count. Either way the pickup is then destroyed. The interact prompt shows
 * while the player is inside and hides when world actions are blocked or the player leaves.
 */
using UnityEngine;

public class PickItem : MonoBehaviour
{
    public GameObject IntertButton;
    public int weaponType;
    /// <summary>
    /// Stops a second grant before the deferred Destroy removes the object.
    /// </summary>
    private bool Picked;
    private bool PlayerNear;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            IntertButton.SetActive(true);
            // Passing false takes only the top-up path on entry.
            GetItem(false);   
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player") && !PLmove.NOworldACTION)
        {
            IntertButton.SetActive(true);
            PlayerNear = true;
        }
        else if(other.CompareTag("Player") && PLmove.NOworldACTION)
        {
            IntertButton.SetActive(false);
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            IntertButton.SetActive(false);
            PlayerNear = false;
        }
    }

    // The pick button is read each frame, as a physics step does not come every frame.
    private void Update()
    {
        if(PlayerNear && !PLmove.NOworldACTION && Input.GetButtonDown("Jump"))
        {
            GetItem(true);
        }
    }
    
    public void GetItem(bool PressPick)
    {
        // A press replaces Weapon and sets Ammo rather than adding to it: types 1, 2 and 3 give
        // 100, 10 and 20. Any other type only changes the tag.
        if(PressPick && !PLmove.NOworldACTION)
        {
        transform.gameObject.tag = "collectable";
            if (weaponType == 1 && !Picked)
            {
                Picked = true;
                PLmove.Weapon = 1;
                PLmove.Ammo = 100;
                Destroy (transform.gameObject);
            }
            else if (weaponType == 2 && !Picked)
            {
                Picked = true;
                PLmove.Weapon = 2;
                PLmove.Ammo = 10;
                Destroy (transform.gameObject);
            }
            else if (weaponType == 3 && !Picked)
            {
                Picked = true;
                PLmove.Weapon = 3;
                PLmove.Ammo = 20;
                Destroy (transform.gameObject);
            }
        }
        else
        {
           
            // Walking in adds the same amounts, but only when the held weapon equals this type.
            // Otherwise nothing happens and the pickup waits for a press.
            if(PLmove.Weapon == 1 && weaponType == 1 && !Picked)
            {
                transform.gameObject.tag = "collectable";
                Picked = true;
                PLmove.Ammo += 100;
                Destroy (transform.gameObject);

            }
            else if(PLmove.Weapon == 2 && weaponType == 2 && !Picked)
            {
                transform.gameObject.tag = "collectable";
                Picked = true;
                PLmove.Ammo += 10;
                Destroy (transform.gameObject);
            }
            else if(PLmove.Weapon == 3 && weaponType == 3 && !Picked)
            {
                transform.gameObject.tag = "collectable";
                Picked = true;
                PLmove.Ammo += 20;
                Destroy (transform.gameObject);
            } 
        }
    }
}
