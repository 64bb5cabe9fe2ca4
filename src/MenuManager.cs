/*
 * Runs the menu flow and the ad and purchase state through one static string-command dispatcher,
 * doJob, which buttons and other code call with names such as "navigate", "close" or "pause".
 * Screens are tracked as a current and a previous MenuScreen, and navigation reads its destination
 * from target1, so callers set target1 before dispatching. While a MenuScreen fade runs, isLocked
 * is true and doJob drops every command; jobQueue waits for the unlock instead. Start must run
 * first because it fills load, gameOver and menuManager and sets the main screen as current.
 * Purchase callbacks flip adsDisabled, store it in PlayerPrefs and show or hide the banner.
 */
using UnityEngine;
using System.Collections;

using GoogleMobileAds.Api;
using GooglePlayGames;
using System;
using System.Collections.Generic;

/// <summary>
/// Manages all of the screens.
/// </summary>
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Only one level of history is kept, so "close" always returns to previousScreen, which for a
    /// popup is the screen underneath it.
    /// </summary>
    public static MenuScreen currentScreen;
    public static MenuScreen previousScreen;
    /// <summary>
    /// MenuScreen.fade sets this while a transition runs. doJob ignores commands while it is true
    /// and does not queue them, so use addJobToQueue when a command must not be lost.
    /// </summary>
    public static bool isLocked;
    /// <summary>
    /// currentAdCounter grows on each navigation to the game-over screen and on each pause. It must
    /// exceed this limit, so with 4 the fifth count resets it to 0 and requests an interstitial.
    /// </summary>
    public static int adLimit = 4;

    //Global targets for button linking
    public static GameObject target1;
    public static GameObject target2;
    public static GameObject target3;
    /// <summary>
    /// "play" sets 1 and "restart" sets 0. When Update sees 2, it resets the value to 0 and
    /// navigates to the game-over screen.
    /// </summary>
    public static int gameState;
    public static string[] playerPrefInt;
    public static string[] playerPrefString;
    public static string[] playerPrefFloat;
    public GameObject gameOverScreen;
    public GameObject mainScreen;
    public GameObject loadingScreen;
    public GameObject buyObj;
    public static GameObject gameOver;
    public static GameObject load;
    public static MenuManager menuManager;
    /// <summary>
    /// Mirrors the "AdsDisabled" preference: 0 shows ads and 1 follows a purchase.
    /// PlayerPrefs.GetInt returns 0 for a missing key, so ads are on by default.
    /// </summary>
    public static int adsDisabled;
    public static int currentAdCounter;
    /// <summary>
    /// Static, so it keeps its value when "restart" reloads the scene and Start runs again, which
    /// stops a second banner from being requested.
    /// </summary>
    private static bool bannerLoaded;
    private static BannerView bannerView;
    private static InterstitialAd interstitial;
    void Start()
    {
        gameState = 0;
        load = this.loadingScreen;
        gameOver = this.gameOverScreen;
        adsDisabled = PlayerPrefs.GetInt("AdsDisabled");

        menuManager = this;

        // MenuScreen.Start deactivates every screen that is not currentScreen, so the main screen
        // is registered here and kept active.
        currentScreen = mainScreen.GetComponent<MenuScreen>();
        mainScreen.SetActive(true);

        if (adsDisabled == 0)
        {
            if (!bannerLoaded)
            {
                RequestBanner();
                bannerLoaded = true;
                bannerView.Show();
            }
        } else
        {
            // The purchase button is hidden once ads have been removed.
            buyObj.SetActive(false);
        }

        // Bind events 
        if (!Unibiller.Initialised)
        {
            Unibiller.Initialise();
            Unibiller.onPurchaseComplete += handlePurchaseComplete;
            Unibiller.onPurchaseRefunded += onPurchaseRefunded;
            Unibiller.onPurchaseCancelled += onPurchaseCancelledOrFailed;
            Unibiller.onPurchaseFailed += onPurchaseCancelledOrFailed;
            Unibiller.onTransactionsRestored += handleRefund;
        }
    }

    void handleRefund(bool obj)
    {
        // Bound to onTransactionsRestored. Whatever the result flag, it closes the current screen,
        // which is typically the loading popup opened by "removeads".
        doJob("close");
    }

    void onPurchaseCancelledOrFailed(PurchasableItem obj)
    {
        doJob("close");
    }

    void onPurchaseRefunded(PurchasableItem item)
    {
        if (item != null)
        {
            adsDisabled = 0;
            PlayerPrefs.SetInt("AdsDisabled", 0);
            // When ads were disabled at start, no banner was ever created in this session, so one
            // is requested before it is shown.
            if (bannerView == null)
            {
                RequestBanner();
                bannerLoaded = true;
            }
            bannerView.Show();
            doJob("close");
        }
    }

    void handlePurchaseComplete(PurchasableItem item)
    {
        adsDisabled = 1;
        PlayerPrefs.SetInt("AdsDisabled", 1);
        bannerView.Hide();
        doJob("close");
    }

    void Update()
    {
        // The Escape key doubles as the Android back button in Unity.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            doJob("goBack");
        }

        if (gameState == 2)
        {
            gameState = 0;
            target1 = gameOverScreen;
            doJob("navigate");
        }
    }

    public IEnumerator jobQueue(string job)
    {
        // Polls once per frame until no fade holds the lock, then runs the job.
        while (isLocked)
        {
            yield return null;
        }

        doJob(job);
    }

    public void addJobToQueue(string job)
    {
        // The string form of StartCoroutine passes the single job argument to jobQueue.
        StartCoroutine("jobQueue", job);
    }

    /// <summary>
    /// Job names that match no case do nothing, and so does any call made while isLocked is true.
    /// </summary>
    public static void doJob(string job)
    {
        if (isLocked == false)
        {
            switch (job)
            {
                case "goBack":
                    // Popups close on back, except the loading screen, which stays until a
                    // purchase callback closes it.
                    if (currentScreen.isPopup == true && currentScreen.gameObject != load)
                    {
                        doJob("close");
                    } else
                    {
                        // A screen with no backScreen ignores the back key.
                        if (currentScreen.backScreen != null)
                        {
                            target1 = currentScreen.backScreen;
                            doJob("navigate");
                        }
                    }
                    break;
                case "navigate":
                    if (target1 == gameOver)
                    {
                        currentAdCounter++;
                        if (currentAdCounter > adLimit)
                        {
                            currentAdCounter = 0;
                            doJob("showInterstitial");
                        }
                    }

                    // Going from a popup to a full screen closes both the popup and the screen
                    // beneath it. For example, from the main screen with a popup open, navigating
                    // to game over closes the popup, makes the main screen current and closes it
                    // too. Navigating to a popup leaves the current screen open underneath.
                    if (currentScreen.isPopup == true)
                    {
                        if (target1.GetComponent<MenuScreen>().isPopup == false)
                        {
                            currentScreen.close();
                            currentScreen = previousScreen;
                            previousScreen.close();
                        }
                    } else
                    {
                        if (target1.GetComponent<MenuScreen>().isPopup == false)
                        {
                            currentScreen.close();
                        }
                    }
                    
                    target1.gameObject.SetActive(true);
                    target1.GetComponent<MenuScreen>().open();
                    // previousScreen becomes the screen just left, or the screen under a popup
                    // that was just closed.
                    previousScreen = currentScreen;
                    currentScreen = target1.GetComponent<MenuScreen>();
                    break;

                case "close":
                    // previousScreen is left unchanged, so only one step back is possible.
                    currentScreen.close();
                    currentScreen = previousScreen;
                    break;
                case "toggleSound":
                    // Flips the volume between 1 and 0. Any other value is mirrored, so 0.3
                    // becomes 0.7.
                    AudioListener.volume = Mathf.Abs(AudioListener.volume - 1);
                    doJob("toggleImage");
                    break;
                case "toggleImage":
                    target2.SetActive(true);
                    target1.SetActive(false);
                    break;
                case "play":
                    // No screen stays open during play, and gameState 1 marks the start of the
                    // game.
                    currentScreen.close();

                    if (previousScreen != null)
                    {
                        previousScreen.close();
                    }
                    gameState = 1;
                    break;
                case "restart":
                    // Time.timeScale is global and survives a scene load, so the 0 set by "pause"
                    // must be undone here.
                    Time.timeScale = 1;
                    gameState = 0;
                    Application.LoadLevel(0);
                    break;
                case "leaderboards":
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    break;
                case "removeads":
                    // The loading popup stays open until one of the purchase callbacks dispatches
                    // "close".
                    target1 = load;
                    doJob("navigate");
                    Unibiller.initiatePurchase("noads");
                    break;
                case "restorepurchases":
                    Unibiller.restoreTransactions();
                    break;
                case "showBanner":
                    bannerView.Show();
                    break;
                case "hideBanner":
                    bannerView.Hide();
                    break;
                case "showInterstitial":
                    // Only requests an ad. HandleInterstitialLoaded shows it once it has loaded.
                    if (adsDisabled == 0)
                    {
                        RequestInterstitial();
                    }
                    break;
                case "pause":
                    currentAdCounter++; 
                    if (currentAdCounter > adLimit)
                    {
                        currentAdCounter = 0;
                        doJob("showInterstitial");
                    }
                    Time.timeScale = 0;
                    break;
                case "continue":
                    Time.timeScale = 1;
                    break;
            }
        }
    }

    private void RequestBanner()
    {
        string bannerId = "YOUR_BANNER_AD_UNIT_ID";
        // A smart banner sized to the screen width and anchored at the top.
        bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);

        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        // Loading is asynchronous. A failure is only logged, by HandleAdFailedToLoad.
        bannerView.LoadAd(createAdRequest());

    }

    private static void RequestInterstitial()
    {
        string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // Create an interstitial in place of the previous one.
        if (interstitial != null)
        {
            // The previous interstitial is destroyed before it is replaced.
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialId);
        // Register for ad events.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.LoadAd(createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private static AdRequest createAdRequest()
    {
        // Every banner and interstitial request carries the same test devices, keyword, gender,
        // child-directed flag and background colour extra.
        return new AdRequest.Builder()
            .AddTestDevice("2.1")
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    public static void ShowInterstitial()
    {
        // Only shows the ad when it has loaded; otherwise it prints a message.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();

        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet.");
        }
    }

    // Callbacks from the BannerView 
    public static void HandleAdLoaded(object sender, EventArgs args)
    {
    }

    public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Failed");
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }


    // Callbacks from the InterstitialAd
    public static void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        ShowInterstitial();
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public static void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // When called, this requests a replacement, which then shows itself once loaded through
        // HandleInterstitialLoaded.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }


}
