/*
 * Starts a boss encounter when the player enters the trigger: it activates the first child and
 * Close, and switches the menu theme once. When the static KiledBaal turns true, Update runs once:
 * it hides Close, pauses, shows UIwin and adds 10000 Naquadah.
 */
using UnityEngine;

public class BOSS : MonoBehaviour
{
    public GameObject Close;
    public static bool KiledBaal = false;
    public GameObject UIwin;
    bool ONCE;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            transform.GetChild(0).gameObject.SetActive(true);
            Close.SetActive(true);
            if (MainTITLE.PlayTheme == 0)
            {
                MainTITLE.PlayTheme = 1;
                MainTITLE.MenuID = 4;
            }
        }
    }
    void Start()
    {
        KiledBaal = false;
    }

    void Update()
   {
        if (KiledBaal == true && ONCE == false)
        {
            ONCE = true;
            Close.SetActive(false);
            PLmove.Paused = true;
            UIwin.SetActive(true);
            PLmove.Naquadah += 10000;
        }
    }
}
