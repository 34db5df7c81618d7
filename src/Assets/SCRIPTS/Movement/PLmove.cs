/*
 * Drives the player object each frame: it reads keyboard and mouse to push a Rigidbody and turn it
 * toward the cursor, fires the selected weapon, refreshes the HUD text and inventory labels, and
 * runs a two-second transition overlay. Many fields are static so other scripts can read or set
 * pause state, lives, ammo, weapon and gear flags. NOworldACTION is the shared gate that blocks
 * movement, shooting and panel use while paused or in transition. Update runs Move, SetWeaponMesh
 * and Transition in that order, then either applies a newly requested environmental condition or
 * ticks the current one. SetContitionEffects starts from ResetConditionEffects, so each condition
 * code replaces the previous one rather than stacking.
 */
using UnityEngine;
using TMPro;

public class PLmove : MonoBehaviour
{
    //for TRANSITION and INTO CHEVRON and TRANSITION;
    public static bool NOworldACTION = true;
    /// <summary>
    /// -1 means no transition is running; any other value is counted up by Transition until it
    /// reaches 2 seconds.
    /// </summary>
    public static float TransitionTimer = -1;

    /// <summary>
    /// Together with IsGoingForward, this records which of two opposing keys was pressed last, so
    /// holding both a and d moves toward the later one; releasing it hands direction back to the
    /// key still held.
    /// </summary>
    private bool IsGoingRight = false;
    private bool IsGoingForward = false;

    public float MovementSpeed = 1f;

    private Vector3 LookAt;
    public Rigidbody PlayerRB;

    public static Transform PLAYERtr;

    public Transform WriteAdressUI;

    private Vector3 GoingTo;

    public static bool OnMainTitle = true;
    /// <summary>
    /// Lowered by enemy triggers and condition ticks, and raised by the negative DamagePerTick of
    /// the mild conditions; Update treats 0 or below as death.
    /// </summary>
    public static float Lives = 100;
    public GameObject Transitions;

    //PAUSE
    public static bool Paused = false;
    public GameObject UIplay;
    public GameObject UIpause;
    public GameObject UIwin;

    //NAQUADAH COUNT AND UI
    public TextMeshProUGUI Naq;
    public TextMeshProUGUI LivesT;
    public static int Naquadah = 0;

    //Weapon
    //zat
    private float ZatTimer = -1;
    private bool Zated = false;
    //Weapon UCntrl
    int knifeState = 0;
    private float knifeTime = -1;
    private float ShootTime = -1;
    int ZatSide = 1;
    bool StaffEnearby = false;
    bool PanelNearby = false;

    public Animator Anim;
    public GameObject P90Bullet;
    public GameObject ZatniktelBullet;
    public GameObject StaffBullet;
    public Transform BulletLOut;
    public Transform BulletROut;
    public Transform Knife;
    public Transform P90;
    public Transform Zat;
    public Transform Staff;
    public GameObject WeapIconFold;
    public TextMeshProUGUI AmmoT;

    ///AMMO AND SOME CHARACTERISTICKS
    public static int Weapon = 0;
    /// <summary>
    /// One pool shared by all weapons; when it reaches 0, Move drops any weapon except 3 back to
    /// the knife.
    /// </summary>
    public static int Ammo = 0;
    public static bool ToxicAirDefende = false;
    public static bool ColdDamageDefence = false;
    public static bool HeatDamageDefence = false;
    public static bool BeesDamageDefence = false;
    public static bool Flashlight = false;

    /// <summary>
    /// ///////////////////////////////
    /// UI INVENTORY START
    /// </summary>
    /// 
    public TextMeshProUGUI FlashText;
    public TextMeshProUGUI OxMaskText;
    public TextMeshProUGUI BeeMaskText;
    public TextMeshProUGUI JacketText;
    public TextMeshProUGUI FireSuitText;

    /// <summary>
    /// Only ever turns a label white; nothing here greys it again, so a label stays white once its
    /// flag has been true.
    /// </summary>
    public void SetUIinv()
    {
        if (Flashlight == true)
        {
            FlashText.color = Color.white;
        }
        if (ToxicAirDefende == true)
        {
            OxMaskText.color = Color.white;
        }
        if (BeesDamageDefence == true)
        {
            BeeMaskText.color = Color.white;
        }
        if (ColdDamageDefence == true)
        {
            JacketText.color = Color.white;
        }
        if (HeatDamageDefence == true)
        {
            FireSuitText.color = Color.white;
        }
    }
    /// <summary>
    /// FULL UI INV
    /// </summary>


    public void Transition()
    {
        // Any value other than -1 advances, and while it runs the overlay is kept on and world
        // action stays blocked every frame, even if something else cleared NOworldACTION. Example:
        // death sets 0, and after about 2 s of frames the timer returns to -1 and input is
        // released.
        if (TransitionTimer != -1)
        {
            TransitionTimer += Time.deltaTime;
            PLmove.NOworldACTION = true;
            Transitions.SetActive(true);
        }
        if (TransitionTimer >= 2f)
        {
            TransitionTimer = -1;
            PLmove.NOworldACTION = false;
            Transitions.SetActive(false);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so PickItem restarts each step for as long as a
    /// collectable stays inside the trigger.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("panel"))
        {
            // The panel only counts as near while world action is allowed, so a pause or
            // transition also disables the Jump check in Update.
            PanelNearby = PLmove.NOworldACTION == false;
        }
        if (other.CompareTag("coord"))
        {
            // Copies the trigger's local x and z into SPAWNER.PlayerChunk.
            SPAWNER.PlayerChunk = new Vector2(other.transform.localPosition.x, other.transform.localPosition.z);
        }
        if (other.CompareTag("collectable"))
        {
            PickItem.Play();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("panel"))
        {
            PanelNearby = false;
        }
    }
    /// <summary>
    /// A Zat hit hurts only as a second hit while Zated is still set; Update clears it 0.8 s after
    /// the last hit. Example: hits at 0 s and 0.5 s cost 25; hits at 0 s and 1.0 s cost nothing,
    /// because the second only marks Zated again.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("StafEnm"))
        {
            Lives -= 5;
        }
        else
        {
            if (other.CompareTag("ZatEnm"))
            {
                if (Zated == true)
                {
                    Lives -= 25;
                    Zated = false;
                    ZatTimer = 0;
                }
                else
                {
                    Zated = true;
                    ZatTimer = 0;
                }
            }
        }
    }
    /// <summary>
    /// Toggles the pause UI and the input gate but leaves Time.timeScale alone, so physics and all
    /// timers keep running while paused.
    /// </summary>
    public void PauseContinu()
    {
        if (Paused == false)
        {
            PLmove.NOworldACTION = true;
            Paused = true;
            UIplay.SetActive(false);
            UIpause.SetActive(true);
        }
        else
        {
            PLmove.NOworldACTION = false;
            Paused = false;
            UIplay.SetActive(true);
            UIpause.SetActive(false);
        }
    }
    /// <summary>
    /// The first call freezes time, shows the win panel and adds 10000 Naquadah; the branch depends
    /// on Paused, so if Paused is already true the call instead clears it and restores timeScale.
    /// </summary>
    public void WINmes()
    {
        if (Paused == false)
        {
            PLmove.NOworldACTION = true;
            Paused = true;
            UIwin.SetActive(true);
            Naquadah += 10000;
            Time.timeScale = 0;
        }
        else
        {
            PLmove.NOworldACTION = false;
            Paused = false;
            UIwin.SetActive(false);
            Time.timeScale = 1;
        }
    }
    void Start()
    {
        // Static fields outlive this instance, so every value another script may have changed is
        // reset here for a fresh run.
        OnMainTitle = true;
        PLmove.NOworldACTION = true;
        Naquadah = 0;
        Lives = 100;
        Weapon = 0;
        Ammo = 0;
        ToxicAirDefende = false;
        ColdDamageDefence = false;
        HeatDamageDefence = false;
        BeesDamageDefence = false;
        Flashlight = false;
        ConditionCallFromGoTHRgate = false;
        ContitionNOW = 0;
        // Starting as paused means the first PauseContinu call resumes play rather than pausing.
        Paused = true;
        // Lets other scripts reach the player position through the static field.
        PLAYERtr = transform;
    }
    /// <summary>
    /// Public so other scripts can play the staff impact sound on the player.
    /// </summary>
    public void PlayHit()
    {
        StaffHit.Play();
    }
    // Update is called once per frame
    void Update()
    {
        // Jump at the panel is read each frame, as a physics step does not come every frame.
        if (PanelNearby && Input.GetButtonDown("Jump") && PLmove.NOworldACTION == false)
        {
            WriteAdressUI.gameObject.SetActive(true);
        }
        // Counts the Zat window started in OnTriggerEnter; -1 means no window is open.
        if (ZatTimer != -1)
        {
            ZatTimer += Time.deltaTime;
        }
        if (ZatTimer >= 0.8)
        {
            Zated = false;
            ZatTimer = -1;
        }
        Naq.text = "" + Naquadah;
        AmmoT.text = "" + Ammo;
        // Keeps two decimals for the fractional damage of bee swarms and cold. Example: 99.856
        // becomes 9985.6, rounds to 9986, and shows as 99.86.
        LivesT.text = "" + Mathf.Round(Lives * 100f) / 100f;
        SetUIinv();
        Move();
        SetWeaponMesh();
        Transition();
        // A one-shot request flag set from outside: it is cleared before the effects are applied,
        // and on that frame no condition tick runs.
        if (ConditionCallFromGoTHRgate == true)
        {
            ConditionCallFromGoTHRgate = false;
            SetContitionEffects(ContitionNOW);
        }
        else
        {
            ConditionsAffect();
        }
        // Setting -101 moves Lives out of the checked range, so the death menu and transition
        // start only once even while conditions keep lowering Lives.
        if ((Lives <= 0) && (Lives >= -100))
        {
            Lives = -101;
            MainTITLE.MenuID = 3;
            TransitionTimer = 0;
        }
    }

    /// <summary>
    /// The GetKeyDown and GetKeyUp pairs only decide which of each opposing pair wins; GetKey then
    /// requires that winning key to still be held.
    /// </summary>
    void Move()
    {
        if (Input.GetKeyDown("w"))
        {
            IsGoingForward = true;
        }
        if (Input.GetKeyDown("s"))
        {
            IsGoingForward = false;
        }
        if (Input.GetKeyDown("d"))
        {
            IsGoingRight = true;
        }
        if (Input.GetKeyDown("a"))
        {
            IsGoingRight = false;
        }

        if (Input.GetKeyUp("w"))
        {
            IsGoingForward = false;
        }
        if (Input.GetKeyUp("s"))
        {
            IsGoingForward = true;
        }
        if (Input.GetKeyUp("d"))
        {
            IsGoingRight = false;
        }
        if (Input.GetKeyUp("a"))
        {
            IsGoingRight = true;
        }

        // Rebuilt from zero each frame, so releasing all keys leaves no push.
        GoingTo = Vector3.zero;
        if (Input.GetKey("w") && IsGoingForward == true && !NOworldACTION)
        {
            GoingTo += Vector3.forward;
        }
        else
        {
            if (Input.GetKey("s") && IsGoingForward == false && !NOworldACTION)
            {
                GoingTo += Vector3.back;
            }
        }

        if (Input.GetKey("d") && IsGoingRight == true && !NOworldACTION)
        {
            GoingTo += Vector3.right;
        }
        else
        {
            if (Input.GetKey("a") && IsGoingRight == false && !NOworldACTION)
            {
                GoingTo += Vector3.left;
            }
        }

        if (!NOworldACTION)
        {
            // VelocityChange ignores mass and is scaled by deltaTime, so with MovementSpeed 1 and
            // SpeedAdd 0 holding a key adds about 10 m/s per second; normalizing keeps diagonals
            // as fast as straight lines. Sticky ground's SpeedAdd of -1 brings the factor to 0 at
            // that speed.
            PlayerRB.AddForce(GoingTo.normalized * 10 * Time.deltaTime * (MovementSpeed + SpeedAdd), ForceMode.VelocityChange);

            // Alternates the two footstep clips every 0.5 s while the body moves faster than 0.5.
            if (PlayerRB.velocity.magnitude > 0.5f)
            {
                FootTimer += Time.deltaTime;
                if (FootTimer >= 0.5f)
                {
                    FootTimer = 0;
                    if (FootSound == true)
                    {
                        Foot1.Play();
                        FootSound = false;
                    }
                    else
                    {
                        Foot2.Play();
                        FootSound = true;
                    }
                }
            }
            LookAt = Input.mousePosition;
            // z is the depth passed to ScreenToWorldPoint; y is then set to the player's height so
            // LookAt only turns the body around the vertical axis.
            LookAt.z = -50;
            LookAt = Camera.main.ScreenToWorldPoint(LookAt);
            LookAt.y = transform.position.y;
            transform.LookAt(LookAt);
        }
        // Not gated by NOworldACTION, so Cancel can also resume from pause; it does nothing on the
        // main title.
        if (Input.GetButtonDown("Cancel") && OnMainTitle == false)
        {
            PauseContinu();
        }
        // On the press frame the knife starts swing state 1 and the P90 fires once at once, while
        // setting ShootTime to 0 makes the Zat and Staff wait their 0.3 s and 0.5 s of holding
        // before the first shot.
        if (Input.GetButtonDown("Fire1") && !NOworldACTION)
        {
            if (Weapon == 0)
            {
                knifeState = 1;
                knifeTime = 0;
                Anim.SetInteger("KnifeState", knifeState);
            }
            else
            {
                if ((Weapon == 1) && (Ammo != 0))
                {
                    Instantiate(P90Bullet, BulletROut.position, transform.rotation, transform.parent); //parent!
                    ShootTime = 0;
                    Ammo -= 1;
                    Anim.SetBool("Shoot", true);
                    P90shoot.Play();
                }
            }
            if (Weapon > 0)
            {
                ShootTime = 0;
            }
        }
        //STAFF enemy near =>> block
        if ((Weapon == 3) && (Physics.OverlapSphere(transform.position, 2, 1<<18, QueryTriggerInteraction.Collide).Length > 0))
        {
            StaffEnearby = true;
            Anim.SetBool("EnemyClose", true);
        }
        else
        {
            StaffEnearby = false;
            Anim.SetBool("EnemyClose", false);
        }

        if (Input.GetButton("Fire1") && PLmove.NOworldACTION == false)
        {
            // Holding the knife flips the swing state between 1 and -1 every 0.5 s so the
            // animation alternates.
            if ((Weapon == 0) && (knifeTime >= 0.5f))
            {
                knifeState *= -1;
                knifeTime = 0;
                Anim.SetInteger("KnifeState", knifeState);
            }
            else
            {
                // Firing every 0.1 s of holding gives 10 shots per second while ammo lasts.
                if ((Weapon == 1) && (ShootTime >= 0.1f) && (Ammo != 0)) // p90 rate of FIRE!
                {
                    Instantiate(P90Bullet, BulletROut.position, transform.rotation, transform.parent); //parent!
                    ShootTime = 0;
                    Ammo -= 1;
                    Anim.SetBool("Shoot", true);
                    P90shoot.Play();
                }
                else
                {
                    if ((Weapon == 2) && (ShootTime >= 0.3f) && (Ammo != 0))
                    {
                        ZATshoot.Play();
                        // Each shot switches between the right and left muzzle; release resets it
                        // so the next burst starts on the right.
                        if (ZatSide == 1)
                        {
                            Instantiate(ZatniktelBullet, BulletROut.position, transform.rotation, transform.parent);
                        }
                        else
                        {
                            Instantiate(ZatniktelBullet, BulletLOut.position, transform.rotation, transform.parent);
                        }
                        ShootTime = 0;
                        ZatSide *= -1;
                        Ammo -= 1;
                        Anim.SetBool("Shoot", true);
                    }
                    else
                    {
                        // Near an enemy no bullet is fired and ShootTime is not reset, so only the
                        // Shoot animation plays; with no ammo the close-range animation is forced
                        // instead.
                        if ((Weapon == 3) && (ShootTime >= 0.5f)) // staf rat of FIRE!
                        {
                            if ((StaffEnearby != true) && (Ammo != 0))
                            {
                                STAFFshoot.Play();
                                Instantiate(StaffBullet, BulletROut.position, transform.rotation, transform.parent); //parent!
                                ShootTime = 0;
                                Ammo -= 1;
                            }
                            if (Ammo == 0)
                            {
                                Anim.SetBool("EnemyClose", true);
                            }
                            Anim.SetBool("Shoot", true);
                        }
                    }
                }
            }
        }

        if (Input.GetButtonUp("Fire1") && PLmove.NOworldACTION == false)
        {
            if (Weapon == 0)
            {
                knifeState = 0;
                knifeTime = -1;
                Anim.SetInteger("KnifeState", knifeState);
            }
            if (Weapon > 0)
            {
                ShootTime = -1;
                Anim.SetBool("Shoot", false);
                Anim.SetBool("EnemyClose", false);
            }
            if (Weapon == 2)
            {
                ZatSide = 1;
            }
        }

        // With Fire1 neither pressed, held nor released this frame, the shoot and knife animation
        // state is cleared each frame.
        if ((Input.GetButtonUp("Fire1") == false) && (Input.GetButton("Fire1") == false) && (Input.GetButtonDown("Fire1") == false))
        {
            Anim.SetBool("Shoot", false);
            knifeState = 0;
            knifeTime = -1;
            Anim.SetInteger("KnifeState", knifeState);
        }

        // Both timers advance after the fire checks, so a timer set to 0 this frame is first
        // compared on the next frame.
        if (knifeTime != -1)
        {
            knifeTime += Time.deltaTime;
        }
        if (ShootTime != -1)
        {
            ShootTime += Time.deltaTime;
        }

        // Out of ammo, any weapon except the staff falls back to the knife, which needs none.
        if ((Ammo == 0) && (Weapon != 3))
        {
            Weapon = 0;
        }
    }

    /// <summary>
    /// Hides all four models and icons, then shows the one matching Weapon; a value outside 0 to 3
    /// leaves them all hidden.
    /// </summary>
    void SetWeaponMesh()
    {
        Knife.gameObject.SetActive(false);
        P90.gameObject.SetActive(false);
        Zat.gameObject.SetActive(false);
        Staff.gameObject.SetActive(false);

        WeapIconFold.transform.GetChild(0).gameObject.SetActive(false);
        WeapIconFold.transform.GetChild(1).gameObject.SetActive(false);
        WeapIconFold.transform.GetChild(2).gameObject.SetActive(false);
        WeapIconFold.transform.GetChild(3).gameObject.SetActive(false);

        if (Weapon == 0)
        {
            Knife.gameObject.SetActive(true);
            WeapIconFold.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            if (Weapon == 1)
            {
                P90.gameObject.SetActive(true);
                WeapIconFold.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                if (Weapon == 2)
                {
                    Zat.gameObject.SetActive(true);
                    WeapIconFold.transform.GetChild(2).gameObject.SetActive(true);
                }
                else
                {
                    if (Weapon == 3)
                    {
                        Staff.gameObject.SetActive(true);
                        WeapIconFold.transform.GetChild(3).gameObject.SetActive(true);
                    }
                }
            }
        }
    }
    ///CONDITIONS
    public static bool ConditionCallFromGoTHRgate;
    /// <summary>
    /// Selects the condition branch in SetContitionEffects; 0 and 1 mean no effects.
    /// </summary>
    public static int ContitionNOW;
    float TimerTick;
    float DamagePerTick;
    /// <summary>
    /// Added to MovementSpeed in Move; negative values slow the player.
    /// </summary>
    float SpeedAdd; // minus or plus
    /// <summary>
    /// -1 means no damaging condition is active and ConditionsAffect does not tick.
    /// </summary>
    float timer = -1;
    /// <summary>
    /// When set, any movement faster than 0.2 restarts the tick, so damage lands only after
    /// standing still for a full TimerTick.
    /// </summary>
    bool ResetTimerByWalking = false;
    ///
    bool DamageNoDefencable = false;
    bool ToxicAir = false;
    bool ColdDamage = false;
    bool HeatDamage = false;
    bool BeesDamage = false;
    bool Dark = false;
    bool SpawnRepl = false;
    bool SpawnGoaFlyBy = false;
    bool OriEnli = false;
    ///
    ///PARTICLES
    public GameObject Bees;
    public GameObject Rain;
    public GameObject Snow;
    public GameObject Fog;
    public GameObject Light;
    public GameObject ORIenligh;
    public GameObject GoauldAir;
    public GameObject GoauldRot;
    public ParticleSystem Replic;
    public GameObject FlashLight;
    ///
    public TextMeshProUGUI Con1;
    public TextMeshProUGUI Con2;
    ///FOOT
    float FootTimer;
    bool FootSound = false;
    public AudioSource P90shoot;
    public AudioSource ZATshoot;
    public AudioSource STAFFshoot;
    public AudioSource Foot1;
    public AudioSource Foot2;
    public AudioSource RepliAttackSound;
    public AudioSource BeeSwarmLoop;
    public AudioSource RainLoop;
    public AudioSource GoauldAirSound;
    public AudioSource StaffHit;
    public AudioSource PickItem;
    /// <summary>
    /// Every TimerTick seconds the active condition fires once: at most one visual event from the
    /// repl, fly-by and enlightenment chain, then at most one DamagePerTick from the damage chain.
    /// A hazard the player is protected against falls through to the next check, so a single tick
    /// never deals double damage.
    /// </summary>
    void ConditionsAffect()
    {
        if (timer != -1)
        {
            timer += Time.deltaTime;
            if ((PlayerRB.velocity.magnitude > 0.2f) && (ResetTimerByWalking == true))
            {
                timer = 0f;
            }
            if (timer >= TimerTick)
            {
                timer = 0f;
                if (SpawnRepl == true)
                {
                    RepliAttackSound.Play();
                    Replic.Play();
                }
                else if (SpawnGoaFlyBy == true)
                {
                    GoauldAirSound.Play();
                    // Turning the object off and on again restarts it so its particles play from
                    // the start.
                    GoauldAir.SetActive(false); // for new particle
                    GoauldAir.SetActive(true);
                    // Each air strike gets a random angle around the z axis.
                    GoauldRot.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
                }
                else if (OriEnli == true)
                {
                    ORIenligh.SetActive(false); // for new particle
                    ORIenligh.SetActive(true);
                }

                if (DamageNoDefencable == true)
                {
                    Lives -= DamagePerTick;
                }
                else
                {
                    // Example: toxic air alone costs 1 every 5 s without the mask, which is 12
                    // Lives per minute.
                    if ((ToxicAir == true) && (ToxicAirDefende == false))
                    {
                        Lives -= DamagePerTick;
                    }
                    else
                    {
                        if ((ColdDamage == true) && (ColdDamageDefence == false))
                        {
                            Lives -= DamagePerTick;
                        }
                        else
                        {
                            if ((HeatDamage == true) && (HeatDamageDefence == false))
                            {
                                Lives -= DamagePerTick;
                            }
                            else
                            {
                                if ((BeesDamage == true) && (BeesDamageDefence == false))
                                {
                                    Lives -= DamagePerTick;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Checked every frame the tick runs, so the flashlight object is on only while the scene
        // is dark and the flashlight item is owned.
        if ((Dark == true) && (Flashlight == true))
        {
            FlashLight.SetActive(true);
        }
        else
        {
            FlashLight.SetActive(false);
        }
    }

    /// <summary>
    /// Branches on the static ContitionNOW; codes not listed leave only the reset state.
    /// </summary>
    public void SetContitionEffects(int key)
    {
        ResetConditionEffects();

        if ((ContitionNOW == 1) || (ContitionNOW == 0))
        {
            Con1.text = "";
            Con2.text = "";
        }
        else if (ContitionNOW == 2)
        { // 2 toxic
            Con1.text = "";
            Con2.text = "Toxic air";
            timer = 0;
            TimerTick = 5;
            DamagePerTick = 1f;
            ToxicAir = true;
        }

        else if (ContitionNOW == 3)
        { // 3 HOT
            Con1.text = "";
            Con2.text = "Extreme heat";
            timer = 0;
            TimerTick = 20;
            DamagePerTick = 3f;
            HeatDamage = true;
        }

        else if (ContitionNOW == 4)
        { // 4 cold
            Con1.text = "";
            Con2.text = "Extreme cold";
            timer = 0;
            TimerTick = 10;
            DamagePerTick = 1f;
            ColdDamage = true;
        }

        else if (ContitionNOW == 5)
        { // 5 bee
            // Bees cost 0.15 every second, 9 Lives per minute, unless the bee mask flag is set.
            Con1.text = "";
            Con2.text = "Bee swarm";
            BeeSwarmLoop.Play();
            timer = 0;
            TimerTick = 1;
            DamagePerTick = 0.15f;
            Bees.SetActive(true);
            BeesDamage = true;
        }

        else if (ContitionNOW == 6)
        { // 6 rain
            Con1.text = "Raining";
            Con2.text = "";
            RainLoop.Play();
            // With MovementSpeed 1 this doubles the push factor from 1 to 2.
            SpeedAdd = 1f;
            Rain.SetActive(true);
        }

        else if (ContitionNOW == 7)
        { // 7 sticky
            Con1.text = "Sticky ground";
            Con2.text = "";
            SpeedAdd = -1f;
        }

        else if (ContitionNOW == 8)
        { // 8 snow
            Con1.text = "Snowing";
            Con2.text = "";
            SpeedAdd = 2f;
            Snow.SetActive(true);
        }

        else if (ContitionNOW == 9)
        { // 9 quick
            Con1.text = "";
            Con2.text = "Quicksand ground";
            ResetTimerByWalking = true;
            timer = 0;
            TimerTick = 10;
            // Paired with ResetTimerByWalking, quicksand deals 100 only after the player stands
            // still for 10 s; movement restarts the count.
            DamagePerTick = 100f;
            SpeedAdd = -0.5f;
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 10)
        { // 10 fog
            Con1.text = "Fog";
            Con2.text = "";
            Fog.SetActive(true);
        }
        else if (ContitionNOW == 11)
        { // 11 repl!!!
            Con1.text = "";
            Con2.text = "Replicator attack";
            timer = 0;
            // Replicators cost 10 every 40 s and no gear flag blocks it.
            TimerTick = 40;
            DamagePerTick = 10f;
            SpawnRepl = true;
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 12)
        { // 12 air
            Con1.text = "";
            Con2.text = "Goa'uld air strike";
            timer = 0;
            TimerTick = 60;
            DamagePerTick = 30f;
            SpawnGoaFlyBy = true;
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 13)
        { // 13 dark
            Con1.text = "Darknes";
            Con2.text = "";
            Light.SetActive(false);
            Dark = true;
        }
        else if (ContitionNOW == 14)
        { // 14 fog+toxic
            Con1.text = "Fog";
            Con2.text = "Toxic air";
            timer = 0;
            TimerTick = 5;
            DamagePerTick = 0.5f;
            Fog.SetActive(true);
            ToxicAir = true;
        }
        else if (ContitionNOW == 15)
        { // 15 ori
            Con1.text = "";
            Con2.text = "Ori's enlightenment";
            timer = 0;
            // One tick every 300 s for 95 damage, unaffected by gear.
            TimerTick = 300;
            DamagePerTick = 95f;
            OriEnli = true;
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 16)
        { // 16 snow+cold
            Con1.text = "Snowing";
            Con2.text = "Extreme cold";
            timer = 0;
            TimerTick = 20;
            DamagePerTick = 1f;
            SpeedAdd = 2f;
            Snow.SetActive(true);
            ColdDamage = true;

        }
        else if (ContitionNOW == 17)
        { // 17 sticky+bee
            Con1.text = "Sticky ground";
            Con2.text = "Bee swarm";
            BeeSwarmLoop.Play();
            timer = 0;
            TimerTick = 1;
            DamagePerTick = 0.1f;
            Bees.SetActive(true);
            SpeedAdd = -1f;
            BeesDamage = true;
        }
        else if (ContitionNOW == 18)
        { // 18 fog+bee
            Con1.text = "Fog";
            Con2.text = "Bee swarm";
            BeeSwarmLoop.Play();
            timer = 0;
            TimerTick = 1;
            DamagePerTick = 0.1f;
            Bees.SetActive(true);
            Fog.SetActive(true);
            BeesDamage = true;
        }
        else if (ContitionNOW == 19)
        { // 19 dark+heat
            Con1.text = "Darknes";
            Con2.text = "Extreme heat";
            timer = 0;
            TimerTick = 20;
            DamagePerTick = 3f;
            Light.SetActive(false);
            Dark = true;
            HeatDamage = true;
        }
        else if (ContitionNOW == 20)
        { // 20 cold+dark
            Con1.text = "Darknes";
            Con2.text = "Extreme Cold";
            timer = 0;
            TimerTick = 10;
            DamagePerTick = 0.4f;
            Light.SetActive(false);
            Dark = true;
            ColdDamage = true;
        }
        //HeatWeak
        else if (ContitionNOW == 21)
        { // 21 warm
            Con1.text = "Warm";
            Con2.text = "";
            timer = 0;
            TimerTick = 20;
            // A negative damage heals: Lives goes up by 1 every 20 s, but only while
            // HeatDamageDefence is false, since the branch requires the missing defence.
            DamagePerTick = -1f;
            HeatDamage = true;
        }
        //ColdBonas
        else if (ContitionNOW == 22)
        { // 22 cold
            Con1.text = "Cold";
            Con2.text = "";
            timer = 0;
            TimerTick = 10;
            // Heals 0.4 every 10 s through the cold branch, and only while ColdDamageDefence is
            // false.
            DamagePerTick = -0.4f;
            ColdDamage = true;
        }
        else if (ContitionNOW == 23)
        { // 23
            Con1.text = "Darknes";
            Con2.text = "Ori's enlightenment";
            timer = 0;
            TimerTick = 300;
            DamagePerTick = 95f;
            OriEnli = true;
            Light.SetActive(false);
            Dark = true;
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 24)
        { // 24 fog repl!!!
            Con1.text = "Fog";
            Con2.text = "Replicator attack";
            timer = 0;
            // Foggy replicators tick twice as often as code 11 for half the damage, so the rate is
            // the same 0.25 Lives per second.
            TimerTick = 20;
            DamagePerTick = 5f;
            SpawnRepl = true;
            Fog.SetActive(true);
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 25)
        { // 25 fog air
            Con1.text = "Fog";
            Con2.text = "Goa'uld air strike";
            timer = 0;
            TimerTick = 60;
            DamagePerTick = 35f;
            SpawnGoaFlyBy = true;
            Fog.SetActive(true);
            DamageNoDefencable = true;
        }
        else if (ContitionNOW == 26)
        { // 26
            Con1.text = "Raining";
            Con2.text = "Quicksand ground";
            RainLoop.Play();
            ResetTimerByWalking = true;
            timer = 0;
            TimerTick = 10;
            DamagePerTick = 100f;
            // Unlike code 9, this sets SpeedAdd positive, so the player moves faster while still
            // risking the quicksand tick.
            SpeedAdd = 0.5f;
            Rain.SetActive(true);
            DamageNoDefencable = true;
        }
    }
    /// <summary>
    /// Returns every effect to the no-condition state: the tick stops, speed bonus and damage are
    /// cleared, the main light is back on, particles and loops are off, and both labels are empty.
    /// </summary>
    public void ResetConditionEffects()
    {
        ResetTimerByWalking = false;
        // -1 keeps ConditionsAffect from ticking until a new condition sets it to 0.
        timer = -1;
        TimerTick = 0;
        DamagePerTick = 0;
        SpeedAdd = 0f; // minus or plus

        Bees.SetActive(false);
        Rain.SetActive(false);
        Snow.SetActive(false);
        Fog.SetActive(false);
        // Dark conditions switch this light off, so it is restored here before the next condition
        // is chosen.
        Light.SetActive(true);
        ORIenligh.SetActive(false);
        GoauldAir.SetActive(false);

        DamageNoDefencable = false;
        ToxicAir = false;
        ColdDamage = false;
        HeatDamage = false;
        BeesDamage = false;
        Dark = false;
        SpawnRepl = false;
        SpawnGoaFlyBy = false;
        OriEnli = false;

        Con1.text = "";
        Con2.text = "";
        // Looping audio started by bee and rain conditions must be stopped explicitly, as hiding
        // the particle objects does not stop it.
        BeeSwarmLoop.Stop();
        RainLoop.Stop();
    }
}
