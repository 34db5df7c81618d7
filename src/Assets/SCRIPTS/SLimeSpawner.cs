/*
 * Runs an enemy nest. While a layer-17 collider lies within 9 units and the game is unpaused, it
 * spawns a wave of worms or slimes at its child points each time its timer reaches Spawningtime.
 * Bullets and melee lower its Health of 5000, and touching it drains the player's lives. When
 * Health falls to zero, Update plays a sound, scatters pickups and a particle effect, and destroys
 * the nest a second later.
 */
using UnityEngine;

public class SLimeSpawner : MonoBehaviour
{
    public float Spawningtime;
        /// <summary>
        /// Seconds counted only while in range, so leaving range pauses the countdown without
        /// resetting it.
        /// </summary>
        private float Timer;
    public ParticleSystem part;
    private float Health = 5000f;
    public GameObject LivesO;
    public GameObject NaqO;
    public GameObject Slime;
    public GameObject Worm;
    public AudioSource DestroySound;

    // Start is called before the first frame update
    void Start()
    {
        // For example, a key of 10 gives 6 + 2 = 8 seconds between waves.
        Spawningtime = 6+SPAWNER.SlimeSpawnerTimerKEY/5;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("P90bullet"))
        {
            Health -=30f;
            Destroy(other.gameObject);
        }
        else if(other.CompareTag("ZatBullet"))
        {
            Health -=50f;
            Destroy(other.gameObject);
        }
        else if(other.CompareTag("StaffBullet"))
        {
            Health -=80f;
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("knife"))
        {
            // Melee drains 200 per second here, against 40 for the guard.
            Health -= Time.deltaTime * 200f;
        }
        else if (other.CompareTag("StaffHit"))
        {
            Health -= Time.deltaTime * 200f;
        }
        if(other.CompareTag("Player"))
        {
            // This runs on the physics step, so touching the nest costs about one life per second.
            PLmove.Lives -= Time.deltaTime;
        }
    }

    private void Update()
    {
        // The lower bound makes this block run only once. It moves Health to -1111, and later hits
        // can only push it further down, while the delayed Destroy leaves the object alive for one
        // second.
        if(Health <= 0 && Health> -1000)
        {
            DestroySound.Play();
            // One time in 49 a single life drops. Otherwise a fresh draw drops 24 naquadah pickups
            // at the same spot unless it lands on 8.
            if(Random.Range(1,50) == 4)
            {
                Instantiate(LivesO, transform.position, Quaternion.identity, transform.parent);
            }
            else if(Random.Range(1,50) != 8)
            {
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
                Instantiate(NaqO, transform.position, Quaternion.identity, transform.parent);
            }
            Instantiate(part, transform.position, Quaternion.Euler(90,0,0), transform.parent);
            Health = -1111f;
            Destroy(transform.gameObject, 1f);
        }
        if(Physics.OverlapSphere(transform.position, 9, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && !PLmove.Paused)
        {
            // Timer starts at 0, so the first wave comes after Spawningtime seconds in range.
            // After a wave the timer resets, and the line below adds this frame's time on top.
            if(Timer >= Spawningtime)
            {
                // A coin flip chooses either eight worms over children 0 to 4 (children 0, 2 and 4
                // get two each) or three slimes at children 0, 2 and 4. GetChild needs at least
                // five children here.
                if(Random.Range(0,2)== 0)
                {
                    Instantiate(Worm, transform.GetChild(0).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(0).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(1).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(2).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(3).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(4).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(4).position, Quaternion.identity, transform.parent);
                    Instantiate(Worm, transform.GetChild(2).position, Quaternion.identity, transform.parent);
                }
                else
                {
                    Instantiate(Slime, transform.GetChild(0).position, Quaternion.identity, transform.parent);
                    Instantiate(Slime, transform.GetChild(2).position, Quaternion.identity, transform.parent);
                    Instantiate(Slime, transform.GetChild(4).position, Quaternion.identity, transform.parent);
                }

                Timer = 0;
            }
            Timer += Time.deltaTime;
        }
    }
}
