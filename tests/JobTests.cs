/*
 * Drives the game through launch, runs, traps, the quiz, credits, pausing, saving, ads and scene
 * changes with the host's text commands: click, wait, touch, leave, send and key. Each test starts
 * with Launch or StartRun, then checks object state, the saved file or lines of captured output.
 * Waits advance the engine clock, so tweens, invokes and respawns happen only at those steps and
 * command order matters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game does, run from the start as the example joins the game's classes.
public class JobTests : GameTest
{
    [Fact]
    public void Launch_wakes_the_services_reads_the_profile_and_loads_the_game_scene()
    {
        // The profile is written before launch, so isCompleted reading true afterwards can only
        // come from the game reading the file.
        File.WriteAllText(SaveFile, JsonUtility.ToJson(new SavedData { isCompleted = true }));
        Launch();
        Assert.Contains("Ads initialised", output.ToString());
        Assert.Contains("InterstitialAd loaded", output.ToString());
        Assert.True(Saved.isCompleted);
        Assert.NotNull(PlayerPersistntData.Instance);
        Assert.True(Shown("GameplayController"));
        // Both play-time counters are checked against the 1.1 s that Launch waits.
        Assert.InRange(GPGHelper.Instance.GPGPlayTime, 1.1, 1.3);
        Assert.InRange(Saved.unscaledPlayTime, 1.0, 1.3);
    }

    [Fact]
    public void Game_scene_opens_on_the_title_and_after_a_run_on_the_mode_choice_with_an_interstitial()
    {
        Launch();
        Assert.True(AdMobController.Instance.BannerLoaded);
        Assert.Equal(7, Game.listOfSpikesTrap.Count);
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { Game.titleCanvas.alpha, Game.openingCanvas.alpha, Game.mainCanvas.alpha });
        Assert.False(Shown("OpeningFader"));
        Assert.DoesNotContain("InterstitialAd shown", output.ToString());
        Do("click TitleButton", "wait 1", "click ExtremeButton");
        PlayerPrefs.SetInt("sessionTries", 2);
        Game.Replay();
        Do("wait 1.2");
        Assert.Equal(new[] { 0f, 1f, 0f }, new[] { Game.titleCanvas.alpha, Game.openingCanvas.alpha, Game.mainCanvas.alpha });
        // Eight life icons after the reopening, and no interstitial before Replay but one after
        // it.
        Assert.Equal(8, Get("LifeIcons").transform.childCount);
        Assert.Equal(2, Game.sessionTries);
        Assert.All(PlayerPersistntData.Instance.sessionDeaths, d => Assert.Equal(0, d));
        Assert.Contains("InterstitialAd shown", output.ToString());
    }

    [Fact]
    public void Tapping_the_title_offers_the_modes_with_normal_locked_and_one_icon_a_life()
    {
        Launch();
        PlayerPrefs.SetInt("sessionTries", 3);
        Do("click TitleButton", "wait 1");
        Assert.Equal(0f, Game.titleCanvas.alpha);
        Assert.False(Clickable("TitleButton"));
        Assert.True(Clickable("ExtremeButton"));
        Assert.False(Clickable("NormalButton"));
        Assert.True(Shown("WatchAdButton") && Shown("NormalLock"));
        Assert.Equal(8, Get("LifeIcons").transform.childCount);
        Assert.Equal(3, Game.sessionTries);
        // Offering the opening a second time must not add icons: the count is still 8 after the
        // 0.1 s wait.
        Game.OfferOpening();
        Do("wait 0.1");
        Assert.Equal(8, Get("LifeIcons").transform.childCount);
    }

    [Fact]
    public void A_watched_rewarded_ad_unlocks_normal_mode_with_eight_lives()
    {
        Launch();
        // The stub shows a loaded ad at once and raises its events in order, so the unlock is
        // visible with no wait.
        Do("click TitleButton", "wait 1", "click WatchAdButton");
        Assert.True(Clickable("NormalButton"));
        Assert.False(Shown("WatchAdButton") || Shown("NormalLock"));
        Assert.Equal("Tonton Adnya Sampe Abis Dong...", Get<Text>("AdLoadMessage").text);
        Do("wait 2.1", "click NormalButton", "wait 1");
        Assert.False(Shown("AdLoadFader"));
        // Normal mode starts with eight hearts, against the four of extreme mode.
        Assert.Equal(8, Get("Hearts").transform.childCount);

        // The preload scene loaded again brings a second controller; the ad's handlers still run once.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // Cleared so the single-line count covers only the second watch; the stub's
        // RewardBasedVideoAd.Instance is one static object, so handlers left from the first
        // controller would still be attached to it.
        output.GetStringBuilder().Clear();
        Do("wait 1.2", "click TitleButton", "wait 1", "click WatchAdButton");
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("HandleRewardBasedVideoStarted"));
    }

    [Fact]
    public void A_purchase_is_saved_unlocks_normal_mode_and_stops_the_ads()
    {
        Launch();
        // The send command is refused, as the logged line shows, so nothing is bought yet; the
        // direct call must then write isPurchasing to the file.
        Do("click TitleButton", "wait 1", "click PurchaseButton", "send GameplayController DoPurchase");
        Assert.Contains("can't send GameplayController DoPurchase", output.ToString());
        Assert.False(Saved.isPurchasing);
        Game.DoPurchase();
        Assert.True(SavedFile.isPurchasing);
        // A fresh writer, so the absence of banner and interstitial lines concerns only the
        // relaunch after the purchase.
        output = new StringWriter();
        Console.SetOut(output);
        Launch();
        Do("click TitleButton", "wait 1");
        Assert.True(Clickable("NormalButton"));
        Assert.False(Shown("WatchAdButton") || Shown("NormalLock") || Shown("PurchaseButton"));
        Do("click NormalButton");
        Game.Replay();
        Do("wait 1.2");
        Assert.True(Clickable("NormalButton"));
        Assert.False(Shown("WatchAdButton") || Shown("NormalLock") || Shown("PurchaseButton"));
        Assert.DoesNotContain("BannerView", output.ToString());
        Assert.DoesNotContain("InterstitialAd shown", output.ToString());
    }

    [Fact]
    public void Starting_a_run_shows_the_play_canvas_hearts_and_the_player_then_the_controls()
    {
        Launch();
        // After 0.6 s the play canvas, four hearts and the player at Start0 under Players are in
        // place, but the pads appear only 0.2 s later.
        Do("click TitleButton", "wait 1", "click ExtremeButton", "wait 0.6");
        Assert.Contains("Analytics event \"Stage 1\"", output.ToString());
        Assert.Equal(new[] { 0f, 1f }, new[] { Game.openingCanvas.alpha, Game.mainCanvas.alpha });
        Assert.Equal(4, Get("Hearts").transform.childCount);
        Assert.Equal(Get("Start0").transform.position, Player.transform.position);
        Assert.Equal("Players", Player.transform.parent.gameObject.name);
        Assert.False(Shown("LeftPad"));
        Do("wait 0.2");
        Assert.True(Shown("LeftPad") && Shown("JumpPad"));
        Assert.True(Game.musicObject.isPlaying && PlayerPersistntData.Instance.isStarted);
    }

    [Fact]
    public void The_player_walks_crouches_jumps_and_rides_a_parent_platform()
    {
        StartRun();
        // One second right, then crouched and one second left: the player ends at x -6, faces left
        // through flipX and has the crouch size of 3 by 2.
        Do("send GameplayController MovePlayerRight", "wait 1", "send GameplayController Crouch", "send GameplayController MovePlayerLeft", "wait 1");
        Assert.Equal(-6f, Player.transform.position.x, 2);
        Assert.True(Get<SpriteRenderer>("Player(Clone)").flipX);
        Assert.Equal(new Vector2(3, 2), Get<SpriteRenderer>("Player(Clone)").size);
        // The jump sets vertical velocity to the given 6; once the Ground contact ends, isGrounded
        // is false.
        Do("send GameplayController UnCrouch", "send GameplayController JumpPlayer 6", "leave Ground");
        Assert.Equal(6f, Get<Rigidbody2D>("Player(Clone)").velocity.y);
        Assert.False(Player.isGrounded);
        // Touching a parent platform moves the player under its Seat; leaving puts the player back
        // under Players, still airborne.
        Do("touch MovingGround_parent");
        Assert.Equal("Seat", Player.transform.parent.gameObject.name);
        Do("leave MovingGround_parent");
        Assert.Equal("Players", Player.transform.parent.gameObject.name);
        Assert.False(Player.isGrounded);
    }

    [Fact]
    public void Traps_fire_and_set_their_objects_going()
    {
        StartRun();
        // One touch per trap, checked in the same order: spike at its local origin, one-shot trap
        // hidden, boulder freed, saw triggered, hidden block shown, fake floor's collider off.
        Do("touch SpikeTrap", "touch OnceTrap", "touch BoulderTrap", "touch SawTrap", "touch HiddenBlock", "touch FakeFloor");
        Assert.Equal(Vector3.zero, Get("Spike").transform.localPosition);
        Assert.False(Get<SpriteRenderer>("OnceTrap").enabled || Get<Collider2D>("OnceTrap").enabled);
        Assert.False(Get<Rigidbody2D>("Boulder").isKinematic);
        Assert.Equal("Move", Get<Animator>("Saw").lastTrigger);
        Assert.True(Get<SpriteRenderer>("HiddenBlock").enabled);
        Assert.False(Get<Collider2D>("FakeFloor").enabled);
        // Three seconds after the boulder meets Ground its dust plays and it has rolled past x 1.
        Do("touch Boulder Ground", "wait 3");
        Assert.True(Get<ParticleSystem>("Dust").isPlaying);
        Assert.True(Get("Boulder").transform.localPosition.x > 1);
        Do("touch WallTrap", "wait 0.2");
        Assert.Equal(0f, Get("Wall").transform.localPosition.x, 2);
        Do("touch Wall Boulder");
        Assert.False(Shown("Wall") || Shown("Boulder"));
        // After 4.3 s the mover is at its target; 2 s later the crusher shows, the mover sits at x
        // -1000, the path is at y -2 beyond x 8 and the saw has turned.
        Do("wait 4.3");
        Assert.Equal(Get("MoverTarget").transform.position, Get("Mover").transform.position);
        Do("wait 2");
        Assert.True(Shown("Crusher"));
        Assert.Equal(-1000f, Get("Mover").transform.position.x);
        Assert.Equal(-2f, Get("Path").transform.position.y);
        Assert.True(Get("Path").transform.position.x > 8);
        Assert.NotEqual(Quaternion.identity.eulerAngles, Get("Saw").transform.rotation.eulerAngles);
        // The same crate and lava contact gives true the first time and false when repeated.
        Assert.True(Engine.Contact(Get("Crate"), Get("Lava"), true));
        Assert.False(Engine.Contact(Get("Crate"), Get("Lava"), true));
    }

    [Fact]
    public void Death_is_counted_and_the_player_respawns_at_the_stage_start()
    {
        StartRun();
        // A lava death counts at once in the session and in the saved file, and the fourth heart,
        // the last child of Hearts, is the one hidden.
        Do("send GameplayController MovePlayerRight", "wait 0.5", "touch Lava");
        Assert.False(Shown("LeftPad") || Player.isAlive);
        Assert.Equal(1, PlayerPersistntData.Instance.sessionDeaths[0]);
        Assert.Equal(1, SavedFile.deathInStage[0]);
        Assert.False(Get("Hearts").transform.GetChild(3).gameObject.activeSelf);
        Do("wait 0.2");
        // The flash is visible 0.2 s after death; 2.1 s after it the player is alive at Start0
        // with the pads back.
        Assert.True(Get<Image>("Flash").color.a > 0);
        Do("wait 1.9");
        Assert.True(Player.isAlive && Shown("LeftPad"));
        Assert.Equal(Get("Start0").transform.position, Player.transform.position);
    }

    [Fact]
    public void Losing_the_last_life_reports_counts_a_try_and_reopens_on_the_mode_choice()
    {
        StartRun();
        // Four deaths, each followed by the 2.1 s respawn wait, use up the four hearts of extreme
        // mode.
        for (int i = 0; i < 4; i++) Do("touch Lava", "wait 2.1");
        Assert.True(Shown("GameOverText"));
        Assert.Contains("Game Over Total Death Data\" | Stage Deaths : 0 4", output.ToString());
        // Five seconds on, the try is stored in PlayerPrefs, stage time is saved, the mode choice
        // is back and the session death total is 0.
        Do("wait 5");
        Assert.Equal(1, PlayerPrefs.GetInt("sessionTries", 0));
        Assert.True(SavedFile.timeInStage[0] > 0);
        Assert.Equal(new[] { 0f, 1f }, new[] { Game.titleCanvas.alpha, Game.openingCanvas.alpha });
        Assert.Equal(0, PlayerPersistntData.Instance.sessionTotalDeath);
    }

    [Fact]
    public void A_door_books_the_stage_time_and_moves_player_and_camera_to_the_next_stage()
    {
        StartRun();
        // StartRun waits 1 s after choosing the mode and here 1 s more, so the saved stage time
        // falls within 1.9 to 2.1 s.
        Do("wait 1", "touch Door0");
        Assert.InRange(SavedFile.timeInStage[0], 1.9f, 2.1f);
        Assert.Equal(Get("Start1").transform.position, Player.transform.position);
        Assert.Equal(new Vector3(25, 0, -10), Camera.main.transform.position);
        Assert.Contains("Analytics event \"Stage 2\"", output.ToString());
    }

    [Fact]
    public void The_quiz_marks_the_right_answer_and_drops_the_boulder_of_a_committed_answer()
    {
        StartRun();
        Do("touch Door0", "touch QuizZone", "click Mic", "wait 2.1");
        var quiz = Game.TLTNStages[0];
        // questionID indexes a line of Quiz/CorrectAnswers.txt in the test's output folder;
        // exactly one answer bears "Benar" and it is that line's answer, while two bear "Salah".
        var right = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Quiz", "CorrectAnswers.txt"))[quiz.questionID];
        var answers = quiz.answerPlaces.Select(p => p.GetComponent<TLTNAnswer>()).ToList();
        Assert.Equal(new[] { right }, answers.Where(a => a.correctInCorrect.text == "Benar").Select(a => a.answer));
        Assert.Equal(2, answers.Count(a => a.correctInCorrect.text == "Salah"));
        Assert.True(Get("SideBoulder0").transform.localPosition.x < 10.5f);
        // Standing on a wrong answer, the player is hit by a rolling side boulder; the answer still
        // commits 3 s on.
        var wrong = answers.First(a => !a.isCorrect);
        Do("touch " + wrong.gameObject.name, "touch SideBoulder1");
        Assert.False(Player.isAlive);
        Assert.Equal(new Vector3(-100, -100, 1), Get("SideBoulder1").transform.localPosition);
        // 3.1 s on, the wrong answer is tinted more red than green and its boulder is no longer
        // kinematic.
        Do("wait 3.1");
        Assert.True(wrong.GetComponent<SpriteRenderer>().color.r > wrong.GetComponent<SpriteRenderer>().color.g);
        Assert.False(wrong.boulder.GetComponent<Rigidbody2D>().isKinematic);
        // The respawn puts the side boulders back at full size; the next question hides each verdict.
        Assert.Equal(Vector3.one, Get("SideBoulder0").transform.localScale);
        Do("touch QuizZone", "click Mic", "wait 2.1");
        Assert.Equal(Vector3.zero, wrong.correctInCorrect.transform.localScale);
    }

    [Fact]
    public void The_credits_save_completion_and_end_on_deaths_run_time_and_the_way_back()
    {
        StartRun();
        Do("touch Door0", "touch Door1", "touch CreditsTrigger");
        // Set after the trigger: 3725 s is 62 min 5 s, and the text reads 62:05 after the 61 s of
        // credits, so minutes run past 60 and the credits add nothing to the shown time.
        PlayerPersistntData.Instance.timePlayed = 3725;
        Assert.True(SavedFile.isCompleted);
        Assert.False(Shown("LeftPad") || Shown("CreditsTrigger"));
        Do("wait 61");
        Assert.Contains("Total Mati Kamu : 0 Kali\nWaktu Run Kamu : 62:05\n", Get<Text>("FinalStatText").text);
        Do("click BackToMenu", "wait 1.2");
        Assert.Equal(1f, Game.openingCanvas.alpha);
    }

    [Fact]
    public void Escape_pauses_a_run_and_before_a_run_opens_the_exit_offer_whose_yes_quits()
    {
        StartRun();
        Do("send GameplayController MovePlayerRight", "key escape");
        float x = Player.transform.position.x;
        double played = PlayerPersistntData.Instance.timePlayed;
        Do("wait 1");
        Assert.True(Shown("PauseFader"));
        // While paused the player stays put although MovePlayerRight is still in effect, yet
        // timePlayed still grows by about the 1 s waited.
        Assert.Equal(x, Player.transform.position.x);
        Assert.InRange(PlayerPersistntData.Instance.timePlayed - played, 0.99, 1.01);
        Do("key escape", "wait 1");
        Assert.False(Shown("PauseFader"));
        Assert.True(Player.transform.position.x > x);

        // Before a run, escape toggles the exit offer between full scale under TitleCanvas, with
        // the title blocked, and scale zero; on the mode choice it sits under OpeningCanvas and
        // its yes sets Engine.quitRequested, as the stub's Application.Quit does.
        Launch();
        Do("key escape", "wait 0.3");
        Assert.Equal(Vector3.one, Get("ExitOffer").transform.localScale);
        Assert.Equal("TitleCanvas", Get("ExitOffer").transform.parent.gameObject.name);
        Assert.False(Clickable("TitleButton"));
        Do("key escape", "wait 0.3");
        Assert.Equal(Vector3.zero, Get("ExitOffer").transform.localScale);
        Do("click TitleButton", "wait 1", "key escape", "wait 0.3", "click ExitYes");
        Assert.Equal("OpeningCanvas", Get("ExitOffer").transform.parent.gameObject.name);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void The_profile_is_saved_as_json_and_read_back_at_launch()
    {
        StartRun();
        Do("touch Lava", "wait 2.1", "wait 1", "touch Door0");
        // Launch's 1.1 s, StartRun's 2 s, the 2.1 s respawn and 1 s more make about 6.2 s, above
        // the 5 checked.
        Engine.Broadcast("OnApplicationFocus", false);
        Assert.True(SavedFile.unscaledPlayTime > 5);
        Launch();
        Assert.Equal(1, Saved.GetAllDeaths());
        Assert.True(Saved.hasPlayed);
        Saved.timeInStage[0] = 30.5f;
        Saved.timeInStage[1] = 12;
        // With these two stage times set, the total is 30.5 + 12 = 42.5 s.
        Assert.Equal(42.5, Saved.GetTimeFormattedNoConvert().TotalSeconds, 3);
    }

    [Fact]
    public void Ads_load_with_test_units_and_an_interstitial_shows_only_when_loaded()
    {
        Launch();
        var ads = AdMobController.Instance;
        Assert.True(ads.BannerLoaded);
        // Test units are used by default, so the banner loads with BannerIDT.
        Assert.Contains("BannerView loaded: " + ads.BannerIDT, output.ToString());
        ads.CloseBannerAd();
        ads.ShowIntersitial();
        ads.ShowIntersitial();
        // The stub uses up an ad when it is shown, so two shown lines mean a fresh load came
        // between the two shows.
        Assert.Equal(2, output.ToString().Split("InterstitialAd shown").Length - 1);
        // Once IsTesting is off, no further show is logged and the banner is not loaded; in the
        // stub a load fails only for an empty unit id.
        ads.IsTesting = false;
        ads.RequestIntersitial();
        ads.ShowIntersitial();
        Assert.Equal(2, output.ToString().Split("InterstitialAd shown").Length - 1);
        ads.RequestBanner();
        Assert.False(ads.BannerLoaded);
    }

    [Fact]
    public void Scene_flow_hands_the_player_over_and_loads_the_next_build_index()
    {
        StartRun();
        var player = Player;
        // With the player reference cleared, a second SceneController appearing restores the same
        // player object within 0.1 s.
        Game.thePlayer = null;
        new GameObject("AnotherController", typeof(SceneController));
        Do("wait 0.1");
        Assert.Same(player, Game.thePlayer);
        var before = Game;
        var controller = Get<SceneController>("SceneController");
        controller.LoadNextScene();
        Do("wait 0.1");
        Assert.NotSame(before, Game);
        Assert.Equal(2, controller.sceneID);
    }
}
