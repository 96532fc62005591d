/*
 * Exercises game rules through a GameTest base class that starts a run or launches the game, then
 * drives scenes with scripted steps such as touch, leave, click, wait and send. Each test asserts
 * on object state afterwards. Profile tests write or delete the save file and push cloud bytes
 * into PlayerData, then check which profile survives. Steps run in order and waits are in seconds,
 * so each assertion depends on the delays before it.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void Dead_is_true_while_lives_remain_and_false_on_the_last_hiding_the_heart_at_lives_minus_one()
    {
        StartRun();
        Game.lives = 2;
        // With lives at 2, the first call hides liveDisplays[1] and returns true. The second call
        // hides liveDisplays[0] and returns false.
        Assert.True(Game.Dead());
        Assert.False(Game.liveDisplays[1].activeSelf);
        Assert.True(Game.liveDisplays[0].activeSelf);
        Assert.False(Game.Dead());
        Assert.False(Game.liveDisplays[0].activeSelf);
    }

    [Fact]
    public void An_unreadable_or_missing_profile_gives_a_fresh_one()
    {
        // Malformed JSON must not throw on launch. A default profile with 30 per-stage entries
        // replaces it.
        File.WriteAllText(SaveFile, "{ not json");
        Launch();
        Assert.Equal(30, Saved.deathInStage.Count);
        Assert.False(Saved.hasPlayed || Saved.isPurchasing);
        Saved.Increment(3);
        // Deleting the file and reloading drops the earlier Increment, so the death total is back
        // to zero.
        File.Delete(SaveFile);
        PlayerData.Instance.LoadPlayerProfile();
        Assert.Equal(0, Saved.GetAllDeaths());
        Assert.Equal(30, Saved.timeInStage.Count);
    }

    [Fact]
    public void A_cloud_profile_replaces_the_local_one_only_while_nothing_was_played()
    {
        Launch();
        var cloud = new SavedData();
        cloud.deathInStage[2] = 5;
        // Nothing has been played yet, so the cloud profile is adopted and its stage 2 death count
        // shows up.
        PlayerData.Instance.ByteArrayToProfile(Encoding.UTF8.GetBytes(JsonUtility.ToJson(cloud)));
        Assert.Equal(5, SavedFile.deathInStage[2]);
        // Reporting stage time counts as having played, so the next cloud profile is ignored and
        // the local values stay.
        Saved.ReportTimeInStage(0, 3);
        cloud.deathInStage[2] = 9;
        PlayerData.Instance.ByteArrayToProfile(Encoding.UTF8.GetBytes(JsonUtility.ToJson(cloud)));
        Assert.Equal(5, Saved.deathInStage[2]);
        Assert.Equal(3f, Saved.timeInStage[0]);
        // Null bytes give back the current SavedDataGPG instance rather than a new profile.
        Assert.Same(PlayerData.Instance.SavedDataGPG, PlayerData.Instance.ByteArrayToProfile(null));
    }

    [Fact]
    public void A_rewarded_ad_that_fails_to_load_says_so_and_leaves_normal_locked()
    {
        Launch();
        // With testing turned off, the test expects the rewarded ad to fail to load.
        AdMobController.Instance.IsTesting = false;
        Do("click TitleButton", "wait 1", "click WatchAdButton");
        Assert.Equal("Gagal Memuat Ad, Cek Internet Mu", Get<Text>("AdLoadMessage").text);
        // The fader is still shown 1.9 seconds after the click and is gone by 2.1 seconds.
        Do("wait 1.9");
        Assert.True(Shown("AdLoadFader"));
        Do("wait 0.2");
        Assert.False(Shown("AdLoadFader"));
        Assert.False(Clickable("NormalButton"));
        Assert.True(Clickable("WatchAdButton"));
    }

    [Fact]
    public void The_mic_works_only_in_the_zone_before_the_question_and_leaving_an_answer_early_cancels_it()
    {
        StartRun();
        // Entering and then leaving the zone without using the mic disables it.
        Do("touch Door0", "touch QuizZone", "leave QuizZone");
        Assert.False(Clickable("Mic"));
        // Once the mic has been used, returning to the zone does not enable it again.
        Do("touch QuizZone", "click Mic", "leave QuizZone", "touch QuizZone");
        Assert.False(Clickable("Mic"));
        // Leaving the answer at 2.9 seconds cancels it. The verdict stays at zero scale, the
        // boulder stays kinematic and the answer is faded out.
        Do("wait 2.1", "touch Answer0", "wait 2.9", "leave Answer0", "wait 1");
        Assert.Equal(Vector3.zero, Get("Verdict0").transform.localScale);
        Assert.True(Get<Rigidbody2D>("AnswerBoulder0").isKinematic);
        Assert.Equal(0f, Get<SpriteRenderer>("Answer0").color.a);
    }

    [Fact]
    public void Jumping_is_refused_crouched_or_in_the_air()
    {
        StartRun();
        // A jump while crouched leaves vertical velocity at zero.
        Do("send GameplayController Crouch", "send GameplayController JumpPlayer 6");
        Assert.Equal(0f, Get<Rigidbody2D>("Player(Clone)").velocity.y);
        // Off the ground, the jump is refused and Crouch is ignored as well.
        Do("send GameplayController UnCrouch", "leave Ground", "send GameplayController JumpPlayer 6", "send GameplayController Crouch");
        Assert.Equal(0f, Get<Rigidbody2D>("Player(Clone)").velocity.y);
        Assert.False(Player.isCrouching);
    }

    [Fact]
    public void A_stage_without_an_analytics_entry_still_moves_on()
    {
        StartRun();
        // Stage 2 loses its analytics entry, yet passing both doors still reaches stage 2.
        Game.stageAnalytics.RemoveAt(2);
        Do("touch Door0", "touch Door1");
        Assert.Equal(2, Game.currentStage);
        Assert.Equal(new Vector3(50, 0, -10), Camera.main.transform.position);
        Assert.Equal(Get("Start2").transform.position, Player.transform.position);
    }

    [Fact]
    public void A_respawn_restores_every_trap_and_what_it_set_going()
    {
        StartRun();
        // A rotation of 30 is set for stage 0, and the respawned player must keep it.
        Game.angles[0] = 30;
        Do("touch SpikeTrap", "touch OnceTrap", "touch BoulderTrap", "touch WallTrap", "touch SawTrap", "touch HiddenBlock", "touch FakeFloor", "wait 1");
        // The lava kills the player, and 2.1 seconds covers the respawn delay.
        Do("touch Lava", "wait 2.1");
        Assert.Equal(new Vector3(-50, -50, 0), Get("Spike").transform.localPosition);
        Assert.True(Get<SpriteRenderer>("OnceTrap").enabled && Get<Collider2D>("OnceTrap").enabled);
        Assert.False(Shown("Boulder") || Shown("Wall") || Shown("Mover") || Shown("Path"));
        Assert.Equal(Get("MoverHome").transform.position, Get("Mover").transform.position);
        Assert.Equal("Default", Get<Animator>("Saw").lastTrigger);
        Assert.False(Get<SpriteRenderer>("HiddenBlock").enabled);
        Assert.True(Get<Collider2D>("FakeFloor").enabled);
        Assert.Equal(Color.white, Get<SpriteRenderer>("FakeFloor").color);
        Assert.True(Get<Collider2D>("BoulderTrap").enabled && Get<Collider2D>("WallTrap").enabled);
        Assert.Equal(30f, Player.transform.rotation.eulerAngles.z);
        // The restored trigger works again and shows the boulder once more.
        Do("touch BoulderTrap");
        Assert.True(Shown("Boulder"));
    }
}
