/*
 * Runs a level-selection screen. On start it clears any pause state, loads saved progress once per
 * game run, disables level buttons past the saved level when locking is on, and shows an ad.
 * Picking a level stores it in GameManager, shows the loading screen and loads the next scene
 * asynchronously, while Update copies the load progress to a slider. The next and previous buttons
 * swap between two groups of levels, and the Android back key returns to the previous scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GSF_LevelSelection : MonoBehaviour {

    [Header("Custom Variables")]
    public GameObject firstLevels;
    public GameObject secondLevels;
    public GameObject btnPrevious;
    public GameObject btnNext;

    [Header("Scene Selection")]
    public Scenes PreviousScene;
    public Scenes NextScene;

    [Header("UI Panels")]
    public GameObject LoadingScreen;
    public Slider FillBar;

    [Header("Level Buttons")]
    public List<Button> LevelButtons = new List<Button>();

    [Header("Settings")]
    public bool Locked;

    [Header("Ad Sequence ID")]
    public int SequenceID;

    private AsyncOperation async;

    // Use this for initialization
    void Start () {
        // Initialize Custom Variables.
        btnPrevious.GetComponent<Button>().interactable = false;

        FillBar.value = 0;
        // Undo a pause such as timeScale 0 so it does not carry over into this screen.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        LoadingScreen.SetActive(false);

        // This must run before LevelStatus, which reads SaveData.Instance.Level.
        if (GameManager.Instance.Initialized == false)
        {
            InitializeGame(); // If this is the first time the game is run, Initialize it.
        }

        LevelStatus();

        ShowAds(SequenceID); // Show Video Ads.
    }

    // Initialize Game.
    private void InitializeGame()
    {
        SaveData.Instance = new SaveData();
        GSF_SaveLoad.LoadProgress();

        GameManager.Instance.Initialized = true;
    }

    // Show Ads.
    private void ShowAds(int id)
    {
        GSF_AdsManager.ShowAdvertisement(id, "Level Selection");
    }

    // Update is called once per frame
    void Update () {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                SceneManager.LoadScene(PreviousScene.ToString());
            }
        }

        if (async != null)
        {
            // Unity reports 0.9 once loading finishes and only activation is left, so the bar is
            // set to full at that point.
            FillBar.value = async.progress;

            if (async.progress >= 0.9f)
            {
                FillBar.value = 1;
            }
        }
    }

    private void LevelStatus()
    {
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            // Level counts unlocked levels against zero-based indexes: with Level 3, buttons 0 to
            // 2 stay usable and 3 onward are disabled.
            if (i >= SaveData.Instance.Level && Locked)
            {
                LevelButtons[i].interactable = false;
            }
        }
    }

    // Start Level.
    public void PlayLevel(int level)
    {
        GameManager.Instance.CurrentLevel = level;
        GameManager.Instance.SessionStatus = GameManager.Session.Active;

        LoadingScreen.SetActive(true);
        StartCoroutine(LevelStart());
    }

    // Coroutine Start Level.
    private IEnumerator LevelStart()
    {
        // Assigning async is what lets Update start driving the fill bar.
        async = SceneManager.LoadSceneAsync(NextScene.ToString()); // Load Scene Async.
        LoadingScreen.SetActive(true);

        yield return async;
    }

    // On Click, Return.
    public void BackBtn()
    {
        SceneManager.LoadScene(PreviousScene.ToString());
    }

    // On Click, Next Level Selection.
    public void NextBtn()
    {
        // With only two groups, each page button disables itself and enables the other.
        btnNext.GetComponent<Button>().interactable = false;
        btnPrevious.GetComponent<Button>().interactable = true;

        firstLevels.SetActive(false);
        secondLevels.SetActive(true);
    }

    // On Click, Previous Level Selection.
    public void PreviousBtn()
    {
        btnPrevious.GetComponent<Button>().interactable = false;
        btnNext.GetComponent<Button>().interactable = true;

        secondLevels.SetActive(false);
        firstLevels.SetActive(true);
    }
}
