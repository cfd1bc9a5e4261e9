/*
 * Runs the core round loop. It spawns an enemy and its boomerangs and tracks how many throws
 * remain. On a win or loss it tears the round down, then either queues the next round or opens the
 * game-over scene. activatedSpriteLevel counts 1 to 5 within a wave; SpawnEnemy reads it to choose
 * between a regular slime and BossGenerator, and the win path advances it. Control returns to
 * Update through the enemyBorn flag, which the next frame turns into a new spawn. Player,
 * LevelDesign, changeSpriteBG and the static boomerangCount are shared with other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(GameUI))]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can rely on it only from their Start onward. A second
    /// GameController would replace it.
    /// </summary>
    public static GameController Instance { get; private set; }
    public GameUI GameUI { get; private set; }

    [SerializeField]
    public static int boomerangCount = 0;

    /// <summary>
    /// Position within the current wave, from 1 to 5; 5 makes the next spawn a boss. It is set to 1
    /// in Start and on a loss, and advanced only in the win branch of GameOverSequenceCoroutine.
    /// </summary>
    public static int activatedSpriteLevel;

    [Header("Enemy & Boss Spawning")]
    [SerializeField] Vector2 enemyRespawnPosition;
    /// <summary>
    /// Raised by the win path and consumed by Update, which does the respawn on the following
    /// frame.
    /// </summary>
    public bool enemyBorn = false;
    bool overScreen = false;

    [Header("TXT Wave Boss Level")]
    public Text txtWaveLevel;
    public Text txtWaveLevel2;
    public GameObject goTXTWave;
    public int newFontSize;
    public Color newColorTxt;
    public bool txtSizeUp;
    public bool timerSizeCD;
    /// <summary>
    /// Bosses already shown in the current cycle. BossGenerator uses this list to pick the other
    /// boss of a pair, and empties it once it holds eight entries.
    /// </summary>
    public List<string> usedBosses = new List<string>();

    /// <summary>
    /// Last value drawn in SpawnEnemy. From wave 3 on the stage is past 2, so it holds the index
    /// returned by UseRandomPreset, and that index sizes the boomerang supply.
    /// </summary>
    int random;

    Player player;
    LevelDesign level;
    WeaponsSpawning weapons;
    ObjectOnEnemy obstacle;
    changeSpriteBG spriteBG;
    SoundEffects soundFX;

    public bool bossText = false;

    public Animator slimeAnimator;
    public GameObject slimeColider;
    /// <summary>
    /// Set when the final boomerang hits and cleared at the next spawn.
    /// </summary>
    public bool death = false;
    private void Awake()
    {
        Instance = this;
        GameUI = GetComponent<GameUI>();
    }

    private void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
        weapons = GetComponent<WeaponsSpawning>();
        obstacle = GetComponent<ObjectOnEnemy>();
        spriteBG = GameObject.Find("Background_Jogo").GetComponent<changeSpriteBG>();
        soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();

        // Caches the animator (child 0) and collider (child 1) of the slime or boss placed in the
        // scene. If several objects match, the last one found wins.
        GameObject[] slimes = GameObject.FindGameObjectsWithTag("Slime");

        foreach (GameObject enemy in slimes)
        {
            if(enemy.GetComponent<SlimeRotation>() != null || enemy.GetComponent<BossRotation>() != null)
            {
                slimeAnimator = enemy.transform.GetChild(0).GetComponent<Animator>();
                slimeColider = enemy.transform.GetChild(1).gameObject;
            }
        }

        // WavesAndStages runs before the progress fields are reset to stage 1 and wave 1, and runs
        // again inside SpawnEnemy after the reset.
        level.WavesAndStages();

        player.stageHighScore = 1;
        player.highscore = 0;
        player.waveHighscore = 1;
        level.wave = player.waveHighscore;
        level.stage = player.stageHighScore;

        SpawnBoomerang();

        // Read after SpawnBoomerang but before SpawnEnemy, so the first round uses the amount
        // LevelDesign held before the spawn. Later rounds read it after SpawnEnemy in Update.
        boomerangCount = (int)level.amountBoomerang;
        SpawnEnemy();

        GameUI.SetInitialDisplayedBoomerangCount(boomerangCount);

        activatedSpriteLevel = 1;
        GameUI.stageUI();
    }
    
    public void Update()
    {
        // Order matters here. SpawnEnemy may change level.amountBoomerang, and BossGenerator sets
        // it before its first yield, so the count is read only after SpawnEnemy returns.
        if (enemyBorn)
        {
            SpawnEnemy();
            death = false;
            boomerangCount = (int)level.amountBoomerang;
            SpawnBoomerang();
            GameUI.SetInitialDisplayedBoomerangCount(boomerangCount);
            enemyBorn = false;
        }

        // While txtSizeUp is set, the wave text grows 7 points every frame. TimerSize clears the
        // flag after 0.5 s, so at 60 frames per second the text grows about 30 × 7 = 210 points.
        // TimerSizeStop then resets it to 100 another 0.4 s later.
        if(txtSizeUp)
        {
            goTXTWave.SetActive(true);
            txtWaveLevel.fontSize += 7;
            txtWaveLevel2.fontSize += 7;

            // timerSizeCD starts the sound and the timer once per announcement rather than on
            // every frame.
            if (timerSizeCD)
            {
                soundFX.sfxShowBoss();
                timerSizeCD = false;
                StartCoroutine(TimerSize());
            }
        }
    }

    public void UpdateSlimes()
    {
        // Called after each Instantiate so OnSuccessfulBoomerangHit acts on the enemy that was
        // just spawned.
        GameObject[] slimes = GameObject.FindGameObjectsWithTag("Slime");

        foreach (GameObject enemy in slimes)
        {
            if(enemy.GetComponent<SlimeRotation>() != null || enemy.GetComponent<BossRotation>() != null)
            {
                slimeAnimator = enemy.transform.GetChild(0).GetComponent<Animator>();
                slimeColider = enemy.transform.GetChild(1).gameObject;            }
        }
    }

    public void OnSuccessfulBoomerangHit()
    {
        // This method never changes the count. At zero or below, the cached enemy's collider
        // sprite is hidden and its "checkMorte" death animation starts. Otherwise the next
        // boomerang is spawned.
        if (boomerangCount <= 0)
        {
            slimeColider.GetComponent<SpriteRenderer>().enabled = false;
            death = true;
            slimeAnimator.SetBool("checkMorte", true);
        }
        else
        {
            SpawnBoomerang();
        }
    }

    public void SpawnBoomerang()
    {
        weapons.SpawnBoomerang();
        // UpdateBoomerang runs only after weapons.SpawnBoomerang has placed the new boomerang.
        GetComponent<BoomerangBezier>().UpdateBoomerang();
    }

    public void SpawnEnemy()
    {
        // The stage always follows the saved stageHighScore, which the win path increments.
        level.stage = player.stageHighScore;
        spriteBG = GameObject.Find("Background_Jogo").GetComponent<changeSpriteBG>();

        // True on stages 1, 6, 11 and so on, the first stage of each five-stage wave. For stage 6,
        // (6 - 1) % 5 = 0.
        if ((level.stage - 1) % 5 == 0)
        {
            spriteBG.ChangeSpriteWithBoss();
        }

        // Boss stages leave through BossGenerator and skip the boomerang ranges and slime colour
        // below.
        if (activatedSpriteLevel == 5)
        {
            StartCoroutine(BossGenerator());
            return;
        }
        else
        {
            if (level.stage == 1)
            {
                int[] firstStage = { 1, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
                obstacle.UseCustomPreset(firstStage);
            }
            else if (level.stage == 2)
            {
                // Integer Random.Range excludes its maximum, so results 0 to 4 map onto five
                // chosen presets.
                random = Random.Range(0, 5);

                switch (random)
                {
                    case 0:
                        obstacle.UseCustomPreset(obstacle.presets[1]);
                        break;
                    case 1:
                        obstacle.UseCustomPreset(obstacle.presets[2]);
                        break;
                    case 2:
                        obstacle.UseCustomPreset(obstacle.presets[5]);
                        break;
                    case 3:
                        obstacle.UseCustomPreset(obstacle.presets[9]);
                        break;
                    case 4:
                        obstacle.UseCustomPreset(obstacle.presets[10]);
                        break;
                }
            }
            else
            {
                if (level.wave == 1)
                {
                    // Nine outcomes, 0 to 8, map onto presets 0–3, 5, 6 and 8–10. Presets 4 and 7
                    // are not used in wave 1.
                    random = Random.Range(0, 9);
                    switch (random)
                    {
                        case 0:
                            obstacle.UseCustomPreset(obstacle.presets[0]);
                            break;
                        case 1:
                            obstacle.UseCustomPreset(obstacle.presets[1]);
                            break;
                        case 2:
                            obstacle.UseCustomPreset(obstacle.presets[2]);
                            break;
                        case 3:
                            obstacle.UseCustomPreset(obstacle.presets[3]);
                            break;
                        case 4:
                            obstacle.UseCustomPreset(obstacle.presets[5]);
                            break;
                        case 5:
                            obstacle.UseCustomPreset(obstacle.presets[6]);
                            break;
                        case 6:
                            obstacle.UseCustomPreset(obstacle.presets[8]);
                            break;
                        case 7:
                            obstacle.UseCustomPreset(obstacle.presets[9]);
                            break;
                        case 8:
                            obstacle.UseCustomPreset(obstacle.presets[10]);
                            break;
                    }
                }
                else
                {
                    // The returned preset index is kept so the wave-3 block below can size the
                    // boomerang supply to it.
                    random = obstacle.UseRandomPreset();
                }
            }
        }

        // From wave 3 on, the count is drawn from 6 up to an exclusive maximum that depends on the
        // preset. For preset 9, Random.Range(6, 12) gives 6 to 11. Preset 0, or any value not
        // listed, gets 6 to 12.
        if (level.wave >= 3)
        {
            if (random == 4 || random == 7)
            {
                level.amountBoomerang = Random.Range(6, 9);
            }
            else if (random == 3 || random == 6 || random == 8)
            {
                level.amountBoomerang = Random.Range(6, 10);
            }
            else if (random == 1 || random == 2 || random == 5 || random == 10)
            {
                level.amountBoomerang = Random.Range(6, 11);
            }
            else if (random == 9)
            {
                level.amountBoomerang = Random.Range(6, 12);
            }
            else
            {
                level.amountBoomerang = Random.Range(6, 13);
            }
        }

        level.WavesAndStages();
   
        // The switch covers all five outcomes, so standardEnemy is always replaced before
        // Instantiate.
        switch (Random.Range(0, 5))
        {
            case 0:
                level.standardEnemy = Resources.Load("Enemy/Enemy/SlimeBlue") as GameObject;
                break;
            case 1:
                level.standardEnemy = Resources.Load("Enemy/Enemy/SlimeGreen") as GameObject;
                break;
            case 2:
                level.standardEnemy = Resources.Load("Enemy/Enemy/SlimePinky") as GameObject;
                break;
            case 3:
                level.standardEnemy = Resources.Load("Enemy/Enemy/SlimePurple") as GameObject;
                break;
            case 4:
                level.standardEnemy = Resources.Load("Enemy/Enemy/SlimeYellow") as GameObject;
                break;
        }

        Instantiate(level.standardEnemy, enemyRespawnPosition, Quaternion.identity);
        UpdateSlimes();
    }

    public void StartGameOverSequence(bool win)
    {
        // SavePlayer runs before the coroutine increments highscore and stageHighScore, so the
        // save holds the values from before this win.
        player.SavePlayer();
        overScreen = true;
        // Started by name, so StopCoroutine can also stop it by that name.
        StartCoroutine("GameOverSequenceCoroutine", win);
    }

    IEnumerator GameOverSequenceCoroutine(bool win)
    {
       
        if (win)
        {
            GameUI.ResetBoomeCount();

            player.highscore++;
            player.stageHighScore++;

            // A realtime wait is unaffected by Time.timeScale and still yields at least one frame.
            yield return new WaitForSecondsRealtime(0.001f);

            GameObject[] slimes = GameObject.FindGameObjectsWithTag("Slime");
            
            foreach (GameObject enemy in slimes)
            {
                // Runs once per slime found, so the dying sound and the asset unload repeat for
                // each slime.
                soundFX.EnemyDiying();
                Destroy(enemy);
                level.standardEnemy = null;
                level.bossEnemy = null;
                Resources.UnloadUnusedAssets();
                print("vnfjgnvureignivoz");
            }

            GameObject[] boomerangs = GameObject.FindGameObjectsWithTag("Boomerang");
            foreach (GameObject boomerang in boomerangs)
            {
                Destroy(boomerang);
            }

            GameObject[] cristals = GameObject.FindGameObjectsWithTag("Cristal");

            foreach (GameObject cristal in cristals)
            {
                Destroy(cristal);
            }

            // Within a wave this steps 1→2→3→4. From 4 it moves to 5 and starts the "Boss" text. A
            // won round at 5 wraps to 1 and advances the wave, so each wave has five stages with
            // the boss last.
            if (activatedSpriteLevel <= 3)
            {
                activatedSpriteLevel++;
            }
            else if (activatedSpriteLevel == 5)
            {
                activatedSpriteLevel = 1;

                player.waveHighscore++;
                level.wave++;
                soundFX.WaveSound();
            }
            else if (activatedSpriteLevel == 4)
            {
                activatedSpriteLevel = 5;
                txtWaveLevel.text = "Boss";
                txtSizeUp = true;
                timerSizeCD = true;
            }
            GameUI.stageUI();
            // Update spawns the next enemy on the following frame.
            enemyBorn = true;
        }
        else
        {
            yield return new WaitForSecondsRealtime(0.5f);

            activatedSpriteLevel = 1;
            GameObject[] boomerangs = GameObject.FindGameObjectsWithTag("Boomerang");
            foreach (GameObject boomerang in boomerangs)
            {
                // Destroying the parent removes each boomerang together with its holder.
                Destroy(boomerang.transform.parent.gameObject);
            }
            GameObject[] enemys = GameObject.FindGameObjectsWithTag("Slime");

            foreach (GameObject enemy in enemys)
            {
                Destroy(enemy);
            }

            // overScreen is cleared after the load, so the game-over scene is added once per
            // StartGameOverSequence.
            if (!SceneManager.GetSceneByName("gameOver").isLoaded && overScreen)
            {
                SceneManager.LoadScene("gameOver", LoadSceneMode.Additive);
                overScreen = false;
            }
        }

    }

    IEnumerator UnloadScene()
    {
        yield return new WaitForSeconds(0.02f);
        SceneLoader.Instance.Unload("game");
    }

    IEnumerator TimerSize()
    {
        yield return new WaitForSeconds(0.5f);

        txtSizeUp = false;
        StartCoroutine(TimerSizeStop());
    }

    IEnumerator TimerSizeStop()
    {
        yield return new WaitForSeconds(0.4f);

        txtWaveLevel.fontSize = 100;
        txtWaveLevel2.fontSize = 100;

        goTXTWave.SetActive(false);
    }

    IEnumerator BossGenerator()
    {
        // Stays true while the boss is being chosen and during the 0.8 s wait.
        bossText = true;

        level.WavesAndStages();

        // A boss is chosen and instantiated only when stage is a multiple of 5.
        if (level.stage % 5 == 0)
        {
            
            if(usedBosses.Count == 8)
            {
                usedBosses.Clear();
            }

            // The boss follows the background index that changeSpriteBG saved, so each background
            // has its own boss set.
            switch (spriteBG.savedRandom)
            {
                case 0:
                    level.bossEnemy = Resources.Load("Enemy/Boss/Devil") as GameObject;
                    usedBosses.Add("Devil");
                    // Fixed amounts apply only in wave 1. They are set before the first yield, so
                    // Update reads them as soon as SpawnEnemy returns.
                    if (level.wave == 1)
                    {
                        level.amountBoomerang = 6;
                    }
                    break;
                case 1:
                    
                    // Indices 1 to 3 each pair two bosses. With neither used, a coin flip picks
                    // one; once one is in usedBosses, the other is chosen.
                    if (!usedBosses.Contains("Pirate") && !usedBosses.Contains("Tutu"))
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            level.bossEnemy = Resources.Load("Enemy/Boss/Pirate") as GameObject;
                            usedBosses.Add("Pirate");
                            if (level.wave == 1)
                            {
                                level.amountBoomerang = 5;
                            }
                        }
                        else
                        {
                            level.bossEnemy = Resources.Load("Enemy/Boss/Tutu") as GameObject;
                            usedBosses.Add("Tutu");
                            if (level.wave == 1)
                            {
                                level.amountBoomerang = 6;
                            }
                        }
                    }
                    else if (usedBosses.Contains("Pirate"))
                    {
                        level.bossEnemy = Resources.Load("Enemy/Boss/Tutu") as GameObject;
                        usedBosses.Add("Tutu");
                    }
                    else if(usedBosses.Contains("Tutu"))
                    {
                        level.bossEnemy = Resources.Load("Enemy/Boss/Pirate") as GameObject;
                        usedBosses.Add("Pirate");
                    }

                    break;
                case 2:
                 
                    if (!usedBosses.Contains("5Eyes") && !usedBosses.Contains("Doctor"))
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            level.bossEnemy = Resources.Load("Enemy/Boss/5Eyes") as GameObject;
                            usedBosses.Add("5Eyes");
                        }
                        else
                        {
                            level.bossEnemy = Resources.Load("Enemy/Boss/Doctor") as GameObject;
                            usedBosses.Add("Doctor");
                        }

                    }
                    else if (usedBosses.Contains("5Eyes"))
                    {
                        level.bossEnemy = Resources.Load("Enemy/Boss/Doctor") as GameObject;
                        usedBosses.Add("Doctor");
                    }
                    else if (usedBosses.Contains("Doctor"))
                    {
                        level.bossEnemy = Resources.Load("Enemy/Boss/5Eyes") as GameObject;
                        usedBosses.Add("5Eyes");
                    }

                    break;
                case 3:
                   
                    if (!usedBosses.Contains("Peixaralho") && !usedBosses.Contains("Esguicho"))
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            level.bossEnemy = Resources.Load("Enemy/Boss/Peixaralho") as GameObject;
                            usedBosses.Add("Peixaralho");
                        }
                        else
                        {
                            level.bossEnemy = Resources.Load("Enemy/Boss/Esguicho") as GameObject;
                            usedBosses.Add("Esguicho");
                        }

                    }
                    else if (usedBosses.Contains("Peixaralho"))
                    {
                        level.bossEnemy = Resources.Load("Enemy/Boss/Esguicho") as GameObject;
                        usedBosses.Add("Esguicho");
                    }
                    else if (usedBosses.Contains("Esguicho"))
                    {
                        level.bossEnemy = Resources.Load("Enemy/Boss/Peixaralho") as GameObject;
                        usedBosses.Add("Peixaralho");
                    }


                    break;
                case 4:
                  
                    level.bossEnemy = Resources.Load("Enemy/Boss/Cyclops") as GameObject;
                    usedBosses.Add("Cyclops");

                    break;

            }

            // The boss appears 0.8 s after the choice, with a fixed obstacle layout instead of a
            // preset.
            yield return new WaitForSeconds(0.8f);
            int[] lastStage = { 2, 3, 3, 1, 3, 3, 3, 1, 3, 3, 3, 3 };
            obstacle.UseCustomPreset(lastStage);

            bossText = false;

            Instantiate(level.bossEnemy, enemyRespawnPosition, Quaternion.identity);
            UpdateSlimes();
        }
    }
}
