// The host's part: builds the game's scenes as Unity would load them from the build, scene 0 (the
// preload scene) and scene 2 (the game), with every field the scripts read wired as the scene would.
// Sprites are left blank and sounds are silent placeholder clips.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Starts the game from a fresh engine, its save kept in dataPath.
    public static void Launch(string dataPath)
    {
        // Reset comes first and clears scene builders, saved ints and all objects, so every launch
        // starts from nothing; the builders are registered only after it.
        Engine.Reset();
        // Creating the folder does nothing when it already exists, so files left in it by an
        // earlier run are kept.
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        // Only build indices 0 and 2 have builders; a request for any other index, such as 1, is
        // logged by Engine.Load and changes nothing.
        Engine.scenes[0] = BuildPreload;
        Engine.scenes[2] = BuildGame;
        SceneManager.LoadScene(0);
        // Run(0.1f) plays Math.Round(0.1 / 0.02) = 5 frames before the first command is read.
        Engine.Run(0.1f);
    }

    /// <summary>
    /// The parent is set before the local position, so x and y are relative to the parent and z is
    /// always 0. For example, Door1 at local x 11 on Stage1 (x 25) sits at world x 36.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, string tag, params Type[] components)
    {
        var made = new GameObject(name, components) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static GameObject Make(string name, Transform parent, params Type[] components) => Make(name, parent, 0, 0, "Untagged", components);

    /// <summary>
    /// RectTransform goes first in the component list, ahead of the given ones.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] components) =>
        Make(name, parent, 0, 0, "Untagged", [typeof(RectTransform), .. components]);

    /// <summary>
    /// A black Image whose alpha sets how dark the cover is; shown decides whether it starts
    /// active.
    /// </summary>
    static GameObject Fader(string name, Transform parent, float alpha, bool shown)
    {
        var fader = UI(name, parent, typeof(Image));
        fader.GetComponent<Image>().color = new Color(0, 0, 0, alpha);
        fader.SetActive(shown);
        return fader;
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Traps sit at local y -1, with GeneralTrap added after the given components. Every caller
    /// passes a BoxCollider2D or PolygonCollider2D, which GetComponent&lt;Collider2D&gt; below
    /// needs.
    /// </summary>
    static GameObject Trap(string name, Transform stage, float x, trapType type, params Type[] components)
    {
        var trap = Make(name, stage, x, -1, "Trap", [.. components, typeof(GeneralTrap)]);
        // As a trigger, the trap makes Engine.Contact send OnTriggerEnter2D and OnTriggerExit2D
        // instead of collision messages.
        trap.GetComponent<Collider2D>().isTrigger = true;
        trap.GetComponent<GeneralTrap>().type = type;
        return trap;
    }

    /// <summary>
    /// Silent mono clip at 44100 Hz: 0.2 seconds gives (int)(0.2 * 44100) = 8820 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Reads Quiz/FILE beside the program's binaries; a missing file makes File.ReadAllText throw
    /// during the scene build.
    /// </summary>
    static TextAsset Data(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Quiz", file)));

    /// <summary>
    /// The preload scene holds only root objects, each with one helper component; the ad controller
    /// is put in testing mode with a fixed app id.
    /// </summary>
    static void BuildPreload()
    {
        var ads = Make("AdMobController", null, typeof(AdMobController)).GetComponent<AdMobController>();
        ads.AppID = "test-app";
        ads.IsTesting = true;
        Make("PlayerData", null, typeof(PlayerData));
        Make("PlayerPersistntData", null, typeof(PlayerPersistntData));
        Make("GPGHelper", null, typeof(GPGHelper));
        Make("Preload", null, typeof(Preload));
    }

    static void BuildGame()
    {
        // The camera stands at z -10, behind the objects placed at z 0.
        Make("MainCamera", null, 0, 0, "MainCamera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        Make("EventSystem", null, typeof(EventSystem));
        // GameplayController's own AudioSource carries the short Tap clip; music plays from a
        // separate Music object, with 90-second regular and credits clips.
        var gc = Make("GameplayController", null, typeof(AudioSource), typeof(GameplayController)).GetComponent<GameplayController>();
        gc.GetComponent<AudioSource>().clip = Clip("Tap", 0.2f);
        gc.musicObject = Make("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();
        gc.regularClip = Clip("Regular", 90);
        gc.creditClip = Clip("Credits", 90);
        gc.enterClip = Clip("Enter", 0.2f);
        gc.cancelClip = Clip("Cancel", 0.2f);
        var controller = Make("SceneController", null, typeof(SceneController)).GetComponent<SceneController>();
        // The two controllers are linked here, and spawned players go under the Players root.
        gc.theController = controller;
        controller.playerParent = Make("Players", null).transform;

        // Prefabs are kept under an inactive holder, out of play.
        var prefabs = Make("Prefabs", null).transform;
        // With the holder inactive, nothing under it is active in the hierarchy, so Engine.Refresh
        // never wakes these templates. A copy made by Engine.Clone keeps each object's own active
        // flag and wakes under its new parent.
        prefabs.gameObject.SetActive(false);
        var player = Make("Player", prefabs, 0, 0, "Player", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource), typeof(Animator), typeof(BoxCollider2D), typeof(PlayerBehaviour));
        // The player's sprite is 3 by 3 units, and its body's rotation is frozen.
        player.GetComponent<SpriteRenderer>().size = new Vector2(3, 3);
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        var behaviour = player.GetComponent<PlayerBehaviour>();
        behaviour.jumpSfx = Clip("Jump", 0.3f);
        behaviour.walkSfx = Clip("Walk", 0.5f);
        behaviour.deadSfx = Clip("Dead", 1);
        controller.playerPrefab = player;
        // Two Image templates, one for each of GameplayController's life displays.
        gc.livePrefab = UI("LifeIcon", prefabs, typeof(Image));
        gc.liveDisplayPrefab = UI("Heart", prefabs, typeof(Image));
        // Passed to BuildTraps, where the Mover's AfterEffects gets it as its only object to
        // instantiate.
        var smoke = Make("Smoke", prefabs, typeof(ParticleSystem));

        // The title, the mode choice and the play canvas.
        var title = UI("TitleCanvas", null, typeof(CanvasGroup)).transform;
        gc.titleCanvas = title.GetComponent<CanvasGroup>();
        // Each button is wired straight to a GameplayController method: the title button to
        // Openit, the mode buttons to StartNormal and StartExtreme, and the ad and purchase
        // buttons to DoShowGlobal and PrePurchase.
        gc.openingBtn = Button("TitleButton", title, gc.Openit);
        var opening = UI("OpeningCanvas", null, typeof(CanvasGroup)).transform;
        gc.openingCanvas = opening.GetComponent<CanvasGroup>();
        gc.normalBtn = Button("NormalButton", opening, gc.StartNormal);
        // Normal mode starts locked: its button is not interactable and the NormalLock fader is
        // shown over it at alpha 0.6.
        gc.normalBtn.interactable = false;
        gc.extremeBtn = Button("ExtremeButton", opening, gc.StartExtreme);
        gc.normalButtonAd = Button("WatchAdButton", opening, gc.DoShowGlobal).gameObject;
        gc.normalButtonFader = Fader("NormalLock", opening, 0.6f, true);
        gc.purchaseButton = Button("PurchaseButton", opening, gc.PrePurchase).gameObject;
        gc.liveButtonParent = UI("LifeIcons", opening).transform;
        // The ad loading fader starts hidden and carries its message Text as a child.
        gc.adLoadFader = Fader("AdLoadFader", opening, 0.8f, false);
        gc.adLoadMessage = UI("AdLoadMessage", gc.adLoadFader.transform, typeof(Text)).GetComponent<Text>();
        gc.exitOfferContainer = UI("ExitOffer", opening, typeof(AudioSource));
        // The exit offer stays active but at zero scale; ExitYes calls DoExit and ExitNo calls
        // OfferExit.
        gc.exitOfferContainer.transform.localScale = Vector3.zero;
        Button("ExitYes", gc.exitOfferContainer.transform, gc.DoExit);
        Button("ExitNo", gc.exitOfferContainer.transform, gc.OfferExit);
        var play = UI("PlayCanvas", null, typeof(CanvasGroup)).transform;
        gc.mainCanvas = play.GetComponent<CanvasGroup>();
        gc.liveParent = UI("Hearts", play).transform;
        // The hold-to-move pad: pressing and releasing its parts sends MovePlayerLeft, MovePlayerRight,
        // MovePlayerStop, JumpPlayer, Crouch and UnCrouch to the GameplayController.
        gc.functioninButtons = new List<GameObject> { UI("LeftPad", play, typeof(Image)), UI("RightPad", play, typeof(Image)), UI("JumpPad", play, typeof(Image)), UI("CrouchPad", play, typeof(Image)) };
        // The pause button calls Pause; the pause fader starts hidden at half alpha.
        Button("PauseButton", play, gc.Pause);
        gc.pauseFader = Fader("PauseFader", play, 0.5f, false);
        gc.flashObject = UI("Flash", play, typeof(Image));
        // The flash image is white at alpha 0.
        gc.flashObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        gc.upMovieBar = UI("UpMovieBar", play, typeof(Image));
        // The movie bars sit at y 452 and -451 in the play canvas.
        gc.upMovieBar.transform.localPosition = new Vector3(0, 452, 0);
        gc.downMovieBar = UI("DownMovieBar", play, typeof(Image));
        gc.downMovieBar.transform.localPosition = new Vector3(0, -451, 0);
        gc.creditsFader = Fader("CreditsFader", play, 0, false);
        gc.creditsTexts = UI("CreditsTexts", play, typeof(Text));
        // The credits text starts 1500 units below the canvas centre; the final stats text and the
        // back-to-menu button, which calls Replay, start hidden.
        gc.creditsTexts.transform.localPosition = new Vector3(0, -1500, 0);
        gc.finalStatText = UI("FinalStatText", play, typeof(Text));
        gc.finalStatText.SetActive(false);
        gc.creditsBackToMenu = Button("BackToMenu", play, gc.Replay).gameObject;
        gc.creditsBackToMenu.SetActive(false);
        gc.GameOverText = UI("GameOverText", play, typeof(Text));
        // The game over text is filled in here and starts hidden.
        gc.GameOverText.GetComponent<Text>().text = "Game Over";
        gc.GameOverText.SetActive(false);
        // These three faders are root objects outside every canvas; only OpeningFader starts
        // shown, fully opaque.
        gc.backFader = Fader("BackFader", null, 0, false);
        gc.endFader = Fader("EndFader", null, 0, false);
        gc.openingFader = Fader("OpeningFader", null, 1, true);

        // Three stages, 25 units apart, each with its start place, angle and analytics tracker.
        gc.stageAnalytics = new List<AnalyticsTracker>();
        gc.startPlaces = new List<Transform>();
        gc.angles = new List<float>();
        var stages = new Transform[3];
        // Stage i sits at x = i * 25 (0, 25, 50), and its start place at local (-8, -1) lies at
        // world x -8, 17 and 42. Tracker event names run from Stage 1 to Stage 3, and every angle
        // is 0.
        for (int i = 0; i < 3; i++)
        {
            stages[i] = Make("Stage" + i, null, i * 25, 0, "Untagged", typeof(AnalyticsTracker)).transform;
            stages[i].GetComponent<AnalyticsTracker>().eventName = "Stage " + (i + 1);
            gc.stageAnalytics.Add(stages[i].GetComponent<AnalyticsTracker>());
            gc.startPlaces.Add(Make("Start" + i, stages[i], -8, -1, "Untagged").transform);
            gc.angles.Add(0);
        }
        // The first player start is Stage0's start place.
        controller.startPosition = gc.startPlaces[0];
        BuildTraps(stages[0], smoke);
        // Doors are tagged NextScene and have solid colliders, so touching one sends
        // OnCollisionEnter2D; Door0 is at world x 11.
        Make("Door0", stages[0], 11, -1, "NextScene", typeof(BoxCollider2D));
        // Only Stage1 gets a quiz, so TLTNStages has one entry.
        gc.TLTNStages = new List<TLTNScript> { BuildQuiz(stages[1], play) };
        Make("Door1", stages[1], 11, -1, "NextScene", typeof(BoxCollider2D));
        // The credits trigger is at world (50, -1) and gets trigger messages; the credits animator
        // stands 4 units to its right.
        gc.creditsTrigger = Make("CreditsTrigger", stages[2], 0, -1, "CreditsTrigger", typeof(BoxCollider2D));
        gc.creditsTrigger.GetComponent<BoxCollider2D>().isTrigger = true;
        gc.creditsAnimator = Make("CreditsActors", stages[2], 4, -1, "Untagged", typeof(Animator)).GetComponent<Animator>();
    }

    /// <summary>
    /// Stage0 lays its traps at y -1: spike (-6), once (-5), boulder (-4), wall (-2), saw (2),
    /// hidden block (3), platform (7) and fake floor (9). Below them are Ground at (0, -3), Lava at
    /// (6, -3), and a crate carrying IgnoreKilling at (5, -2).
    /// </summary>
    static void BuildTraps(Transform stage, GameObject smoke)
    {
        Make("Ground", stage, 0, -3, "Ground", typeof(BoxCollider2D));
        Make("Lava", stage, 6, -3, "Killing", typeof(BoxCollider2D));
        Make("Crate", stage, 5, -2, "Untagged", typeof(BoxCollider2D), typeof(IgnoreKilling));

        var spikeTrap = Trap("SpikeTrap", stage, -6, trapType.spike, typeof(BoxCollider2D), typeof(SpikeTriggerUp));
        // The spike starts at local (-50, -50) under its trap, which is world (-56, -51), far from
        // the course, and is tagged Killing.
        spikeTrap.GetComponent<SpikeTriggerUp>().objectToMove = Make("Spike", spikeTrap.transform, -50, -50, "Killing", typeof(BoxCollider2D));
        // The once trap has isOnce set and type spikeTrigger.
        Trap("OnceTrap", stage, -5, trapType.spikeTrigger, typeof(BoxCollider2D), typeof(SpriteRenderer)).GetComponent<GeneralTrap>().isOnce = true;

        var boulderTrap = Trap("BoulderTrap", stage, -4, trapType.triggerObject, typeof(BoxCollider2D), typeof(TriggerObject));
        var boulder = Make("Boulder", boulderTrap.transform, 0, 0, "Killing", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(RegularBoulderBehaviour), typeof(TriggeredObject));
        // The boulder waits inactive and kinematic at its trap's spot, with a Dust particle child
        // and a Thud clip, as TriggerObject's objectToBeTriggered.
        boulder.GetComponent<Rigidbody2D>().isKinematic = true;
        boulder.GetComponent<AudioSource>().clip = Clip("Thud", 0.5f);
        Make("Dust", boulder.transform, typeof(ParticleSystem));
        boulder.SetActive(false);
        boulderTrap.GetComponent<TriggerObject>().objectToBeTriggered = boulder;

        var wallTrap = Trap("WallTrap", stage, -2, trapType.triggerObjects, typeof(BoxCollider2D), typeof(TriggerObjects));
        // The wall sits at world (1.5, -1) under WallPlace, with its sprite, its collider and the
        // object itself all off.
        var wall = Make("Wall", Make("WallPlace", stage, 0, -1, "Untagged").transform, 1.5f, 0, "Wall", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SuddenWall), typeof(TriggeredObject));
        wall.GetComponent<SpriteRenderer>().enabled = false;
        wall.GetComponent<BoxCollider2D>().enabled = false;
        wall.SetActive(false);
        // The mover starts at MoverHome (1, 5) and heads for MoverTarget (1, -2) without looping,
        // with shake and audio on. Its second trigger is the Crusher at (3, 4), which starts
        // inactive.
        var mover = Make("Mover", Make("MoverHome", stage, 1, 5, "Untagged").transform, 0, 0, "Killing", typeof(BoxCollider2D), typeof(AudioSource), typeof(AfterEffects), typeof(MoveToTarget), typeof(TriggeredObject));
        var moveToTarget = mover.GetComponent<MoveToTarget>();
        moveToTarget.isLoop = false;
        moveToTarget.isShake = moveToTarget.isAudioEnabled = moveToTarget.isTriggeringAnother = true;
        moveToTarget.target = Make("MoverTarget", stage, 1, -2, "Untagged").transform;
        moveToTarget.anotherTrigger = Make("Crusher", stage, 3, 4, "Killing", typeof(BoxCollider2D));
        moveToTarget.anotherTrigger.SetActive(false);
        mover.GetComponent<AudioSource>().clip = Clip("Rumble", 1);
        mover.GetComponent<AfterEffects>().toBeInstantiated = new List<GameObject> { smoke };
        mover.SetActive(false);
        // The path starts at PathHome (8, 4) and has two stops, (8, -2) then (10, -2).
        var path = Make("Path", Make("PathHome", stage, 8, 4, "Untagged").transform, 0, 0, "Killing", typeof(BoxCollider2D), typeof(MoveToTargets), typeof(TriggeredObject));
        path.GetComponent<MoveToTargets>().target = new List<Transform> { Make("PathStop0", stage, 8, -2, "Untagged").transform, Make("PathStop1", stage, 10, -2, "Untagged").transform };
        path.SetActive(false);
        // The wall trap lists its three inactive objects in this order: wall, mover, path.
        wallTrap.GetComponent<TriggerObjects>().objectToBeTriggered = new List<GameObject> { wall, mover, path };

        var sawTrap = Trap("SawTrap", stage, 2, trapType.animate, typeof(BoxCollider2D), typeof(TriggeringAnimation));
        // The saw at (2, 2) is tagged Killing, rotates with speed 90, and is the only entry in the
        // saw trap's list.
        var saw = Make("Saw", stage, 2, 2, "Killing", typeof(BoxCollider2D), typeof(Animator), typeof(TrapWithAnimator), typeof(RotateStaticly));
        saw.GetComponent<RotateStaticly>().speed = 90;
        sawTrap.GetComponent<TriggeringAnimation>().animatedGameObject = new List<GameObject> { saw };

        // The platform is the child MovingGround_parent under PlatformHome (7, -1) and targets
        // (10, -1). It has an empty Seat child and no tag or GeneralTrap.
        var platform = Make("MovingGround_parent", Make("PlatformHome", stage, 7, -1, "Untagged").transform, 0, 0, "Untagged", typeof(BoxCollider2D), typeof(MoveToTarget));
        platform.GetComponent<MoveToTarget>().target = Make("PlatformTarget", stage, 10, -1, "Untagged").transform;
        Make("Seat", platform.transform);

        // These two traps use polygon colliders with a sprite: the hidden block at x 3 and the
        // fake floor at x 9.
        Trap("HiddenBlock", stage, 3, trapType.appear, typeof(PolygonCollider2D), typeof(SpriteRenderer), typeof(Appear));
        Trap("FakeFloor", stage, 9, trapType.dissapear, typeof(PolygonCollider2D), typeof(SpriteRenderer), typeof(Dissapear));
    }

    static TLTNScript BuildQuiz(Transform stage, Transform play)
    {
        // The quiz zone is a trigger at Stage1's origin, world (25, 0), with two question clips,
        // two answer files and one file of correct answers.
        var quiz = Make("QuizZone", stage, 0, 0, "Untagged", typeof(BoxCollider2D), typeof(TLTNScript)).GetComponent<TLTNScript>();
        quiz.GetComponent<BoxCollider2D>().isTrigger = true;
        quiz.questionAudios = new List<AudioClip> { Clip("Question0", 2), Clip("Question1", 2) };
        quiz.questionAnswers = new List<TextAsset> { Data("Answers0.txt"), Data("Answers1.txt") };
        quiz.listOfCorrectAnswers = Data("CorrectAnswers.txt");
        quiz.answerPlaces = new List<GameObject>();
        // Three answer places at local x -4, 0 and 4 (world 21, 25 and 29), y -2. Each is a
        // trigger whose TLTNAnswer points back at the quiz.
        for (int i = 0; i < 3; i++)
        {
            var place = Make("Answer" + i, stage, i * 4 - 4, -2, "Untagged", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(TLTNAnswer));
            place.GetComponent<BoxCollider2D>().isTrigger = true;
            var answer = place.GetComponent<TLTNAnswer>();
            answer.coreTLTN = quiz;
            answer.answerText = Make("AnswerText" + i, place.transform, typeof(TextMesh)).GetComponent<TextMesh>();
            // The verdict text sits one unit above its answer at zero scale, so it is invisible
            // while active.
            answer.correctInCorrect = Make("Verdict" + i, place.transform, 0, 1, "Untagged", typeof(TextMesh)).GetComponent<TextMesh>();
            answer.correctInCorrect.transform.localScale = Vector3.zero;
            // Each answer's spawn point and its Killing boulder share local (x, 6); unlike the
            // trap boulder, these boulders are active from the start, though kinematic.
            answer.boulderSpawnPoint = Make("Spawn" + i, stage, i * 4 - 4, 6, "Untagged").transform;
            answer.boulder = Make("AnswerBoulder" + i, stage, i * 4 - 4, 6, "Killing", typeof(Rigidbody2D), typeof(BoxCollider2D));
            answer.boulder.GetComponent<Rigidbody2D>().isKinematic = true;
            quiz.answerPlaces.Add(place);
        }
        quiz.sideBoulders = new List<TLTNBoulder>();
        // Two side boulders under the quiz zone, tagged TLTNBoulder, with IDs 0 and 1 and a Roll
        // clip each.
        for (int i = 0; i < 2; i++)
        {
            var boulder = Make("SideBoulder" + i, quiz.transform, 0, 0, "TLTNBoulder", typeof(BoxCollider2D), typeof(AudioSource), typeof(TLTNBoulder)).GetComponent<TLTNBoulder>();
            boulder.ID = i;
            boulder.GetComponent<AudioSource>().clip = Clip("Roll", 1);
            quiz.sideBoulders.Add(boulder);
        }
        // The mic is a button on the play canvas, not on the stage, and its click calls the quiz's
        // PlayAudio.
        quiz.micObject = UI("Mic", play, typeof(Image), typeof(Button), typeof(AudioSource));
        quiz.micObject.GetComponent<Button>().onClick.AddListener(quiz.PlayAudio);
        return quiz;
    }
}
