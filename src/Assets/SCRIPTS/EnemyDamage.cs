/*
 * Keeps an enemy's health and lowers it by the tag of overlapping triggers. Bullet triggers take a
 * fixed amount when they enter, and knife or staff-hit triggers drain health per second while they
 * stay.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    private float Health = 100;
    private bool Zated;
    private float ZatTimer = -1;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("P90bullet"))
        {
            Health -= 10;
            Debug.Log(Health);
        }
        if (other.CompareTag("ZatBullet"))
        {
            // -1 means no window is open. The first Zat hit opens a 0.8 s window, and a second hit
            // before it expires removes all remaining Health, e.g. 70 − 70 = 0.
            if (ZatTimer == -1)
            {
                ZatTimer = 0;
                Zated = true;
            }
            else
            {
                if (Zated == true)
                {
                    Health -= Health;
                    Debug.Log("KILL");
                }
            }
            Debug.Log(Health);
        }
        if (other.CompareTag("StaffBullet"))
        {
            Health -= 80;
            Debug.Log(Health);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("knife"))
        {
            // Drains 20 health per second of contact.
            Health -= Time.deltaTime * 20;
            Debug.Log(Health);
        }
        if (other.CompareTag("StaffHit"))
        {
            Health -= Time.deltaTime * 10;
            Debug.Log(Health);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (ZatTimer != -1)
        {
            ZatTimer += Time.deltaTime;
        }
        if (ZatTimer > 0.8f)
        {
            ZatTimer = -1;
            Zated = false;
        }
    }
}
