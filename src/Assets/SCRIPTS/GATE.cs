/*
 * Holds gate state that other scripts share through statics: the dialed Adress, a random
 * seven-value BaalAdress, and the ON flag. Start caches the wormhole and the two particle
 * children, clears the dialed address, and fills BaalAdress with seven distinct values from 1 to
 * 26. Each value is pushed into the KeyShow on the matching BaalAdressUI child. Because TurnOn and
 * TurnOff are static, they cannot reach the instance AudioSources, so they only raise PlaySound.
 * Update then plays the on or off sound on the next frame.
 */
using UnityEngine;

public class GATE : MonoBehaviour
{
    public static GameObject Wormhole;
    public static ParticleSystem OpenParticles;
    public static ParticleSystem CloseParticles;
    public static bool PlaySound = false;
    public AudioSource OnSound;
    public AudioSource OffSound;
    public static bool ON = false;
    /// <summary>
    /// ResetAdress fills every slot with -1, which marks it as not yet dialed.
    /// </summary>
    public static int[] Adress = new int[7];
    public static int[] BaalAdress = new int[7];
    public static int BaalAdressPROG = 0;
    public static bool GotBaalSymHere = false;
    public Transform BaalAdressUI;
    public static void ResetAdress()
    {
        for (int i = 0; i < 7; i++)
        {
            Adress[i] = -1;
        }
    }
    void Start()
    {
        Wormhole = transform.GetChild(0).gameObject;
        OpenParticles = transform.GetChild(1).GetComponent<ParticleSystem>();
        CloseParticles = transform.GetChild(2).GetComponent<ParticleSystem>();
        PlaySound = false;
        ResetAdress();
        ON = false;
        Debug.Log("NewBaal");
        GotBaalSymHere = false;
        BaalAdressPROG = 0;
        // Zeroing first keeps the previous BaalAdress out of the duplicate check; zero never
        // matches, because keys start at 1.
        for (int i = 0; i < 7; i++)
        {
            BaalAdress[i] = 0;
        }
        bool TheSame = false;
        for (int i = 0; i < 7; i++)
        {
            
            // The integer overload of Random.Range excludes its upper bound, so keys run from 1 to
            // 26.
            int KEY = Random.Range(1, 27);
            TheSame = false;
            for (int a = 0; a < 7; a++)
            {
                if (BaalAdress[a] == KEY)
                {
                    TheSame = true;
                }
            }
            if (TheSame == false)
            {
                BaalAdress[i] = KEY;
                BaalAdressUI.GetChild(i +1).GetComponent<KeyShow>().Key = KEY;
                Debug.Log(KEY);
            }
            else
            {
                // A duplicate key repeats this slot. Only 7 of 26 values are needed, so the
                // retries end.
                i--;
            }
        }
    }

    void Update()
    {
        if (GotBaalSymHere == true)
        {
            BaalAdressUI.GetChild(BaalAdressPROG).gameObject.SetActive(true);
        }
        if (PlaySound == true)
        {
            if (ON == true)
            {
                OnSound.Play();
            }
            else
            {
                OffSound.Play();
            }
            PlaySound = false;
        }
    }
    public static void TurnOn()
    {
        ON = true;
        PlaySound = true;
        Wormhole.SetActive(true);
        OpenParticles.Play();
    }
    public static void TurnOff()
    {
        if (ON == true)
        {
            ON = false;
            // The close sound plays only when no transition is running. GoThrGate calls TurnOff
            // after the transition timer has started, so that close is silent.
            if(PLmove.TransitionTimer == -1)
            {
                PlaySound = true;
            }
            CloseParticles.Play();
        }
        Wormhole.SetActive(false);
    }
}
