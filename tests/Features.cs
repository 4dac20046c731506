/*
 * Drives the game scripts through the host and the engine stub, one fact per feature, and checks
 * the state each fact leaves behind. A fact builds objects with Host or the Level and Promo
 * helpers, plays frames with Engine.Frame, Frames, Play or Host.Stay, then asserts on object
 * activity, GameManager counters, camera and minimap links, or lines in Log. Facts share static
 * state such as GameManager.Instance, Time, PlayerPrefs and RTBScene.Bid, and expectations like
 * Objectives starting at 0 depend on that state being fresh for each fact.
 */
using System.Linq;
using ConsoliAdsLibrary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Features : HostTest
{
    [Fact]
    public void SlidersTurnJointsAndPlayTheSound()
    {
        var controls = Level(6).Controls;
        controls.Body_Slider.value = 0;
        controls.Arm_Slider.value = 1;
        // Body slider 0 at speed 1 turns it by -1 a frame, so 3 frames give -3, which the stub
        // wraps to 357; Arm slider 1 at speed 2 gives 2 × 3 = 6.
        Frames(3);
        Assert.Equal(357, controls.Body_T.localEulerAngles.y);
        Assert.Equal(6, controls.Arm_T.localEulerAngles.x);
        Assert.True(controls.MechanicalMove.isPlaying);
    }

    [Fact]
    public void LevelTurnsOnItsToolAndKeepsTickedOnes()
    {
        // Set before Level6's first frame, so the modules read level 5, which is expected to turn
        // the claw on; the drill is ticked before that frame and is expected to stay on.
        GameManager.Instance.CurrentLevel = 5;
        var modules = Host.Level6().Modules;
        modules.EnableDrill = true;
        Engine.Frame();
        Assert.True(modules.Claw.activeSelf && modules.ClawControls.activeSelf);
        Assert.True(modules.Drill.activeSelf && modules.DrillControls.activeSelf);
        Assert.False(modules.Hand.activeSelf || modules.HandControls.activeSelf || modules.Cutter.activeSelf || modules.CutterControls.activeSelf);
    }

    [Fact]
    public void LevelSelectionOpensWithSavedProgressAndAnAd()
    {
        PlayerPrefs.SetInt("Level", 3);
        Time.timeScale = 0;
        AudioListener.pause = true;
        var menu = Host.LevelSelection();
        // SequenceID is the ad id shown on open, checked below as ShowInterstitial 4; saved level
        // 3 is expected to leave only buttons 1 to 3 usable.
        menu.SequenceID = 4;
        menu.FillBar.value = 0.5f;
        Engine.Frame();
        Assert.False(menu.btnPrevious.GetComponent<Button>().interactable);
        // Opening is expected to reset the bar to 0, restore timeScale to 1, unpause audio and
        // hide the loading screen.
        Assert.Equal((0f, 1f, false, false), (menu.FillBar.value, Time.timeScale, AudioListener.pause, menu.LoadingScreen.activeSelf));
        Assert.True(GameManager.Instance.Initialized);
        Assert.Equal(new[] { true, true, true, false, false, false, false, false }, menu.LevelButtons.Select(b => b.interactable));
        Assert.Contains("ShowInterstitial 4", Log.ToString());
    }

    [Fact]
    public void PagesSwapAndBackLoadsThePreviousScene()
    {
        var menu = Host.LevelSelection();
        Engine.Frame();
        (bool, bool, bool, bool) Shown() => (menu.firstLevels.activeSelf, menu.secondLevels.activeSelf,
            menu.btnNext.GetComponent<Button>().interactable, menu.btnPrevious.GetComponent<Button>().interactable);
        menu.NextBtn();
        // Tuple order: first page, second page, Next usable, Previous usable.
        Assert.Equal((false, true, false, true), Shown());
        menu.PreviousBtn();
        Assert.Equal((true, false, true, false), Shown());
        menu.BackBtn();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Host.LevelSelection();
        // Holding Escape for one frame is expected to act as Back.
        Input.held.Add(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayLevelLoadsTheNextSceneWithTheBar()
    {
        var menu = Host.LevelSelection();
        Engine.Frame();
        menu.PlayLevel(3);
        Assert.Equal((3, GameManager.Session.Active, true), (GameManager.Instance.CurrentLevel, GameManager.Instance.SessionStatus, menu.LoadingScreen.activeSelf));
        var bar = new float[3];
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame();
            bar[i] = menu.FillBar.value;
        }
        // The stub adds 0.3 a frame up to 0.9; the third value reads 1 while the scene is still
        // LevelSelection, and Gameplay activates on the fourth frame, when Load sees 0.9.
        Assert.Equal(new[] { 0.3f, 0.6f, 1f }, bar);
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Engine.Frame();
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StonesInTheTruckCompleteOnceAndHandOverToTruck0()
    {
        var level = Level(6);
        var bed = level.Bed.gameObject.GetComponent<Collider>();
        level.Stones[0].gameObject.tag = "StoneDone";
        // 3.4 s falls short of completing a stone, so the count stays 0 though the icon is already
        // hidden; a further 4 s completes it.
        Host.Stay(level.Stones[0], bed, 3.4f);
        Assert.Equal(0, GameManager.Instance.Objectives);
        Assert.False(level.Stones[0].Icon.enabled);
        Host.Stay(level.Stones[0], bed, 4);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.False(level.Switcher.Trucks[0].canControl);
        level.Stones[1].gameObject.tag = "StoneDone";
        Host.Stay(level.Stones[1], bed, 3.6f);
        Assert.Equal(2, GameManager.Instance.Objectives);
        // After the second stone the bed is hidden, and truck 0, held back after the first stone,
        // becomes drivable.
        Assert.False(level.Bed.gameObject.activeSelf);
        Assert.True(level.Switcher.Trucks[0].canControl);
    }

    [Fact]
    public void SecondLoadHidesTheTruck()
    {
        var bed = Level(6).Bed;
        // Each call is one load; the first leaves the bed shown and the second hides it along with
        // its markers.
        bed.IncreaseCount();
        Assert.True(bed.gameObject.activeSelf);
        bed.IncreaseCount();
        Assert.False(bed.gameObject.activeSelf);
        Assert.True(bed.gameObject.GetComponent<bl_Hud>().hidden && bed.gameObject.GetComponent<bl_MiniMapItem>().hidden);
    }

    [Fact]
    public void ParkingCompletesAndHandsOverToTruck1()
    {
        var level = Level(6);
        var parking = level.Parking.gameObject;
        var trucks = level.Switcher.Trucks;
        trucks[0].canControl = true;
        // The bed's collider is not a truck's, so parking stays on; truck 0's child collider then
        // completes it.
        parking.SendMessage("OnTriggerEnter", level.Bed.gameObject.GetComponent<Collider>());
        Assert.True(parking.activeSelf);
        parking.SendMessage("OnTriggerEnter", trucks[0].gameObject.GetComponentInChildren<Collider>());
        Assert.True(parking.GetComponent<bl_Hud>().hidden && parking.GetComponent<bl_MiniMapItem>().hidden);
        Assert.Equal((1, false, false, true), (GameManager.Instance.Objectives, parking.activeSelf, trucks[0].canControl, trucks[1].canControl));
    }

    [Fact]
    public void SwitchPlayerHandsControlCameraAndMiniMapToTheTruck()
    {
        var level = Level(6);
        level.Switcher.SwitchPlayer(1);
        var truck = level.Switcher.Trucks[1];
        Assert.True(truck.canControl && !truck.gameObject.GetComponent<Rigidbody>().isKinematic);
        Assert.False(level.Switcher.Excavator.canControl || level.Controls.gameObject.activeSelf);
        var camera = GameObject.FindGameObjectWithTag("Camera");
        var follow = camera.GetComponent<RCC_Camera>();
        // The truck is expected to get control and a non-kinematic body while the excavator and
        // its controls go off; the follow camera takes the truck at distance 7.65 and height 4.5.
        Assert.Equal((truck.gameObject, 7.65f, 4.5f, true), (follow.playerCar, follow.distance, follow.height, follow.enabled));
        var orbit = camera.GetComponent<RCC_CameraOrbit>();
        Assert.Equal((false, truck.transform), (orbit.enabled, orbit.target));
        Assert.Same(truck.gameObject, GameObject.FindGameObjectWithTag("MiniMap").GetComponent<bl_MiniMap>().m_Target);
    }

    [Fact]
    public void BrokenRockShowsItsStoneAndCompletesATask()
    {
        var rock = Host.Add<StoneDestroy>("Rock");
        rock.transform.position = new Vector3(1, 2, 3);
        rock.transform.rotation = new Quaternion { y = 0.5f, w = 0.8f };
        rock.gameObject.AddComponent<bl_Hud>();
        rock.gameObject.AddComponent<bl_MiniMapItem>();
        rock.StonePrefab = Host.Make("Stone");
        rock.StonePrefab.SetActive(false);
        // The hidden stone prefab is expected to move to the rock's pose and show, while the rock
        // and its markers hide as one task completes.
        rock.GenerateStone();
        Assert.Equal((rock.transform.position, rock.transform.rotation, true), (rock.StonePrefab.transform.position, rock.StonePrefab.transform.rotation, rock.StonePrefab.activeSelf));
        Assert.False(rock.gameObject.activeSelf);
        Assert.True(rock.gameObject.GetComponent<bl_Hud>().hidden && rock.gameObject.GetComponent<bl_MiniMapItem>().hidden);
        Assert.Equal(1, GameManager.Instance.Objectives);
    }

    [Fact]
    public void LogInTheZoneCompletesOnceEver()
    {
        var log = Host.Add<WoodCollision>("Log");
        log.gameObject.tag = "Tree";
        Host.Add<SpriteRenderer>("Icon", log.gameObject);
        // A collider on layer 18, the bed's layer in Level6, serves as the zone.
        var zone = Host.Add<Collider>("Zone", null, 18);
        var claw = Host.Add<Excavator_Claw>("Claw");
        claw.gameObject.tag = "Claw";
        claw.TreeLog = log.gameObject;
        Engine.Frame();
        Host.Stay(log, zone, 0.1f);
        // 0.1 s in the zone untags the log, hides its icon and counts one task; leaving restores
        // the tag and icon, yet staying again adds nothing.
        Assert.Equal(("Untagged", false, 1), (log.gameObject.tag, log.Icon.enabled, GameManager.Instance.Objectives));
        log.gameObject.SendMessage("OnTriggerExit", zone);
        Assert.Equal(("Tree", true), (log.gameObject.tag, log.Icon.enabled));
        Host.Stay(log, zone, 0.1f);
        Assert.Equal(1, GameManager.Instance.Objectives);
        // An exit from the claw's collider is expected to clear the claw's hold on the log.
        log.gameObject.SendMessage("OnTriggerExit", claw.gameObject.AddComponent<Collider>());
        Assert.Null(claw.TreeLog);
    }

    [Fact]
    public void PromoShowsAnotherGameAndOpensItsStorePage()
    {
        var promo = Promo(5);
        // No icon is shown yet after Play(0.06); after a further Play(0.1) the icon is one game's,
        // and not the skipped game's.
        Play(0.06f);
        Assert.Null(promo.promoIcon.sprite);
        Play(0.1f);
        var shown = promo.promoGames.Single(g => g.Icon == promo.promoIcon.sprite);
        Assert.NotSame(promo.skippedGame, shown.Icon);
        promo.PromoClick();
        // The click is expected to open the store page built from the shown game's Package.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + shown.Package, Log.ToString());
    }

    [Fact]
    public void WonBidReachesTheAdSdk()
    {
        // Set before the request because getRTBAdNetwork copies Bid when it is called; the answer
        // waits for the next frame, so nothing reaches the SDK before Engine.Frame.
        RTBScene.Bid = "Network";
        new RTBManager(2).LoadAdNetworkFromAPI(1, 7, RequestedAdType.InterstitialAd, true, true);
        Assert.DoesNotContain("replaceAndLoad", Log.ToString());
        Engine.Frame();
        Assert.Contains("replaceAndLoadRTBAdNetworkInSceneList InterstitialAd 1 Network True", Log.ToString());
    }

    // A promo over three games, the first being the one skipped.
    internal static PromoFeature Promo(float repeatRate)
    {
        var promo = Host.Add<PromoFeature>("Promo");
        promo.promoIcon = promo.gameObject.AddComponent<Image>();
        promo.repeatRate = repeatRate;
        for (int i = 0; i < 3; i++)
            promo.promoGames.Add(new PromoGame { Name = "Game " + i, Package = "com.example.game" + i, Icon = new Sprite { name = "Icon " + i } });
        promo.skippedGame = promo.promoGames[0].Icon;
        return promo;
    }
}
