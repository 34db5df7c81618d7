/*
 * Boss enemy that takes damage from tagged bullets and melee triggers and turns toward the player
 * every frame. At zero health it spawns a particle effect, sets BOSS.KiledBaal and destroys
 * itself. Start gives it a one-in-three chance to carry the zat weapon instead of the staff. The
 * movement, shooting and footstep methods are public and take no timing of their own. Each of them
 * acts only when a collider on layer 17 lies within 10 units and PLmove.Paused is false. Both
 * weapons count shots with the shared ShootPauseTimer to fire in bursts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Baal : MonoBehaviour
{
    public float Health = 5000;
    public ParticleSystem part;
    private Vector3 Goal;
    private Vector3 LookAt;
    public Rigidbody RB;
    public float speed;

    private int ShootPauseTimer;
    public int ShootPause = 8;
    public GameObject StaffBullet;
    public GameObject ZatBullet;
    private int ZatSide = 1;
    private bool Zat;

    private float ZatTimer = -1;
    private bool Zated;

    public Transform BulletLOut;
    public Transform BulletROut;

    public AudioSource ZATshoot;
    public AudioSource STAFFshoot;
    public AudioSource Foot1;
    public AudioSource Foot2;

    public GameObject LivesCanvas;
    public Slider LivesBar;
    void Start()
    {
        // Random.Range(0, 3) returns 0, 1 or 2, so the zat child is swapped in one time in three;
        // otherwise Zat stays false.
        if(Random.Range(0, 3) == 0)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
            Zat = true;
        }
        LookAt = transform.position;
        Goal = transform.position;
        transform.GetComponent<Animator>().SetFloat("AnimOffset", Random.Range(0f, 2f));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            // Each new contact costs the player 5 lives at once.
            PLmove.Lives -= 5;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("P90bullet"))
        {
            Health -= 30;
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("ZatBullet"))
        {
            // A first zat hit only opens a 0.8 second window. While Zated holds, every further hit
            // costs 200. Once Update closes the window, the next hit opens a new one.
            if (ZatTimer == -1)
            {
                ZatTimer = 0;
                Zated = true;
            }
            else
            {
                if (Zated == true)
                {
                    Health -= 200;
                }
            }
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("StaffBullet"))
        {
            Health -= 70;
            Destroy(other.gameObject);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("knife"))
        {
            // Melee damage accrues per second while the trigger overlaps: 40 per second for the
            // knife and 30 for a staff hit.
            Health -= Time.deltaTime * 40;
        }
        else if (other.CompareTag("StaffHit"))
        {
            Health -= Time.deltaTime * 30;
        }
    }
    void Update()
    {
        LivesBar.value = Health;
        // Resets the world rotation so the health bar stays flat however the boss turns.
        LivesCanvas.transform.rotation = Quaternion.Euler(90, 0, 0);

        if (ZatTimer != -1)
        {
            ZatTimer += Time.deltaTime;
        }
        if (ZatTimer > 0.8f)
        {
            ZatTimer = -1;
            Zated = false;
        }

        if (Health <= 0)
        {
            BOSS.KiledBaal = true;
            Instantiate(part, transform.position, Quaternion.Euler(90, 0, 0), transform.parent);
            Destroy(transform.gameObject);
        }
        LookAt = PLmove.PLAYERtr.position;
        // Matching the boss's own height keeps LookAt turning it about the vertical axis only.
        LookAt.y = transform.position.y;
        transform.LookAt(LookAt);
    }
    public void Play1foot()
    {
        if(Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && PLmove.Paused == false)
        Foot1.Play();
    }
    public void Play2foot()
    {
        if (Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && PLmove.Paused == false)
            Foot2.Play();
    }
    public void Movement()
    {
        // With no target in range, Goal is the boss's own position, so the offset below is zero
        // and normalized gives zero force.
        Goal = transform.position;
        if (Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && PLmove.Paused == false)
        {           
            Goal = PLmove.PLAYERtr.position;
            LivesCanvas.SetActive(true);
        }
        else
        {
            LivesCanvas.SetActive(false);
        }
        Goal -= transform.position;
        Goal.y = 0;
        RB.AddForce(Goal.normalized * speed, ForceMode.Impulse);
    }
    public void ShootSTAFF()
    {
        if (Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && PLmove.Paused == false)
        {
            if (Zat == false)
            {
                STAFFshoot.Play();
                // With ShootPause 8, counts 0 to 8 fire nine bullets. The call at count 9 only
                // plays the sound, then the count reaches 10 and resets. The result is nine shots
                // and one silent beat.
                if (ShootPauseTimer <= ShootPause)
                {
                    Instantiate(StaffBullet, BulletROut.position, transform.rotation, transform.parent);
                }
                ShootPauseTimer += 1;
                if (ShootPauseTimer >= ShootPause + 2)
                {
                    ShootPauseTimer = 0;
                }
            }
        }
    }

    public void ShootZAT()
    {
        if (Physics.OverlapSphere(transform.position, 10, 1<<17, QueryTriggerInteraction.Ignore).Length > 0 && PLmove.Paused == false && Zat == true)
        {
            ZATshoot.Play();
            if (ZatSide == 1)
            {
                if (ShootPauseTimer <= ShootPause)
                {
                    Instantiate(ZatBullet, BulletROut.position, transform.rotation, transform.parent);
                }
            }
            else
            {
                if (ShootPauseTimer <= ShootPause)
                {
                    Instantiate(ZatBullet, BulletLOut.position, transform.rotation, transform.parent);
                }
            }
            ShootPauseTimer += 1;
            ZatSide *= -1;
            // The zat resets at ShootPause + 3. Counts 9 and 10 do not fire, so nine shots,
            // alternating muzzles, are followed by two skipped calls.
            if (ShootPauseTimer >= ShootPause + 3)
            {
                ShootPauseTimer = 0;
            }
        }
    }
    public void Sound()
    {
        
    }
}
