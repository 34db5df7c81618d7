/*
 * Runs a vendor that rolls one of seven offers at start, shows its name and price, and sells it
 * when the player presses Jump inside its trigger. Purchases are paid from the shared
 * PLmove.Naquadah balance and write straight into static PLmove flags, weapon, ammo and lives.
 * Picked blocks repeat purchases. For offers 5 and 6, OnTriggerStay clears it again, so those can
 * be bought repeatedly, while offers 0–4 sell only once.
 */
using UnityEngine;
using TMPro;

public class NPC : MonoBehaviour
{
    public GameObject IntertButton;
    bool Picked;
    bool PlayerNear;
    public TextMeshProUGUI Text;
    public TextMeshProUGUI Value;
    int Offer;
    /// <summary>
    /// Only set and read when Offer is 5; it picks among the three weapon deals labelled in Start.
    /// </summary>
    int WeaponOffer;

	public AudioSource Sound_NoMoney;

	public AudioSource Sound_Buy;



		void Start()
    {
        // The int overload excludes 7, so Offer is 0–6, and each value is handled by exactly one
        // branch below.
        Offer= Random.Range(0, 7);
      

        //flshlight,hazsuit,beeSuit,cold suit,hot suit,weapon,hearth

        if (Offer == 0)
        {
            Text.text = "Buy:   Flashlight";
            // Value only displays the price; GetItem checks and subtracts its own hard-coded
            // numbers, so both must be changed together.
            Value.text = "100";

        }
        else if (Offer == 1)
        {
            Text.text = "Buy: Oxygen mask";
            Value.text = "200";

        }
        else if (Offer == 2)
        {
            Text.text = "Buy: Bee mask";
            Value.text = "150";

        }
        else if (Offer == 3)
        {
            Text.text = "Buy: Jacket";
            Value.text = "120";

        }
        else if (Offer == 4)
        {
            Text.text = "Buy: Fire suit";
            Value.text = "120";

        }
        else if (Offer == 5)
        {
            // Random.Range(0, 3) yields 0, 1 or 2, so one of the three branches always runs.
            WeaponOffer = Random.Range(0, 3);
            if (WeaponOffer == 0) {
                Text.text = "Buy: P90 /+100ammo";
                Value.text = "50";
            }
            else if (WeaponOffer == 1)
            {
                Text.text = "Buy: Zat'nik'tel /+10ammo";
                Value.text = "100";
            }
            else if (WeaponOffer == 2)
            {
                Text.text = "Buy: StaffWeapon /+20ammo";
                Value.text = "50";
            }
            
        }
        else if (Offer == 6)
        {
            Text.text = "Buy: 20+ Hearts";
            Value.text = "20";
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && !PLmove.NOworldACTION)
        {
            IntertButton.SetActive(true);
            PlayerNear = true;
            // Resetting Picked on every physics step the player spends inside lets these offers
            // sell again; offers 0–4 keep Picked once it is set.
            if (Offer == 5 || Offer == 6)
            {
                if (Picked)
                {
                    Picked = false;
                }
            }
        }
        else if (other.CompareTag("Player") && PLmove.NOworldACTION)
        {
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
        // Each branch checks the balance against the same price it subtracts, so Naquadah never
        // drops below zero here. For example, 130 buying the jacket (offer 3) leaves 10, while 100
        // asking for the oxygen mask (offer 1) falls to the final else and plays the no-money
        // sound.
        if (PressPick && !PLmove.NOworldACTION && !Picked) 
        {
            
            if (Offer == 0 && PLmove.Naquadah >= 100)
            {
                PLmove.Flashlight = true;
                PLmove.Naquadah -=  100;
                    Sound_Buy.Play();
                // Swaps the prompt's first child for its second, and because Picked stays set,
                // this offer cannot be bought again.
                IntertButton.transform.GetChild(0).gameObject.SetActive(false);
                IntertButton.transform.GetChild(1).gameObject.SetActive(true);
                Picked = true;
            }

            else if (Offer == 1 && PLmove.Naquadah >= 200)
            {
                PLmove.ToxicAirDefende = true;
                PLmove.Naquadah -= 200;
                Sound_Buy.Play();
                IntertButton.transform.GetChild(0).gameObject.SetActive(false);
                IntertButton.transform.GetChild(1).gameObject.SetActive(true);
                Picked = true;
            }

            else if (Offer == 2 && PLmove.Naquadah >= 150)
            {
                PLmove.BeesDamageDefence = true;
                PLmove.Naquadah -=  150;
                    Sound_Buy.Play();
                IntertButton.transform.GetChild(0).gameObject.SetActive(false);
                IntertButton.transform.GetChild(1).gameObject.SetActive(true);
                Picked = true;
            }

            else if (Offer == 3 && PLmove.Naquadah >= 120)
            {
                PLmove.ColdDamageDefence = true;
                PLmove.Naquadah -= 120;
                    Sound_Buy.Play();
                IntertButton.transform.GetChild(0).gameObject.SetActive(false);
                IntertButton.transform.GetChild(1).gameObject.SetActive(true);
                Picked = true;
            }

            else if (Offer == 4 && PLmove.Naquadah >= 120)
            {
                PLmove.HeatDamageDefence = true;
                PLmove.Naquadah -= 120;
                    Sound_Buy.Play();
                IntertButton.transform.GetChild(0).gameObject.SetActive(false);
                IntertButton.transform.GetChild(1).gameObject.SetActive(true);
                Picked = true;
            }

            else if (Offer == 5)
            {


                // Buying the weapon already held (Weapon 1 for this deal) adds ammo; any other
                // weapon is replaced and ammo is reset to the deal's amount. For example, holding
                // weapon 2 with 40 ammo becomes weapon 1 with 100.
                if (WeaponOffer == 0 && PLmove.Naquadah >= 50)
                {
                    if (PLmove.Weapon == 1)
                    {
                        PLmove.Ammo += 100;
                    }
                    else
                    {
                        PLmove.Weapon = 1;
                        PLmove.Ammo = 100;
                    }
                    PLmove.Naquadah -= 50;
                        Sound_Buy.Play();

                    }
                    else if (WeaponOffer == 1 && PLmove.Naquadah >= 100)
                    {
                        if (PLmove.Weapon == 2)
                        {
                            PLmove.Ammo += 10;
                        }
                        else
                        {
                            PLmove.Weapon = 2;
                            PLmove.Ammo = 10;
                        }
                    PLmove.Naquadah -= 100;
                        Sound_Buy.Play();

                    }
                    else if (WeaponOffer == 2 && PLmove.Naquadah >= 50)
                    {
                        if (PLmove.Weapon == 3)
                        {
                            PLmove.Ammo += 20;
                        }
                        else
                        {
                            PLmove.Weapon = 3;
                            PLmove.Ammo = 20;
                        }
                    PLmove.Naquadah -= 50;
                        Sound_Buy.Play();
                }
                    else
                    {

                    //if no money error sound
                    Sound_NoMoney.Play();
                    }
                    // Set even when the purchase failed; OnTriggerStay clears it again while the
                    // player stays inside, so a new attempt is possible.
                    Picked = true;
                
                
            }

            else if (Offer == 6 && PLmove.Naquadah >= 20)
            {

                // Lives grow by 20 with no cap applied in this code.
                PLmove.Lives += 20;
                Picked = true;
                PLmove.Naquadah -= 20;

                //make a sound of BUY
                Sound_Buy.Play();

            }            else{
                    //if no money error sound
                    Sound_NoMoney.Play();
                }
        }
    }
}
