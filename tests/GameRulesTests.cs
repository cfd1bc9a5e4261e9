/*
 * Tests the game's rule scripts one rule at a time. It checks the level tables from
 * LevelDesign.WavesAndStages, the slime and boss rotation patterns, the choice of background and
 * ambience, and obstacle and crystal placement from slot values. It also checks that the stage
 * panels cycle and that game over keeps only better records. Most tests enter the game scene
 * through ToGame, overwrite public fields on the live components, then step frames so each
 * assertion reads state after a known count. Random.InitState is set again before calls that draw
 * random numbers, so a test can predict or replay those draws.
 */
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameRulesTests : GameTest
{
    /// <summary>
    /// Places the Resources prefab at (5, 0, 0) and returns its component of type T. The path must
    /// name a GameObject prefab that carries that component.
    /// </summary>
    static T Spawn<T>(string path)
    {
        return Object.Instantiate(Resources.Load(path) as GameObject, new Vector3(5, 0, 0), Quaternion.identity).GetComponent<T>();
    }

    /// <summary>
    /// Steps one frame per loop and records speedRotation after it, so index i holds the speed
    /// after i + 1 frames and Last() is the speed after the final frame.
    /// </summary>
    static List<float> Speeds(SlimeRotation slime, int frames)
    {
        var speeds = new List<float>();
        for (int i = 0; i < frames; i++) { Host.Frame(); speeds.Add(slime.speedRotation); }
        return speeds;
    }

    [Fact]
    public void Level_design_sets_the_tutorial_stages_later_waves_and_their_bosses()
    {
        // LevelDesign sits on a bare GameObject, so WavesAndStages runs without the game scene.
        // Set writes wave, stage and boomerang count, runs the tables and returns pattern, minimum
        // speed and count. The default of 99 shows when a stage leaves amountBoomerang as it was.
        var level = new GameObject("level", typeof(LevelDesign)).GetComponent<LevelDesign>();
        (int, int, float) Set(int wave, int stage, float boomerangs = 99)
        {
            (level.wave, level.stage, level.amountBoomerang) = (wave, stage, boomerangs);
            level.WavesAndStages();
            // Every call must pick a direction of exactly -1 or 1.
            Assert.Contains(level.slimeDirection, new[] { -1, 1 });
            return (level.slimePattern, level.slimeMinSpeed, level.amountBoomerang);
        }
        // Wave 1 stages 1 and 2 give pattern 0, speed 60 and then 3 and 4 boomerangs; by stage 3 a
        // pattern from 1 to 3 is already drawn.
        Assert.Equal((0, 60, 3f), Set(1, 1));
        Assert.Equal((0, 60, 4f), Set(1, 2));
        Assert.InRange(Set(1, 3).Item1, 1, 3);
        // Stage 5 keeps the 99 passed in, as do wave 3 stage 12 and wave 9 stage 44 below, while
        // wave 2 stage 7 sets 3 to 5 boomerangs.
        Assert.Equal((0, 60, 99f), Set(1, 5));
        Assert.InRange(Set(2, 7).Item3, 3, 5);
        Assert.Equal(99f, Set(3, 12).Item3);
        // Reads the speed left by the wave 3 call. In wave 3 it must be 70, 60 or 15, and after
        // the wave 9 call on the later line it must be 95, 85 or 35.
        Assert.Contains(level.slimeMinSpeed, new[] { 70, 60, 15 });
        Assert.InRange(Set(3, 15).Item3, 7, 12);
        (int pattern, int speed, float count) = Set(9, 45);
        Assert.Equal((0, 60), (pattern, speed));
        Assert.InRange(count, 7, 12);
        Assert.Equal(99f, Set(9, 44).Item3);
        Assert.Contains(level.slimeMinSpeed, new[] { 95, 85, 35 });
    }

    [Fact]
    public void Slime_patterns_glide_speed_up_or_swing_between_the_speeds()
    {
        ToGame();
        // Single(s => s) keeps the one Slime-tagged object that actually has a SlimeRotation,
        // which is the scene's own slime.
        SlimeRotation glide = Tagged().Select(s => s.GetComponent<SlimeRotation>()).Single(s => s);
        LevelDesign level = Get<LevelDesign>("scriptLevel");
        (level.slimePattern, level.slimeMinSpeed, level.slimeMaxSpeed, level.slimeAccel, level.slimeDeAccel) = (1, 50, 100, 20, 50);
        SlimeRotation speedUp = Spawn<SlimeRotation>("Enemy/Enemy/SlimeBlue");
        Speeds(speedUp, 51);
        // After 51 frames the speed is about 70, which is 20 above the starting 50.
        Assert.InRange(speedUp.speedRotation, 69, 71);
        // 200 more frames reach the maximum of 100 and hold there, with 1 of slack.
        Assert.InRange(Speeds(speedUp, 200).Last(), 100, 101);
        Assert.Equal(60, glide.speedRotation);
        // The rotation also drives the WheelJoint2D motor at 60 in the sign of slimeDirection.
        Assert.Equal(60 * level.slimeDirection, glide.GetComponent<WheelJoint2D>().motor.motorSpeed);

        level.slimePattern = 2;
        level.slimeAccel = 50;
        // Pattern 2 with acceleration 50 should swing: over 400 frames the speed tops out near
        // 100, holds at that exact peak for at least 100 samples, and later falls below 50.
        List<float> swing = Speeds(Spawn<SlimeRotation>("Enemy/Enemy/SlimeGreen"), 400);
        // IndexOf gives the first frame at the peak, so Skip(top) looks only at the samples from
        // the climb's end onward.
        int top = swing.IndexOf(swing.Max());
        Assert.InRange(swing.Max(), 100, 101.1f);
        Assert.True(swing.Count(v => v == swing.Max()) >= 100);
        Assert.Contains(swing.Skip(top), v => v < 50);

        // Setting the controller's death flag stops the spawned slime; one frame later its speed
        // is 0.
        Get<GameController>("GameController").death = true;
        Host.Frame();
        Assert.Equal(0, speedUp.speedRotation);
    }

    /// <summary>
    /// FindGameObjectsWithTag returns active objects only.
    /// </summary>
    static GameObject[] Tagged() { return GameObject.FindGameObjectsWithTag("Slime"); }

    [Fact]
    public void Boss_patterns_flip_stop_double_and_follow_the_Doctors_hits()
    {
        ToGame();
        BossRotation flip = Spawn<BossRotation>("Enemy/Boss/Devil");
        BossRotation doubling = Spawn<BossRotation>("Enemy/Boss/5Eyes");
        BossRotation pause = Spawn<BossRotation>("Enemy/Boss/Peixaralho");
        BossRotation doctor = Spawn<BossRotation>("Enemy/Boss/Doctor");
        BossRotation twoHitsInOneSwing = Spawn<BossRotation>("Enemy/Boss/Doctor");
        twoHitsInOneSwing.amountBoomerang = 2;
        // At 150 frames nothing has switched yet. Two frames later Devil has flipped to -1, 5Eyes
        // has doubled speedMax from 20 to 40, Peixaralho has stopped, and Devil's next interval is
        // 3, 4 or 5.
        Run("frames 150");
        Assert.Equal((1, 20f, 60f), (flip.direction, doubling.speedMax, pause.speedRotation));
        Run("frames 2");
        Assert.Equal((-1, 40f, 0f), (flip.direction, doubling.speedMax, pause.speedRotation));
        Assert.Contains(flip.timerReference, new[] { 3f, 4f, 5f });
        // At frame 179 Peixaralho is turning at 60 again, so its stop ends within 27 frames of
        // being seen.
        Run("frames 27");
        Assert.Equal(60, pause.speedRotation);

        // doctorCounter follows amountBoomerang. With 1 the first Doctor counts 1 after 150
        // frames, and raising it to 2 brings it to 2 after 152 more. The second Doctor, set to 2
        // from the start, must also show 2.
        doctor.amountBoomerang = 1;
        Run("frames 150");
        Assert.Equal(1, doctor.doctorCounter);
        doctor.amountBoomerang = 2;
        Run("frames 152");
        Assert.Equal((2, 2), (doctor.doctorCounter, twoHitsInOneSwing.doctorCounter));
        // Ten frames later the first Doctor is turning again at a positive speed with direction 1.
        Run("frames 10");
        Assert.True(doctor.speedRotation > 0);
        Assert.Equal(1, doctor.direction);
    }

    [Fact]
    public void Background_never_repeats_the_last_one_nor_one_used_twice()
    {
        ToGame();
        var background = Get<changeSpriteBG>("Background_Jogo");
        LevelDesign level = Get<LevelDesign>("scriptLevel");
        // Indexed like savedRandom: the ambient clip playing must have the name at the chosen
        // index.
        string[] ambience = { "ambientHome", "beach", "swamp", "deepOcean", "cavern" };
        // Forty rounds give the random pick many chances to land on a forbidden background.
        for (int i = 0; i < 40; i++)
        {
            level.stage = 1;
            background.ChangeSpriteWithBoss();
            // At stage 1 only the home or beach background may appear.
            Assert.Contains(background.img.sprite.name, new[] { "Background_Home", "Background_Beach" });
            level.stage = 6;
            // At stage 6, with index 2 used twice and 3 the last pick, neither swamp (2) nor deep
            // ocean (3) may be chosen.
            background.usedStages = new List<int> { 2, 2, 0 };
            background.savedRandom = 3;
            background.ChangeSpriteWithBoss();
            Assert.DoesNotContain(background.img.sprite.name, new[] { "Background_Swamp", "Background_DeepOcean" });
            Assert.Equal(ambience[background.savedRandom], Get<AudioSource>("AmbientSounds").clip.name);
        }
        for (int seed = 0; seed < 10; seed++)
        {
            // Each seed restores the same history: index 3 last and shown, 1 and 2 already used
            // twice. Whatever the seed, deep ocean must not return.
            background.usedStages = new List<int> { 0, 4, 1, 1, 2, 2, 3 };
            (background.savedRandom, background.img.sprite) = (3, background.backgrounds[3]);
            Random.InitState(seed);
            background.ChangeSpriteWithBoss();
            Assert.NotEqual("Background_DeepOcean", background.img.sprite.name);
        }
    }

    [Fact]
    public void Slot_values_place_obstacles_crystals_or_nothing()
    {
        ToGame();
        var spots = Get<ObjectOnEnemy>("GameController");
        // Destroy takes effect at the end of the frame, so the frame below clears old crystals and
        // obstacles before counting.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Cristal")) Object.Destroy(g);
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Obstacle(Clone)")) Object.Destroy(g);
        Host.Frame();
        // Value 0 places an obstacle, so obstacles land at slots 0 and 6 only. Values 2 and 4
        // place crystals, so crystals land at slots 2 and 4.
        int[] slots = { 0, 1, 2, 3, 4, 5, 0, 3, 3, 3, 3, 3 };
        // Setting the same seed twice lets the test draw Random.Range(1, 4) first. If that draw is
        // 3, only the two fixed crystals appear; otherwise the preset adds a third.
        Random.InitState(7);
        int roll = Random.Range(1, 4);
        Random.InitState(7);
        spots.UseCustomPreset(slots);
        Vector3[] crystals = GameObject.FindGameObjectsWithTag("Cristal").Select(c => c.transform.position).ToArray();
        Vector3[] obstacles = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Obstacle(Clone)").Select(c => c.transform.position).ToArray();
        Assert.Equal(new[] { spots.positions[0].position, spots.positions[6].position }, obstacles);
        Assert.Contains(spots.positions[2].position, crystals);
        Assert.Contains(spots.positions[4].position, crystals);
        // The preset array passed in is left unchanged.
        Assert.Equal(1, slots[1]);
        Assert.Equal(roll == 3 ? 2 : 3, crystals.Length);
    }

    [Fact]
    public void From_wave_three_the_boomerangs_follow_the_random_obstacle_layout()
    {
        ToGame();
        var controller = Get<GameController>("GameController");
        LevelDesign level = Get<LevelDesign>("scriptLevel");
        (level.wave, Player.stageHighScore) = (3, 12);
        for (int seed = 0; seed < 40; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(0, 11) is not (4 or 7)) continue;
            Random.InitState(seed);
            controller.SpawnEnemy();
            Assert.InRange(level.amountBoomerang, 6, 8);
        }
    }

    [Fact]
    public void Stage_interface_cycles_through_the_five_stages()
    {
        ToGame();
        GameUI ui = Get<GameController>("GameController").GameUI;
        GameObject[] stages = { ui.uiStage1, ui.uiStage2, ui.uiStage3, ui.uiStage4, ui.uiStage5 };
        int wave = Player.waveHighscore;
        foreach (int level in new[] { 2, 3, 4, 5, 1 })
        {
            // activatedSpriteLevel chooses which of the five panels stageUI shows. (level + 3) % 5
            // indexes the previous stage, wrapping: level 2 gives 0 (stage 1), and level 1 gives 4
            // (stage 5).
            GameController.activatedSpriteLevel = level;
            ui.stageUI();
            Assert.True(stages[level - 1].activeSelf);
            Assert.False(stages[(level + 3) % 5].activeSelf);
        }
        // Across the five calls waveHighscore grows by exactly one.
        Assert.Equal(wave + 1, Player.waveHighscore);
    }

    [Fact]
    public void Game_over_records_only_a_higher_score_or_a_further_stage()
    {
        ToMenu();
        // Over sets the run's score, wave and stage, then adds gameOver on top of the menu and
        // waits two frames for Highscore to compare them with the saved records.
        void Over(int score, int wave, int stage)
        {
            (Player.highscore, Player.waveHighscore, Player.stageHighScore) = (score, wave, stage);
            SceneManager.LoadScene("gameOver", LoadSceneMode.Additive);
            Run("frames 2");
        }
        (Player.savedScore, Player.savedWaveScore, Player.savedStageScore) = (5, 2, 7);
        // Records of 5, wave 2, stage 7 against a run of 10, wave 2, stage 8: both score and stage
        // are better. Both banners show, and the records and backend statistics become 10, 2, 8.
        Over(10, 2, 8);
        var records = Get<Highscore>("records");
        Assert.True(records.newRecordScore.activeSelf && records.newRecordWave.activeSelf);
        Assert.Equal((10, 2, 8), (Player.savedScore, Player.savedWaveScore, Player.savedStageScore));
        Assert.Equal(new[] { 10, 2, 8 }, new[] { "highscore", "waveHighscore", "stageHighscore" }.Select(SavedStatistic));

        SceneManager.UnloadSceneAsync("gameOver");
        // Score 9 is below 10, and wave 1 is behind wave 2 even at stage 30, so neither banner
        // shows and the records stay.
        Over(9, 1, 30);
        records = Get<Highscore>("records");
        Assert.False(records.newRecordScore.activeSelf || records.newRecordWave.activeSelf);
        Assert.Equal((10, 2, 8), (Player.savedScore, Player.savedWaveScore, Player.savedStageScore));
    }
}
