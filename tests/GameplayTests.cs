/*
 * Plays the game scene through the example's commands. A tap throws the boomerang, collide and
 * trigger send contacts between named objects, and frames advances time. The tests cover a full
 * stage, crystals with triple crystals, the boss stage, the Doctor's mask, runs ended by
 * boomerangs meeting, the extra life, and which accessories switch on. Each helper finds its
 * objects by name every time it is read, so it keeps working after Fresh or a scene reload.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Looked up on every read, so after a reload it returns the newest GameController.
    /// </summary>
    static GameController Controller { get { return Get<GameController>("GameController"); } }
    static LevelDesign Level { get { return Get<LevelDesign>("scriptLevel"); } }
    static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    [Fact]
    public void A_stage_is_thrown_at_hit_and_won_and_the_next_one_starts()
    {
        ToGame();
        // A new game starts with three boomerang counters, one boomerang, one rotating slime and
        // the Standard sprite.
        Assert.Equal(3, Tagged("boomeCount").Length);
        Assert.Single(Tagged("Boomerang"));
        Assert.Single(Tagged("Slime"), s => s.GetComponent<SlimeRotation>());
        Assert.Equal("Standard", Tagged("Boomerang")[0].GetComponent<SpriteRenderer>().sprite.name);

        Run("tap", "frames 8");
        GameObject thrown = Tagged("Boomerang")[0];
        // Eight frames after the tap, the boomerang is above y = -5.5 and the first counter is
        // dimmed to alpha 0.3.
        Assert.True(thrown.transform.position.y > -5.5f);
        Assert.Equal(0.3f, Tagged("boomeCount")[0].GetComponent<Image>().color.a, 3);
        Run("collide Weapon Collider", "frames 1");
        // Sticking makes the boomerang a grandchild of Collider, scores 1 and brings a second
        // boomerang.
        Assert.Equal("Collider", thrown.transform.parent.parent.name);
        Assert.Equal(1, Player.highscore);
        Assert.Equal(2, Tagged("Boomerang").Length);

        Hit(12);
        Hit(20);
        // The third hit uses up the stage's three boomerangs, which sets death and the animator's
        // checkMorte flag.
        Assert.True(Controller.death);
        Assert.True(Controller.slimeAnimator.bools["checkMorte"]);
        // The death animation's events finish the stage: stage and best stage become 2 and the
        // score 4, with four counters for stage 2 and the stage 2 panel shown.
        Run("send Body StartAnim", "send Body ThrowObjects", "send Body EndAnimation", "frames 2");
        Assert.Equal((2, 2, 4), (Player.stageHighScore, Level.stage, Player.highscore));
        Assert.Equal(4, Tagged("boomeCount").Length);
        Assert.True(Controller.GameUI.uiStage2.activeSelf);
        Assert.False(Controller.GameUI.uiStage1.activeSelf);
        Assert.Equal("Wave 1 - 2", Get<Text>("waveStageText").text);
    }

    [Fact]
    public void A_crystal_gives_one_or_three_with_triple_crystals_which_closing_the_panel_spends()
    {
        Random.InitState(3);
        // One seed is set before both halves, so the guest run after Fresh draws the same crystal
        // layout.
        Returning(triples: 2);
        ToGame(close: false);
        Run("send accessoriesPanel TripleClick", "send accessoriesPanel CloseClick", "frames 2");
        Get<AccessoriesPanel>("accessoriesPanel").panel.SetActive(true);
        // Reopening the panel and closing it again without a click spends nothing more: one of the
        // two triple crystals is left, locally and on the backend.
        Run("send accessoriesPanel CloseClick", "frames 2");
        Assert.Equal((1, 1), (Player.tripleAmount, SavedUses("Triple Crystals")));
        Assert.NotEmpty(Tagged("Cristal"));
        Run("tap", "frames 2", "trigger Crystal(Clone) Weapon", "frames 2");
        // With triple crystals the pickup gives 3, and the backend count matches.
        Assert.Equal((3, 3), (Player.coin, SavedCrystals()));

        Fresh();
        Random.InitState(3);
        ToGame();
        Run("tap", "frames 2", "trigger Crystal(Clone) Weapon", "frames 2");
        // A guest without the accessory gets 1 from the same layout.
        Assert.Equal((1, 1), (Player.coin, SavedCrystals()));
    }

    [Fact]
    public void The_fifth_stage_brings_the_boss_of_the_background_and_beating_it_starts_wave_two()
    {
        ToGame();
        // Winning stages 1 to 4 shows the Boss text. Forty-five frames later the text is gone and
        // a boss has spawned.
        for (int stage = 1; stage <= 4; stage++) WinStage();
        Assert.Equal("Boss", Controller.txtWaveLevel.text);
        Assert.True(Controller.goTXTWave.activeSelf);
        Assert.True(Controller.bossText);
        Run("frames 45");
        BossRotation boss = Tagged("Slime").Select(s => s.GetComponent<BossRotation>()).Single(b => b);
        // Which boss comes depends on the background's savedRandom: 0 gives Devil, otherwise
        // Pirate or Tutu here. usedBosses records the boss that came.
        string[] expected = Get<changeSpriteBG>("Background_Jogo").savedRandom == 0 ? new[] { "Devil(Clone)" } : new[] { "Pirate(Clone)", "Tutu(Clone)" };
        Assert.Contains(boss.name, expected);
        Assert.False(Controller.goTXTWave.activeSelf);
        Assert.Equal(Controller.usedBosses.Single() + "(Clone)", boss.name);

        WinStage();
        // Beating the boss starts wave 2 at stage 6, with activatedSpriteLevel back at 1 and an
        // ordinary slime.
        Assert.Equal((2, 6, 1), (Level.wave, Level.stage, GameController.activatedSpriteLevel));
        Assert.Single(Tagged("Slime"), s => s.GetComponent<SlimeRotation>());
        Assert.True(Controller.GameUI.uiStage1.activeSelf);
    }

    [Fact]
    public void Each_hit_on_the_Doctor_breaks_its_mask_further()
    {
        ToGame();
        // Sprite level 4, best stage 4, background 2 and 5Eyes already used put the game just
        // before the stage the test expects to bring the Doctor.
        GameController.activatedSpriteLevel = 4;
        Player.stageHighScore = 4;
        Get<changeSpriteBG>("Background_Jogo").savedRandom = 2;
        Controller.usedBosses.Add("5Eyes");
        WinStage();
        Run("frames 45");
        BossRotation doctor = Get<BossRotation>("Doctor(Clone)");
        // After each of the first three hits the Doctor's animator state is read: Hit1, Hit2, then
        // BreakingMask. The third hit also ends the stage.
        string[] played = Flights.Take(3).Select(f => { Hit(f, "colliderDoctor"); return doctor.doc.state; }).ToArray();
        Assert.Equal(new[] { "Hit1", "Hit2", "BreakingMask" }, played);
        Assert.True(Controller.death);
    }

    [Fact]
    public void A_boomerang_that_hits_another_ends_the_run_and_game_over_leads_on()
    {
        ToGame();
        Hit(1);
        // A boomerang hitting another Weapon ends the run. Thirty frames later gameOver shows
        // score 1 and stage 1 - 1, and the highscore statistic is saved as 1.
        Run("tap", "frames 1", "collide Weapon Weapon", "frames 30");
        Assert.True(Loaded("gameOver"));
        Assert.Equal(("1", "1 - 1"), (Get<Text>("gameOverScore").text, Get<Text>("gameOverStage").text));
        Assert.Equal(1, SavedStatistic("highscore"));

        // Restarting unloads gameOver and brings back three counters.
        Run("send againButton RestartWaveAndStage", "send againButton OnClickButtonChangeScene", "frames 3");
        Assert.False(Loaded("gameOver"));
        Assert.Equal(3, Tagged("boomeCount").Length);
        // A second run ends the same way, and the menu button leaves both game and gameOver
        // unloaded.
        Run("send accessoriesPanel CloseClick", "tap", "frames 1", "collide Weapon Collider", "frames 1", "tap", "frames 1", "collide Weapon Weapon", "frames 30");
        Run("send menuButton OnClickButtonChangeScene", "frames 2");
        Assert.True(Loaded("mainMenu"));
        Assert.False(Loaded("game") || Loaded("gameOver"));
    }

    [Fact]
    public void A_landing_beside_any_stuck_boomerang_ends_the_run()
    {
        ToGame();
        // Flights 1 and 12 stick apart, but a second flight of 1 lands beside the first boomerang
        // and ends the run.
        Hit(1);
        Hit(12);
        Hit(1);
        Run("frames 30");
        Assert.True(Loaded("gameOver"));
    }

    [Fact]
    public void An_extra_life_is_spent_instead_of_the_run()
    {
        Returning(lives: 1);
        ToGame(close: false);
        // With the extra life switched on, the collision that would end the run shows usedText and
        // spends the life, locally and on the backend.
        Run("send accessoriesPanel LifeClick", "send accessoriesPanel CloseClick");
        Hit(1);
        Run("tap", "frames 1", "collide Weapon Weapon", "frames 5");
        Assert.True(Controller.GetComponent<WeaponsSpawning>().usedText.activeSelf);
        Assert.Equal((0, 0), (Player.lifeAmount, SavedUses("Extra Life")));
        // 150 frames later the game goes on: no gameOver, the text is hidden and the newest
        // boomerang is active.
        Run("frames 150");
        Assert.False(Loaded("gameOver"));
        Assert.False(Controller.GetComponent<WeaponsSpawning>().usedText.activeSelf);
        Assert.True(Tagged("Boomerang").Last().GetComponent<BoomerangScript>().isActive);
    }

    [Fact]
    public void Accessories_switch_on_only_when_owned()
    {
        ToGame(close: false);
        // A guest who owns none of the accessories clicks all three, and none switches on.
        Run("send accessoriesPanel LifeClick", "send accessoriesPanel TripleClick", "send accessoriesPanel RandomClick");
        AcessoriesInfo acc = Player.acc;
        Assert.Equal((false, false, false), (acc.extraLife, acc.tripleCrystals, acc.randomWeapon));

        Fresh();
        Returning(lives: 1, triples: 1, randomWeapons: true);
        ToGame(close: false);
        Run("send accessoriesPanel LifeClick", "send accessoriesPanel TripleClick", "send accessoriesPanel RandomClick");
        acc = Player.acc;
        var panel = Get<AccessoriesPanel>("accessoriesPanel");
        // Once owned, each click switches its accessory on, sets the icon's alpha to 255 and sets
        // Player.randomWeapon. Two frames later randomWeapon is saved as True.
        Assert.Equal((true, true, true, true), (acc.extraLife, acc.tripleCrystals, acc.randomWeapon, Player.randomWeapon));
        Assert.Equal((255f, 255f, 255f), (panel.activeLife.color.a, panel.active3x.color.a, panel.activeRandom.color.a));
        Run("frames 2");
        Assert.Equal("True", SavedData()["randomWeapon"]);
    }
}
