/*
 * Runs the gameplay scene: the title and opening menus, starting a run with a given life count,
 * stage changes, death and respawn, game over, pause, the exit offer and the ending credits. It
 * drives the shared singletons PlayerPersistntData (run state and timing), PlayerData (purchase
 * and completion save) and AdMobController, whose rewarded video unlocks the normal-mode button.
 * OfferOpening finds the SceneController, which StartGame then uses to create the player; the
 * Move, Jump and Crouch wrappers steer that player. currentStage indexes startPlaces, angles and
 * stageAnalytics in parallel, and lives tracks the visible hearts in liveDisplays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
public class GameplayController : MonoBehaviour
{
    /// <summary>
    /// Indexed by currentStage. Entry 0 fires in StartGame and each GoToNextScene fires the next
    /// one.
    /// </summary>
    public List<AnalyticsTracker> stageAnalytics;
    [HeaderAttribute("Area Specific")]
    public GameObject boulder;
    public List<TLTNScript> TLTNStages;
    public Animator creditsAnimator;
    public GameObject creditsFader, creditsTexts, finalStatText, creditsTrigger, creditsBackToMenu,pauseFader;
    /// <summary>
    /// On-screen controls. They are hidden at Start, shown 0.75 seconds after CreatePlayer,
    /// re-shown on Respawn and hidden for the credits.
    /// </summary>
    public List<GameObject> functioninButtons;
    public GameObject upMovieBar, downMovieBar;
    public Text adLoadMessage;
    public GameObject adLoadFader;
    public GameObject normalButtonAd, normalButtonFader, purchaseButton;
    public GameObject GPGButtons, GPGLoginButtons;
    public GameObject backFader, endFader, openingFader, flashObject, GameOverText;
    public Button openingBtn;
    public GameObject exitOfferContainer, loginGPGFirstContainer;

    /// <summary>
    /// AdMobController's rewarded-video callbacks reach this scene's UI through this property,
    /// which Awake sets.
    /// </summary>
    public static GameplayController instance
    {
        get;
        set;
    }
    public PlayerBehaviour thePlayer;
    public GameObject playerPrefab;

    #region  player lives display section
    /// <summary>
    /// Remaining lives. liveDisplays[lives - 1] is the last heart still visible, and Dead hides
    /// that one before decrementing.
    /// </summary>
    public int lives = 5;
    public int additionalLives;
    /// <summary>
    /// Grows only while a run is started, using scaled time, so it stops during pause. It is reset
    /// on stage change and respawn, and reported on stage change and game over.
    /// </summary>
    public float timeInStage;
    #endregion


    public GameObject livePrefab;
    public GameObject liveDisplayPrefab;
    public Transform liveParent, liveButtonParent;
    public List<GameObject> liveDisplays;

    public List<GameObject> listOfSpikesTrap;

    public Transform startPlace;
    public Button normalBtn, extremeBtn;
    public CanvasGroup mainCanvas, openingCanvas,titleCanvas;
    public SceneController theController;

    /// <summary>
    /// Both lists need an entry for every stage index GoToNextScene can reach, because neither
    /// lookup is guarded.
    /// </summary>
    public List<Transform> startPlaces;
    public List<float> angles;

    public AudioSource musicObject;
    public AudioClip regularClip, creditClip,enterClip,cancelClip;

    public int currentStage;

    public int sessionTries;

    private void Awake()
    {
        Debug.Log(" ======OPERATING SYSTEM ID===== : " + SystemInfo.operatingSystem);
        instance = this;
        // Both canvases stay active; OfferTitle and the tweens then hide or show them through
        // alpha, interactable and blocksRaycasts.
        openingCanvas.gameObject.SetActive(true);
        mainCanvas.gameObject.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        OfferTitle();
        DisableEnableFunctioningUI(false);
        musicObject.clip = regularClip;
        // A banner is requested only for non-purchasers with none loaded. BannerLoaded lives on
        // the surviving AdMobController, so a scene reload does not stack banners.
        if ((PlayerData.Instance._SavedData.isPurchasing == false) && AdMobController.Instance.BannerLoaded == false) { 
            AdMobController.Instance.RequestBanner();
        }
        // Traps are collected by tag once per scene load, and Respawn restores each one, so every
        // tagged object needs a GeneralTrap component.
        listOfSpikesTrap = new List<GameObject>(GameObject.FindGameObjectsWithTag("Trap"));
        PlayerPersistntData.Instance.Reset();
        foreach (TLTNScript stage in TLTNStages) {
            stage.Reset();
        }
        // After the one-second fade, non-purchasers returning from a game get an interstitial;
        // ShowIntersitial silently skips it if none is loaded.
        LeanTween.alpha(openingFader.GetComponent<RectTransform>(),0f,1f).setOnComplete(()=> {
            openingFader.SetActive(false);
            if (PlayerData.Instance._SavedData.isPurchasing == false) {
                if (PlayerPersistntData.Instance.isFromGame == true) {
                    AdMobController.Instance.ShowIntersitial();
                }
            }
        });

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPersistntData.Instance.isStarted) {
            timeInStage += Time.deltaTime;
        }
        // Escape toggles the exit offer before a run starts and toggles pause during a run.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (PlayerPersistntData.Instance.isStarted == false) {
                OfferExit();
            }
            else {
                Pause();
            }
        }

    }

    /// <summary>
    /// Stops the run and reloads scene index 2 through the loading screen, the same index GameOver
    /// loads directly.
    /// </summary>
    public void Replay() {
        PlayerPersistntData.Instance.StopGame();
        backFader.SetActive(true);
        LoadingScreenManager.LoadScene(2);
    }

    public void PrePurchase() {
        if (GPGHelper.Instance.IsLoggedIn) {
        }
    }

    public void DoPurchase() {
        PlayerData.Instance._SavedData.DoPurchase();
    }

    /// <summary>
    /// As a C# iterator, nothing runs until it is enumerated. The first step requests the ad, and
    /// each later step yields null until GlobalLoaded turns true.
    /// </summary>
    public IEnumerable ReRequestGlobal() {
        AdMobController.Instance.RequestGlobal();
        while (AdMobController.Instance.GlobalLoaded == false) {
            yield return null;
        }
    }
    public void CancellingAd(string message) {
        adLoadMessage.text = message;
        // Invoke finds DoCancelAd by its string name, so renaming that method silently stops the
        // fader from closing.
        Invoke("DoCancelAd",2f);
    }
    public void DoCancelAd() {
        adLoadFader.SetActive(false);
    }

    /// <summary>
    /// Shows the loading fader and only requests the ad; the AdMobController load handler shows the
    /// video itself.
    /// </summary>
    public void DoShowGlobal() {
        adLoadFader.SetActive(true);
        adLoadMessage.text = "Sedang Memuat Ads\nTunggu Ya ! ";
        AdMobController.Instance.RequestGlobal();
    }

    /// <summary>
    /// Puts the buttons into the same unlocked state OfferOpening gives purchasers.
    /// </summary>
    public void RewardedAdDone() {
        adLoadFader.SetActive(false);
        normalButtonFader.SetActive(false);
        normalButtonAd.SetActive(false);
        normalBtn.interactable = true;
    }
    /// <summary>
    /// A fresh launch shows the title screen. A return from a game skips the title and goes
    /// straight to the opening menu.
    /// </summary>
    public void OfferTitle() {

        if (PlayerPersistntData.Instance.isFromGame == false) {

            titleCanvas.interactable = true;
            titleCanvas.blocksRaycasts = true;
            titleCanvas.alpha = 1f;

            openingCanvas.interactable = false;
            openingCanvas.blocksRaycasts = false;
            openingCanvas.alpha = 0f;

            mainCanvas.interactable = false;
            mainCanvas.blocksRaycasts = false;
            mainCanvas.alpha = 0f;
        } else {

            titleCanvas.interactable = false;
            titleCanvas.blocksRaycasts = false;
            titleCanvas.alpha = 0f;

            openingCanvas.interactable = true;
            openingCanvas.blocksRaycasts = true;
            openingCanvas.alpha = 1f;

            mainCanvas.interactable = false;
            mainCanvas.blocksRaycasts = false;
            mainCanvas.alpha = 0f;
            OfferOpening();
        }
    }

    public void Openit() {
        GetComponent<AudioSource>().Play();
        // Fades the title out over 0.55 seconds. The opening setup below runs immediately rather
        // than waiting for the fade.
        LeanTween.value(titleCanvas.gameObject, 1f, 0f, 0.55f).setOnUpdate((float f) => {
            titleCanvas.interactable = false;
            titleCanvas.blocksRaycasts = false;
            titleCanvas.alpha = f;

        });
        OfferOpening();
    }

    /// <summary>
    /// Normal mode starts locked behind the ad button and fader, while extreme mode is always
    /// enabled; a purchase unlocks normal mode and hides the ad and purchase buttons.
    /// </summary>
    public void OfferOpening() {
        sessionTries = PlayerPrefs.GetInt("sessionTries",0);

        extremeBtn.interactable = true;
        normalButtonAd.SetActive(true);
        normalButtonAd.GetComponent<Button>().interactable = true;
        normalBtn.interactable = false;
        
        normalButtonFader.SetActive(true);

        mainCanvas.interactable = false;
        mainCanvas.blocksRaycasts = false;
        openingCanvas.interactable = true;
        openingCanvas.blocksRaycasts = true;
        mainCanvas.alpha = 0f;
        openingCanvas.alpha = 1f;
        if (PlayerData.Instance._SavedData.isPurchasing) {
            normalBtn.interactable = true;
            normalButtonFader.SetActive(false);
            normalButtonAd.SetActive(false);
            purchaseButton.SetActive(false);
        }
        // Destroy takes effect at the end of the frame, so removing children while iterating over
        // them is fine. The row is then rebuilt with CalculateHowManyLive icons, currently 8.
        foreach (Transform t in liveButtonParent) {
            Destroy(t.gameObject);
        }
        for (int i = 0; i < CalculateHowManyLive(); i++) {
            Instantiate(livePrefab, liveButtonParent);

        }
        // StartGame and CreatePlayer use theController, so this method must run before either.
        theController = FindObjectOfType<SceneController>();
    }
    /// <summary>
    /// Toggles the exit dialog on whichever canvas is in view. A fully visible title wins, then a
    /// fully visible opening canvas, then a partly visible title. For example, during Openit's fade
    /// the title sits at 0.4 while the opening canvas is at 1, so the opening canvas is chosen.
    /// </summary>
    public void OfferExit() {
        // Cancelling first means a tap during the pop-in reverses it from its current scale.
        LeanTween.cancel(exitOfferContainer);
        if (titleCanvas.alpha == 1f) {
            exitOfferContainer.transform.parent = titleCanvas.transform;
        }
        else if (openingCanvas.alpha == 1f) {
            exitOfferContainer.transform.parent = openingCanvas.transform;
        } else if (titleCanvas.alpha > 0) {
            exitOfferContainer.transform.parent = titleCanvas.transform;
        }
        else {
            exitOfferContainer.transform.parent = openingCanvas.transform;
        }
        // A scale x of 0 or less means the dialog is hidden, so it opens; any other scale,
        // including mid-animation, closes it. Buttons unlock only after the close tween ends.
        if (exitOfferContainer.transform.localScale.x <= 0) {
            openingBtn.interactable = false;
            backFader.SetActive(true);
            exitOfferContainer.GetComponent<AudioSource>().clip = enterClip;
            exitOfferContainer.GetComponent<AudioSource>().Play();
            LeanTween.scale(exitOfferContainer, Vector3.one, 0.15f).setEase(LeanTweenType.easeInOutBack);
        } else {
            exitOfferContainer.GetComponent<AudioSource>().clip = cancelClip;
            exitOfferContainer.GetComponent<AudioSource>().Play();
            LeanTween.scale(exitOfferContainer, Vector3.zero, 0.15f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() => {
                openingBtn.interactable = true;
                backFader.SetActive(false);
            });
        }
    }
    public void DoExit() {
        Application.Quit();
    }
    public void Pause() {
        // Toggles between stopped and normal time. timeInStage stops while paused, but GPGHelper
        // keeps counting.
        if (Time.timeScale > 0) {
            pauseFader.SetActive(true);
            Time.timeScale = 0f;
        } else {
            Time.timeScale = 1f;
            pauseFader.SetActive(false);
        }
    }
    /// <summary>
    /// Disables extreme so both modes cannot start, then starts with CalculateHowManyLive lives
    /// (8). StartExtreme uses 4.
    /// </summary>
    public void StartNormal() {
        extremeBtn.interactable = false;
        GetComponent<AudioSource>().Play();
        StartGame(CalculateHowManyLive());
    }

    public int CalculateHowManyLive() {
        return 8;
    }

    public void StartExtreme() {
        GetComponent<AudioSource>().Play();
        normalBtn.interactable = false;
        StartGame(4);
    }
    public void StartGame(int _lives) {
        // Fires stage 0 analytics, cross-fades the opening canvas out and the main canvas in over
        // 0.55 seconds, builds one heart per life, asks the SceneController for a player, then
        // starts the music and the run.
        stageAnalytics[0].TriggerEvent();
        lives = _lives;
        LeanTween.value(openingCanvas.gameObject, 1f, 0f, 0.55f).setOnUpdate((float f) => {
            openingCanvas.interactable = false;
            openingCanvas.blocksRaycasts = false;
            openingCanvas.alpha = f;

        });

        LeanTween.value(mainCanvas.gameObject, 0f, 1f, 0.55f).setOnUpdate((float f) => {
            mainCanvas.interactable = true;
            mainCanvas.blocksRaycasts = true;
            mainCanvas.alpha = f;
        }).setOnComplete(()=>{
        });
        liveDisplays = new List<GameObject>();
        for (int i = 0;i < _lives; i++) {
            IncreaseHeart();
        }
        theController.CreatePlayer();
        musicObject.Play();
        PlayerPersistntData.Instance.StartGame();
    }
    public void IncreaseHeart() {
        var x = Instantiate(liveDisplayPrefab,liveParent);
        liveDisplays.Add(x);
    }
    /// <summary>
    /// Instantiates the SceneController's prefab at _startPlace under _parent, shares the
    /// PlayerBehaviour with that controller, and reveals the controls 0.75 seconds later through a
    /// parameterless method that Invoke can call.
    /// </summary>
    public void CreatePlayer(Transform _startPlace,Transform _parent) {
        playerPrefab = theController.playerPrefab;
        var newPlayerOBJ = Instantiate(playerPrefab, _startPlace.position, Quaternion.identity, _parent);
        thePlayer = newPlayerOBJ.GetComponent<PlayerBehaviour>();
        thePlayer.realParent = _parent;
        theController.thePlayer = thePlayer;
        Invoke("EnableFunctioningUI",0.75f);
    }
    public void GoToNextScene() {
        // Time is reported for the stage being left before currentStage advances.
        PlayerPersistntData.Instance.ReportTimeToSaveData(currentStage, timeInStage);
        currentStage++;

        thePlayer.transform.position = startPlaces[currentStage].position;
        thePlayer.HorizontalStopMove();
        // Stages are spaced 25 units apart on x, so at stage 2 the camera moves to x = 50.
        Camera.main.transform.position = new Vector3((currentStage*25),0,-10);

        timeInStage = 0f;
        // The analytics lookup is guarded, so a missing entry only logs, unlike the unguarded
        // startPlaces lookup above.
        try {
            stageAnalytics[currentStage].TriggerEvent();
        } catch (Exception e) {
            Debug.Log(e.Message);
        }

    }
    /// <summary>
    /// Records the death and plays the feedback. LeanTween.cancelAll also stops any UI tweens in
    /// progress, which is why Flash starts only after it. Returns true while lives remain: with
    /// lives at 1, it hides liveDisplays[0], sets lives to 0 and returns false.
    /// </summary>
    public bool Dead() {
        PlayerPersistntData.Instance.RecordDeath(currentStage);
        LeanTween.cancelAll();
        iTween.Stop();
        Handheld.Vibrate();
        Flash();
        musicObject.Stop();
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(.15f, .15f, .15f), "time", 0.35f));
        liveDisplays[lives - 1].SetActive(false);
        lives--;
        if (lives <= 0)
        {
            return false;
        }
        else {
            return true;
        }
    }

    public void Flash() {
        // Raises the overlay to 0.75 alpha over 0.25 seconds, then fades it back to 0 over 0.35
        // seconds.
        LeanTween.alpha(flashObject.GetComponent<RectTransform>(),0.75f,0.25f).setEase(LeanTweenType.easeInOutBack).setOnComplete(()=> {
            LeanTween.alpha(flashObject.GetComponent<RectTransform>(),0f,0.35f);
        });
    }

    public void DisableEnableFunctioningUI(bool condition) {
        foreach(GameObject g in functioninButtons) {
            g.SetActive(condition);
        }
    }
    /// <summary>
    /// Parameterless version so Invoke can call it by name from CreatePlayer.
    /// </summary>
    public void EnableFunctioningUI() {
        foreach (GameObject g in functioninButtons) {
            g.SetActive(true);
        }
    }

    public void Respawn()
    {
        // Clearing the UI selection prevents a control button from keeping focus after death.
        EventSystem.current.SetSelectedGameObject(null);
        timeInStage = 0f;
        // Stop followed by Play restarts the track from the beginning.
        musicObject.Stop();
        musicObject.Play();
        #region [[TEST]]

        foreach (GameObject x in listOfSpikesTrap) {
            x.GetComponent<GeneralTrap>().Restore();

        }
        foreach (TLTNScript stage in TLTNStages) {
            stage.Reset();
        }
        #endregion
        // Reapplies the current stage's entry from angles to the player.
        thePlayer.SignStageAttribute(angles[currentStage]);

        DisableEnableFunctioningUI(true);

    }

    /// <summary>
    /// Fades the backdrop, then fades the text in over 1 second. After that the text fades out
    /// after 0.55 seconds while the end fader fills over 1.5 seconds. Saving, the session reset,
    /// the SceneController notice and the load of scene 2 happen when the fader completes, about
    /// 2.5 seconds in.
    /// </summary>
    public void GameOver() {
        PlayerPersistntData.Instance.StopGame();
        PlayerPersistntData.Instance.reportToUnityAnalytics();
        backFader.SetActive(true);
        GameOverText.gameObject.SetActive(true);
        endFader.SetActive(true);
        LeanTween.alpha(backFader.GetComponent<RectTransform>(),0.75f,1f);
        LeanTween.value(GameOverText.gameObject,0,1f,1f).setOnUpdate((float f)=>{
            GameOverText.GetComponent<Text>().color = new Color(1,1,1,f);
        }).setOnComplete(()=>{
            LeanTween.value(GameOverText.gameObject,1f,0f,1f).setOnUpdate((float f) => {
                GameOverText.GetComponent<Text>().color = new Color(1, 1, 1, f);
            }).setDelay(0.55f);
            LeanTween.alpha(endFader.GetComponent<RectTransform>(), 1f, 1.5f).setOnComplete(()=> {
                PlayerPersistntData.Instance.ReportTimeToSaveData(currentStage,timeInStage);
                PlayerPersistntData.Instance.ResetSession();
                theController.PlayerGameOver();
                SceneManager.LoadScene(2);
            });
        });
    }

    public Transform currentStartPosition() {
        return startPlaces[currentStage];
    }

    /// <summary>
    /// Thin wrappers for the UI controls and the credits script; each one needs thePlayer to have
    /// been created.
    /// </summary>
    public void MovePlayerRight() {
        thePlayer.MoveRight();
    }
    public void MovePlayerLeft() {
        thePlayer.MoveLeft();
    }
    public void MovePlayerStop() {
        thePlayer.HorizontalStopMove();
    }
    public void JumpPlayer(float height) {
        thePlayer.Jump(height);
    }
    public void Crouch() {
        thePlayer.Crouch();
    }
    public void UnCrouch() {
        thePlayer.UnCrouch();
    }

    /// <summary>
    /// Marks the game complete and saves it. The credits clip is swapped in here but plays only in
    /// DoDisplayMovingCredits. The movie bars slide in over 4 seconds, then CreditsActions starts
    /// by its string name.
    /// </summary>
    public void CreditsSequences() {
        creditsTrigger.SetActive(false);
        PlayerPersistntData.Instance.StopGame();
        PlayerData.Instance._SavedData.isCompleted = true;
        PlayerData.Instance.SavePlayerProfile();
        musicObject.Stop();
        musicObject.clip = creditClip;
        foreach (GameObject g in functioninButtons) {
            g.SetActive(false);
        }
        LeanTween.moveLocalY(upMovieBar,350f,4f);
        LeanTween.moveLocalY(downMovieBar,-350f,4f).setOnComplete(()=> {
            StartCoroutine("CreditsActions");
        });

    }

    /// <summary>
    /// Scripted scene that walks the player and fires animator triggers "1" to "5" in order.
    /// Trigger "5" comes after 3 + 1 + 0.85 + 2 + 1.5 + 2 + 1 + 6 = 17.35 seconds of waits.
    /// </summary>
    public IEnumerator CreditsActions() {
        MovePlayerRight();
        yield return new WaitForSeconds(3f);
        MovePlayerStop();
        creditsAnimator.SetTrigger("1");
        yield return new WaitForSeconds(1f);
        MovePlayerLeft();
        yield return new WaitForSeconds(0.85f);
        MovePlayerStop();
        creditsAnimator.SetTrigger("2");
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(.2f, .2f, .2f), "time", 0.35f));
        JumpPlayer(2f);
        yield return new WaitForSeconds(2f);
        MovePlayerLeft();
        yield return new WaitForSeconds(1.5f);
        MovePlayerStop();
        creditsAnimator.SetTrigger("3");
        yield return new WaitForSeconds(2f);
        MovePlayerRight();
        yield return new WaitForSeconds(1f);
        MovePlayerStop();
        creditsAnimator.SetTrigger("4");
        yield return new WaitForSeconds(6f);
        creditsAnimator.SetTrigger("5");
        // Making the body kinematic keeps physics from fighting the tween that drops the player 5
        // units after a 1-second delay.
        thePlayer.GetComponent<Rigidbody2D>().isKinematic = true;
        thePlayer.GetComponent<Animator>().SetBool("IsWalking",true);
        LeanTween.moveY(thePlayer.gameObject,thePlayer.transform.position.y-5f,1f).setDelay(1f).setEase(LeanTweenType.easeInOutBack).setOnComplete(()=> {
            DoDisplayMovingCredits();
        });
    }
    /// <summary>
    /// Plays the credits clip, widens the bars over 4 seconds, dims the fader to 0.65 over 2
    /// seconds, scrolls the texts up to 3000 over 30 seconds, then fades in the final stats and
    /// shows the back-to-menu button.
    /// </summary>
    public void DoDisplayMovingCredits() {
        musicObject.Play();
        LeanTween.moveLocalY(upMovieBar, 452f, 4f);
        LeanTween.moveLocalY(downMovieBar, -451f, 4f).setOnComplete(() => {
            creditsFader.SetActive(true);
            LeanTween.alpha(creditsFader.GetComponent<RectTransform>(),0.65f,2f).setOnComplete(()=>{
                LeanTween.moveLocalY(creditsTexts,3000,30f).setOnComplete(()=> {
                    finalStatText.SetActive(true);
                    // The stats text combines the saved death total from PlayerData with the run
                    // time from PlayerPersistntData.
                    finalStatText.GetComponent<Text>().text = "Cie.... Tamat Nih Ye!\nJago, Apa Tekad ?\n\nTotal Mati Kamu : " + PlayerData.Instance._SavedData.GetAllDeaths() + " Kali\n";
                    // Whole minutes and seconds are shown, so 3725 seconds shows as 62:05.
                    finalStatText.GetComponent<Text>().text += "Waktu Run Kamu : " + string.Format("{0:D2}:{1:D2}", (int)TimeSpan.FromSeconds(PlayerPersistntData.Instance.timePlayed).TotalMinutes, TimeSpan.FromSeconds(PlayerPersistntData.Instance.timePlayed).Seconds)+"\n";
                    finalStatText.GetComponent<Text>().text += "Udah Bangga Belum ? SS gih .. ";
                    LeanTween.value(finalStatText,0,1f,1f).setOnUpdate((float f)=> {
                        finalStatText.GetComponent<Text>().color = new Color(1,1,1,f);
                    }).setOnComplete(()=> {
                        creditsBackToMenu.SetActive(true);
                        
                    });
                });
            });
        });
    }


}
