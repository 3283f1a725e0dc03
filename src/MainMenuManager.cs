/*
 * Drives the main menu's panels: the main screen, a quit dialog, a vehicle selection panel with
 * purchase and lock state, and a paged level selection panel. Progress lives in PlayerPrefs under
 * the keys "Cash", "Active Helicopter", "Sound", "Level" and one key per vehicle index, so a
 * choice made here is still there when a scene loads later. Each button handler plays the click
 * sound, changes panel visibility or stores a pref, and then calls the status checks. Those checks
 * rebuild the arrows, lock icon, price and Battle button from the current index, so the screen
 * always follows the saved state.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;


public class MainMenuManager : MonoBehaviour {


    // Serialize fields

    [SerializeField]
    AudioMixerSnapshot _heliSelection;
    [SerializeField]
    AudioMixerSnapshot _otherSounds;
    [SerializeField]
    AudioClip _onClickSound;
    /// <summary>
    /// Indexed directly by the "Sound" flag, so it needs entries at index 0 and 1.
    /// </summary>
    [SerializeField]
    Sprite[] _soundSprites;
    [SerializeField]
    Image _soundButton;
    [SerializeField]
    GameObject _mainScene;
    [SerializeField]
    GameObject _levelSelectionScene;
    [SerializeField]
    GameObject _heliSelectionScene;
    [SerializeField]
    GameObject _nextButton;
    [SerializeField]
    GameObject _previousButton;
    [SerializeField]
    GameObject _lockedIcon;
    [SerializeField]
    Text _helicopterPriceText;
    [SerializeField]
    Text _currentCashText;
    /// <summary>
    /// Indexed by _localSelectionNumber, in the same order as the children of _helicopterContainer.
    /// </summary>
    [SerializeField]
    int[] _helicopterPrices;
    [SerializeField]
    Transform _helicopterContainer;
    [SerializeField]
    GameObject _purchaseButton;

    [SerializeField]
    Image _levelSelectionBackground;
    /// <summary>
    /// Indexed by the level page number 0 to 3, so it needs four sprites.
    /// </summary>
    [SerializeField]
    Sprite[] _levelsBackgroundSprite;
    /// <summary>
    /// Children are level buttons: children 0 to 8 fill pages 0 to 2, three per page, and child 9
    /// stands alone on page 3.
    /// </summary>
    [SerializeField]
    GameObject _levelSelectionContainer;
    [SerializeField]
    GameObject _levelSelectionNext;
    [SerializeField]
    GameObject _levelSelectionBack;

    [SerializeField]
    Button _battle;
    [SerializeField]
    GameObject _loading;
    [SerializeField]
    GameObject _quitGame;

    // non-serialize fields
    public GameObject Settings;
    AudioSource _localAudioSource;
    /// <summary>
    /// Vehicle index, kept between 0 and 1 by the Next and Previous handlers.
    /// </summary>
    int _localSelectionNumber;
    /// <summary>
    /// Level page, kept between 0 and 3; it starts at 0 each time the menu loads.
    /// </summary>
    int _locallevelSelectionNumber;


    public GameObject maincamera, maincanvass;

    /// <summary>
    /// Limits the interstitial in OnNextHeliCopter to the first Next tap after each menu load,
    /// because Start resets it.
    /// </summary>
    public bool Adsbool;
    void Start()
    {
        
        Adsbool = false;
        Time.timeScale = 1;
        // Per-vehicle lock keys use 1 (the default) for locked and 0 for unlocked, so this keeps
        // vehicle 0 unlocked.
        PlayerPrefs.SetInt("0", 0);
        _localAudioSource = gameObject.AddComponent<AudioSource>();
        // The audio source must exist before any handler plays a click, and setDefaultVariables
        // reads the saved vehicle before the lock and arrow checks run.
        setDefaultVariables();
        setSoundDefaults();
        getLockedLevels();
        _localSelectionNumber = PlayerPrefs.GetInt("Active Helicopter", 0);

    }

    void setSoundDefaults() {
        // The 0/1 flag doubles as the global volume, so 1 is full volume and 0 is silent.
        AudioListener.volume = PlayerPrefs.GetInt("Sound", 1);
        _soundButton.sprite = _soundSprites[PlayerPrefs.GetInt("Sound", 1)];
    }
    void Update()
    {

        // Escape toggles the quit dialog only while neither selection panel is open; inside those
        // panels it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && !_levelSelectionScene.activeSelf && !_heliSelectionScene.activeSelf && !_quitGame.activeSelf)
        {
            _quitGame.SetActive(true);
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && !_levelSelectionScene.activeSelf && !_heliSelectionScene.activeSelf && _quitGame.activeSelf)
        {
            _quitGame.SetActive(false);

        }
    }
    public void SettingsBtn()
    {
        Settings.SetActive(true);
        AdmobManager.Instance.ShowAdMobInterstitial();
    }

    public void SettingsOK()
    {
        Settings.SetActive(false);
    }
    void setDefaultVariables()
    {
        _currentCashText.text = "$" + PlayerPrefs.GetInt("Cash", 0).ToString();
        // Shows the saved vehicle; the other children are expected to start inactive.
        _helicopterContainer.GetChild(PlayerPrefs.GetInt("Active Helicopter", 0)).gameObject.SetActive(true);
        _localSelectionNumber = PlayerPrefs.GetInt("Active Helicopter", 0);
        localLockStatusCheck();
        localSelectionStatusCheck();
        localLevelSelectionStatusCheck();

    }


    public void onStart() {
        _localAudioSource.PlayOneShot(_onClickSound);
        maincamera.SetActive(true);
        _heliSelection.TransitionTo(0.1f);
        _mainScene.SetActive(false);
        _heliSelectionScene.SetActive(true);
       
        // Saves the current index at once so the saved vehicle matches the one on screen.
        PlayerPrefs.SetInt("Active Helicopter", _localSelectionNumber);
    }

    public void onMoreGames(string _localUrl) {
        _localAudioSource.PlayOneShot(_onClickSound);
        Application.OpenURL(_localUrl);
        

    }

    public void onSound() {
        _localAudioSource.PlayOneShot(_onClickSound);
        // Flips the flag: 1 becomes 0 and 0 (or a missing key, read as 1) becomes 0 or 1 in turn.
        PlayerPrefs.SetInt("Sound", (PlayerPrefs.GetInt("Sound", 1) == 1) ? 0 : 1);
        print(PlayerPrefs.GetInt("Sound"));
        setSoundDefaults();

        // Pausing the listener as well as zeroing the volume stops sources that are already
        // playing.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.pause = true;
        }
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = false;
        }
        
       
    }
    public void OnNextHeliCopter() {
        _localAudioSource.PlayOneShot(_onClickSound);
        if (!Adsbool)
        {
            HeyZapAdscCall.Instance.ShowHeyzapInterstitialAd();
            Adsbool = true;
        }
        
        // Moves forward only from index 0 to index 1, the last vehicle, where Next is hidden.
        if (_localSelectionNumber < 1) {
            _helicopterContainer.GetChild(_localSelectionNumber).gameObject.SetActive(false);
            _localSelectionNumber++;
            _helicopterContainer.GetChild(_localSelectionNumber).gameObject.SetActive(true);
        }
        _nextButton.SetActive(_localSelectionNumber < 1);
        // Rebuilds both arrows from the index, so Previous comes back after moving forward.
        localSelectionStatusCheck();
        localLockStatusCheck();
    }
    public void OnPreviousHelicopter() {
        _localAudioSource.PlayOneShot(_onClickSound);
        if (_localSelectionNumber > 0) {
            _helicopterContainer.GetChild(_localSelectionNumber).gameObject.SetActive(false);
            _localSelectionNumber--;
            _helicopterContainer.GetChild(_localSelectionNumber).gameObject.SetActive(true);
        }
        _previousButton.SetActive(_localSelectionNumber > 0);
        localSelectionStatusCheck();
        localLockStatusCheck();
    }
    public void OnNextLevelSelection () {
		_localAudioSource.PlayOneShot(_onClickSound);
        // Page 3 is the last page, so Next stops there.
        if (_locallevelSelectionNumber < 3)
        {
            _locallevelSelectionNumber++;
            // displayLevels hides the previous page's levels before it shows this page's.
            _levelSelectionBackground.sprite = _levelsBackgroundSprite[_locallevelSelectionNumber];
        }
        _levelSelectionNext.SetActive(_locallevelSelectionNumber < 3);
        localLevelSelectionStatusCheck();
    }
    public void OnPreviousLevelSelection () {
		_localAudioSource.PlayOneShot(_onClickSound);
        if (_locallevelSelectionNumber > 0)
        {
            _locallevelSelectionNumber--;
            _levelSelectionBackground.sprite = _levelsBackgroundSprite[_locallevelSelectionNumber];
        }
        _levelSelectionBack.SetActive(_locallevelSelectionNumber > 0);
        localLevelSelectionStatusCheck();
    }
    /// <summary>
    /// Arrows are rebuilt from the page alone, so the Back and Next toggles in the handlers always
    /// agree with the page.
    /// </summary>
    void localLevelSelectionStatusCheck () {
        displayLevels();
        _levelSelectionBack.SetActive(_locallevelSelectionNumber != 0);
        _levelSelectionNext.SetActive(_locallevelSelectionNumber != 3);
    }
    void displayLevels () {
        hideLevels();
        // Page p covers children 3p to 3p+2: page 0 gives total 3 and shows 0 to 2, and page 2
        // gives total 9 and shows 6 to 8. Page 3 gives total 12, which is over 9, so the else
        // branch runs.
        int localtempTotalNumber = 3 * (_locallevelSelectionNumber + 1);
        int localTempFirstNumber = localtempTotalNumber - 3;
        int localRiceField = 9;
        if (localtempTotalNumber <= 9) {
            for (int i = localTempFirstNumber; i < localtempTotalNumber; i++) {
                _levelSelectionContainer.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            // The last page shows only child 9.
            _levelSelectionContainer.transform.GetChild(localRiceField).gameObject.SetActive(true);
         
        }
    }
    /// <summary>
    /// Clears every child first, so no buttons from the previous page stay visible.
    /// </summary>
    void hideLevels () {
        for (int i = 0; i < _levelSelectionContainer.transform.childCount; i++) {
            if (_levelSelectionContainer.transform.GetChild(i).gameObject.activeSelf) {
                _levelSelectionContainer.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    public void OnPurchase() {
        _localAudioSource.PlayOneShot(_onClickSound);
        // Writing 0 to the vehicle's key marks it unlocked for every later lock check.
        PlayerPrefs.SetInt(_localSelectionNumber.ToString(), 0);
        // Subtracts the price with no check of its own; the purchase button only appears when Cash
        // covers the price.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) - _helicopterPrices[_localSelectionNumber]);
        _currentCashText.text = "$" + PlayerPrefs.GetInt("Cash", 0).ToString();
        localLockStatusCheck();
        localSelectionStatusCheck();
    }
    public void OnBattle() {
        _localAudioSource.PlayOneShot(_onClickSound);
        _heliSelectionScene.SetActive(false);
        // Saves the choice before level selection opens, so the loaded level reads the vehicle
        // that was shown.
        PlayerPrefs.SetInt("Active Helicopter", _localSelectionNumber);
        _levelSelectionScene.SetActive(true);
        _otherSounds.TransitionTo(0.1f);
        
    }
    public void OnHeliSelectionBack () {
		_localAudioSource.PlayOneShot(_onClickSound);
        maincanvass.SetActive(false);
        maincamera.SetActive(false);
        _otherSounds.TransitionTo(0.1f);
        _heliSelectionScene.SetActive(false);
        _mainScene.SetActive(true);
    }
    void OnApplicationQuit() {
        
    }
    public void onLevelSelectionBack() {
        _localAudioSource.PlayOneShot(_onClickSound);
        _mainScene.SetActive(true);
        _levelSelectionScene.SetActive(false);
        AdmobManager.Instance.ShowAdMobInterstitial();
    }
    void localSelectionStatusCheck() {
        _previousButton.SetActive(_localSelectionNumber != 0);
        _nextButton.SetActive(_localSelectionNumber != 1);
    }
    void getLockedLevels() {
        for (int i = 0; i < PlayerPrefs.GetInt("Unlocked Levels", 1); i++) {
        }
    }
    void localLockStatusCheck() {
        // A missing key reads as 1, so every vehicle except index 0 starts locked until it is
        // bought.
        if (PlayerPrefs.GetInt(_localSelectionNumber.ToString(), 1) == 1) {
            _lockedIcon.SetActive(true);
            _helicopterPriceText.text = "$"+_helicopterPrices[_localSelectionNumber].ToString();
            if (PlayerPrefs.GetInt("Cash", 0) >= _helicopterPrices[_localSelectionNumber])
            {
                _purchaseButton.SetActive(true);
            }
            else {
                _purchaseButton.SetActive(false);
            }
            // A locked vehicle can't be taken into battle, whether or not it can be afforded.
            _battle.interactable = false;
        } else {
            _lockedIcon.SetActive(false);
            _purchaseButton.SetActive(false);
            _battle.interactable = true;
        }
    }
    public void OnLevelSelection (int _level) {
        // Only levels 1 and 2 act; any other value leaves the menu as it is.
        if (_level == 1)
        {
            _loading.SetActive(true);
            _localAudioSource.PlayOneShot(_onClickSound);
            PlayerPrefs.SetInt("Level", _level);
            // Both levels load scene build index 1; the gameplay scene tells them apart by the
            // "Level" pref.
            Application.LoadLevel(1);
        }
        if (_level == 2)
        {
            _loading.SetActive(true);
            _localAudioSource.PlayOneShot(_onClickSound);
            PlayerPrefs.SetInt("Level", _level);
            Application.LoadLevel(1);
        }
    }
    public void OnYes()
    {
        _localAudioSource.PlayOneShot(_onClickSound);
        Application.Quit();
    }
    public void OnNo()
    {
        _localAudioSource.PlayOneShot(_onClickSound);
        _quitGame.SetActive(false);
    }

    public void OpenLink(int value)
    {
        // Values 1 to 5 each open a different store or social page; any other value does nothing.
        if (value == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.farm.simulator");

            // Only the rate link also logs an analytics event through the Facebook SDK.
            FB.LogAppEvent(
    "fb_mobile_rate",
     null,
    new Dictionary<string, object>()
    { { "fb_description", "Rate Game' Rate Button Click" } });

        }
        else if (value == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studios");
        }
        else if (value == 3)
        {
            Application.OpenURL("https://www.facebook.com/examplegamesstudio/");
        }

        else if (value == 4)
        {
            Application.OpenURL("https://plus.google.com/u/1/000000000000000000000");
        }
        else if (value == 5)
        {
            Application.OpenURL("https://twitter.com/ExampleGames1");
        }
    }
}
