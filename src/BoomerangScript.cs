/*
 * Drives one boomerang from tap to outcome. A tap in Update marks it thrown, and FixedUpdate then
 * moves its parent along the bPoints path toward bTarget while spinning it. OnCollisionEnter2D
 * settles the outcome when it touches a Slime or another Boomerang. It either sticks into the
 * enemy and scores, or, if it hits a boomerang or lands too close to a stuck one, it starts game
 * over or spends an extra life. Spending a life consumes a PlayFab item and leaves the respawn to
 * WeaponsSpawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class BoomerangScript : MonoBehaviour
{
    public Rigidbody2D rb;
    /// <summary>
    /// Index of the next bPoints entry to head for. It starts at 1, so bPoints[0] is never a
    /// target.
    /// </summary>
    private int index = 1;
    public PolygonCollider2D halfCollider;
    public PolygonCollider2D boomerangCollider;
    [SerializeField]
    private Vector2 throwForce;
    [SerializeField]
    private Vector2 impulsePoint1;
    [SerializeField]
    private Vector2 impulsePoint2;
    [SerializeField]
    private Vector2 impulsePoint3;    
    [SerializeField]
    private Vector2 impulsePoint4;
    public GameObject gameObjectBoom;
    public Vector3[] bPoints = new Vector3[10];
    public ParticleSystem hitParticles;
    public ParticleSystem legendaryParticles;
    public Touch touch;
    [Header("Kick Impulse Force")]
    public Vector2 kickForce;
    public float rotationSpeed;

    public bool activeRotation;
    public bool isActive;
    public bool scoreUp;
    /// <summary>
    /// Set once an outcome is chosen. It halts MoveBoomerang and makes OnCollisionEnter2D ignore
    /// later contacts, which can still arrive because Destroy on the colliders takes effect only at
    /// the end of the frame.
    /// </summary>
    private bool collided;

    [SerializeField]
    private float boomerangSpeed;

    private bool result;

    public Vector3 bStart;
    public Vector3 bTarget;

    private SoundEffects soundFX;
    private Player player;
    private OptionsInfo optionsInfo;
    private AcessoriesInfo acc;
    private WeaponsSpawning spawn;
    private GameController ctrl;

    private void Awake()
    {
        this.rb = GetComponent<Rigidbody2D>();
        this.gameObjectBoom = gameObject;
        this.legendaryParticles = gameObject.GetComponent<ParticleSystem>();
        this.isActive = true;
    }

    private void Start()
    {
        this.soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
        this.player = GameObject.Find("scriptSave").GetComponent<Player>();
        this.optionsInfo = GameObject.Find("OptionsInfo").GetComponent<OptionsInfo>();
        // GetComponent returns the same ParticleSystem that Awake put in legendaryParticles, so
        // both fields refer to the one system on this object.
        this.hitParticles = GetComponent<ParticleSystem>();
        this.acc = GameObject.Find("AcessoriesInfo").GetComponent<AcessoriesInfo>();
        this.ctrl = GameObject.Find("GameController").GetComponent<GameController>();
    }

    private void Update()
    {
        // Taps are ignored while the accessories panel is open or ctrl.bossText is set.
        if (acc.panel.panel.activeSelf == false)
        {
            if (Input.GetMouseButtonDown(0) || touch.tapCount > 0)
            {
                if(ctrl.bossText == false)
                {
                    // isActive is true only until the first throw, so each boomerang lowers
                    // boomerangCount and the displayed count once.
                    if (isActive)
                    {
                        soundFX.ThrowBoomerangSound();
                        this.isActive = false;
                        this.activeRotation = true;
                        DestroyTxt.destroyTrue = true;
                        GameController.boomerangCount--;
                        GameController.Instance.GameUI.DecrementDisplayedBoomerangCount();
                    }
                }

            }
        }
    }

    private void FixedUpdate()
    {
        if (isActive == false && collided == false)
        {
            this.MoveBoomerang();
        }
        if(activeRotation)
        {
            // Spins by rotationSpeed degrees about Z on each physics step, including after a
            // clash, where rotationSpeed is set to -20 for the fall.
            transform.Rotate(new Vector3(0, 0, this.rotationSpeed));
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Slime" && collided == false)
        {
            // True when this hit lands within 0.725 units of a boomerang already stuck in an
            // enemy. That case is handled as a clash, not a stick.
            bool test = this.DistanceTest();
            this.soundFX.EnemyHitSoundEffect();
            this.ShowHitParticles();
            if (test)
            {
                // Without an extra life, the boomerang stops, is kicked away by the kickForce
                // impulse, loses both colliders so it passes through everything, and falls under
                // gravity while game over starts.
                if (acc.extraLife == false)
                {
                    this.soundFX.BoomerangHitAnotherBoomerang();

                    if (optionsInfo.vibrateTurn == false)
                    {                     
                        Vibration.Vibrate(55);
                    }

                    this.collided = true;
                    rb.velocity = new Vector2(0, 0);
                    rb.AddForce(kickForce, ForceMode2D.Impulse);
                    Destroy(boomerangCollider);
                    Destroy(halfCollider);
                    rb.gravityScale = 1f;
                    GameController.Instance.StartGameOverSequence(false);
                }
                else
                {
                    // With an extra life, the same knock-away happens, but extraLife is cleared at
                    // once and UseLife restores a boomerang. lifeAmount drops only when PlayFab
                    // confirms the consume.
                    spawn = GameObject.Find("GameController").GetComponent<WeaponsSpawning>();
                    StartCoroutine(spawn.UseLife());
                    acc.extraLife = false;
                    this.collided = true;
                    rb.velocity = new Vector2(0, 0);
                    rb.AddForce(kickForce, ForceMode2D.Impulse);
                    Destroy(boomerangCollider);
                    Destroy(halfCollider);
                    rotationSpeed = -20f;
                    rb.gravityScale = 1f;
                    PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest() { ConsumeCount = 1, ItemInstanceId = acc.lifeId }, result => 
                    {
                        player.lifeAmount--;
                        player.SavePlayer();
                    }, error => { Debug.LogError(error.GenerateErrorReport()); });
                    StartCoroutine( Wait());
                }
            }
            else
            {
                // On a clean hit, the boomerang turns kinematic and its parent rig becomes a child
                // of the enemy's collider, so it moves with the enemy. halfCollider stays, so the
                // stuck boomerang can still be struck.
                this.collided = true;
                rb.velocity = new Vector2(0, 0);
                rb.bodyType = RigidbodyType2D.Kinematic;
                this.isActive = false;
                player.highscore++;
                this.activeRotation = false;
                Destroy(boomerangCollider);
                transform.parent.SetParent(collision.collider.transform);
                if (collision.gameObject.name == "colliderDoctor")
                {
                    collision.transform.parent.GetComponent<BossRotation>().amountBoomerang++;
                    collision.transform.parent.GetComponent<BossRotation>().DoctorAnim();
                }
                GameController.Instance.OnSuccessfulBoomerangHit();
                transform.rotation = Quaternion.Euler(0, 0, 90);
                // Removing this component ends Update, FixedUpdate and collision handling for the
                // stuck boomerang.
                Destroy(GetComponent<BoomerangScript>());
            }
        }

        // Direct contact with another boomerang has the same two outcomes as a clash found by
        // DistanceTest.
        if (collision.collider.tag == "Boomerang" && collided == false)
        {
            this.soundFX.BoomerangHitAnotherBoomerang();

            if (optionsInfo.vibrateTurn == false)
            {              
                Vibration.Vibrate(55);
            }
            if (acc.extraLife == false)
            {
                this.collided = true;
                rb.velocity = new Vector2(0, 0);
                rb.AddForce(kickForce, ForceMode2D.Impulse);
                Destroy(boomerangCollider);
                Destroy(halfCollider);
                rotationSpeed = -20f;
                rb.gravityScale = 1f;
                GameController.Instance.StartGameOverSequence(false);
            }
            else
            {
                spawn = GameObject.Find("GameController").GetComponent<WeaponsSpawning>();
                StartCoroutine(spawn.UseLife());
                acc.extraLife = false;
                this.collided = true;
                rb.velocity = new Vector2(0, 0);
                rb.AddForce(kickForce, ForceMode2D.Impulse);
                Destroy(boomerangCollider);
                Destroy(halfCollider);
                rotationSpeed = -20f;
                rb.gravityScale = 1f;
                PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest() { ConsumeCount = 1, ItemInstanceId = acc.lifeId }, result => 
                {
                    player.lifeAmount--;
                    // If the consumed item reports no remaining uses, waterAcquired is cleared
                    // before saving.
                    if (result.RemainingUses == 0)
                    {
                        player.waterAcquired = false;
                    }
                    player.SavePlayer();
                }, error => { Debug.LogError(error.GenerateErrorReport()); });
                StartCoroutine(Wait());
            }
        }
    }

    /// <summary>
    /// Removes the whole rig 3 seconds after an extra life is spent.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3f);
        Destroy(transform.parent.gameObject);
    }
    private bool DistanceTest()
    {
        List<GameObject> boomList = new List<GameObject>();
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Boomerang").Length; i++)
        {           
            // Keeps only boomerangs whose parent has a parent, which the stick branch sets up by
            // reparenting the rig under an enemy.
            if (GameObject.FindGameObjectsWithTag("Boomerang")[i].transform.parent.parent != null)
            {
                boomList.Add(GameObject.FindGameObjectsWithTag("Boomerang")[i]);
            }
        }
        for (int i = 0; i < boomList.Count; i++)
        {
            // Example: a stuck boomerang 0.5 units away returns true at once, while one at 0.8
            // counts as clear and the scan goes on.
            if (Vector2.Distance(transform.position, boomList[i].transform.position) < 0.725f)
            {
                result = true;
                break;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }

    public void MoveBoomerang()
    {
        // Example: with 10 bPoints, the boomerang visits points 1 to 9 in order, moving on once it
        // is within 0.1 units of each, then heads for bTarget.
        if (index < bPoints.Length)
        {
            if (Vector2.Distance(transform.position, bPoints[index]) > 0.1f)
            {
                // Time.deltaTime inside FixedUpdate is the fixed step, so a speed of 10 with a
                // 0.02 step moves 0.2 units.
                transform.parent.position = Vector2.MoveTowards(transform.position, bPoints[index], boomerangSpeed * Time.deltaTime);
            }
            else if (index < bPoints.Length)
            {
                // The step that reaches a point only advances index and does not move the
                // boomerang.
                index++;
            }
        }
        else
        {
            transform.parent.position = Vector2.MoveTowards(transform.position, bTarget, boomerangSpeed * Time.deltaTime);
        }
    }

    public void ShowHitParticles()
    {
        hitParticles.Play();
    }

    public void ShowLegendaryParticles()
    {
        legendaryParticles.Play();
    }
}
