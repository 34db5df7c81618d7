/*
 * Makes a chest the player can open once by pressing Jump inside its trigger. While
 * GATE.GotBaalSymHere is false and GATE.BaalAdressPROG is at most 6, opening advances that shared
 * progress counter instead of dropping loot. Otherwise a roll bounded by SPAWNER.ChestGoodsKEY
 * picks which pickups to spawn. The trigger callbacks set PlayerNear and the prompt, Update turns
 * a press into GetItem, and the chest destroys itself shortly after opening.
 */
using UnityEngine;


public class CHESTscript : MonoBehaviour
{
    public GameObject IntertButton;
    /// <summary>
    /// Set on opening and never cleared, so further presses during the destroy delay do nothing.
    /// </summary>
    bool Picked;
    bool PlayerNear;
    public GameObject P90;
    public GameObject Staff;
    public GameObject Zat;
    public GameObject Naq;
    public GameObject Heart;
    public AudioSource OpenChest;
    public AudioSource GetAdress;

    /// <summary>
    /// Exclusive upper bound of the loot roll; Start replaces the 26 with whatever
    /// SPAWNER.ChestGoodsKEY holds at that moment.
    /// </summary>
    int RandomKey = 26;


    void Start()
    {
        RandomKey = SPAWNER.ChestGoodsKEY;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && !PLmove.NOworldACTION)
        {
            IntertButton.SetActive(true);
            PlayerNear = true;
        }
        else if (other.CompareTag("Player") && PLmove.NOworldACTION)
        {
            // PlayerNear is left set here, but GetItem rechecks PLmove.NOworldACTION, so a press
            // while world actions are blocked is ignored.
            IntertButton.SetActive(false);
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            IntertButton.SetActive(false);
            PlayerNear = false;
        }
    }

    // The pick button is read each frame, as a physics step does not come every frame.
    void Update()
    {
        if (PlayerNear && Input.GetButtonDown("Jump"))
        {
            GetItem(true);
        }
    }

    public void GetItem(bool PressPick)
    {
       
            // This branch ignores PressPick. GotBaalSymHere is static on GATE, so once one chest
            // sets it, later chests fall through to the loot roll while it stays true. If this
            // check fails only because of Picked or NOworldACTION, the else checks those too and
            // nothing happens.
            if (!GATE.GotBaalSymHere && GATE.BaalAdressPROG <= 6 && !PLmove.NOworldACTION && !Picked)
            {
                GATE.BaalAdressPROG++;
                OpenChest.Play();
                Picked = true;
                GetAdress.Play();
                Destroy(transform.gameObject, 2f);
                GATE.GotBaalSymHere = true;
            }
   
        else
        {

            if (PressPick && !PLmove.NOworldACTION && !Picked)
            {

                OpenChest.Play();
                Picked = true;

                // The int overload of Random.Range excludes the upper bound, so with RandomKey 26
                // the roll is 0–25: 0–10 gives five Naq, 11–14 two Heart, 15–19 two P90, 20–21 two
                // Zat and 22–25 two Staff.
                int RND = Random.Range(0, RandomKey);
                if (RND >= 0 && RND <= 10)
                {
                    // Spawned items are parented to the chest's parent, so they stay when the
                    // chest itself is destroyed.
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                }
                else if (RND > 10 && RND <= 14)
                {
                    Instantiate(Heart, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Heart, transform.position, Quaternion.identity, transform.parent);
                }
                else if (RND > 14 && RND <= 19)
                {
                    Instantiate(P90, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(P90, transform.position, Quaternion.identity, transform.parent);
                }
                else if (RND > 19 && RND <= 21)
                {
                    Instantiate(Zat, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Zat, transform.position, Quaternion.identity, transform.parent);
                }
                else if (RND > 21)
                {
                    Instantiate(Staff, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Staff, transform.position, Quaternion.identity, transform.parent);
                }
                else
                {
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                    Instantiate(Naq, transform.position, Quaternion.identity, transform.parent);
                }


                Destroy(transform.gameObject, 1.2f);
            }

        }
     
        
    
}
}
