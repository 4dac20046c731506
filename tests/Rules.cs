/*
 * Tests of level, menu, promo and ad rules, each starting from the fresh scene and game that
 * HostTest sets up. They advance time with Frames or Play, then check component state, saved
 * progress or the text the game printed to Log.
 */
using System.Linq;
using System.Text.RegularExpressions;
using ConsoliAdsLibrary;
using UnityEngine;
using Xunit;

public class Rules : HostTest
{
    [Fact]
    public void JointStopsAtANegativeMinAndSoundStops()
    {
        var controls = Level(6).Controls;
        controls.Arm_Slider.value = 0;
        // With the slider at 0, eleven frames take the arm to its limit. A negative limit reads as
        // 340 because localEulerAngles reports angles within 0 to 360, so -20 shows as 340.
        Frames(11);
        Assert.Equal(340, controls.Arm_T.localEulerAngles.x);
        Assert.False(controls.MechanicalMove.isPlaying);
        Assert.Equal((0f, 0f), (controls.Body_T.localEulerAngles.y, controls.Elbow_T.localEulerAngles.x));
    }

    [Fact]
    public void StoneCompletesNothingUnlessDoneAndStaying()
    {
        var level = Level(0);
        var bed = level.Bed.gameObject.GetComponent<Collider>();
        var stones = level.Stones;
        // Undone, stones[0] sits on the bed for 4 seconds, so its countdown runs out without
        // counting.
        Host.Stay(stones[0], bed, 4);
        stones[1].gameObject.tag = "StoneDone";
        Host.Stay(stones[1], bed, 2);
        // Leaving the bed early keeps the done stone's icon shown, and two more seconds still add
        // no objective.
        stones[1].gameObject.SendMessage("OnTriggerExit", bed);
        Assert.True(stones[1].Icon.enabled);
        Play(2);
        Assert.Equal(0, GameManager.Instance.Objectives);

        Host.Stay(stones[1], bed, 2);
        // Touching Ground turns the done stone back into a plain Stone.
        stones[1].gameObject.SendMessage("OnTriggerEnter", Host.Add<Collider>("Ground", null, 19));
        Assert.Equal(("Stone", true), (stones[1].gameObject.tag, stones[1].Icon.enabled));
        Play(2);
        Assert.Equal(0, GameManager.Instance.Objectives);

        // stones[0] has stayed undone since its countdown ran out; done now, it counts.
        stones[0].gameObject.tag = "StoneDone";
        Host.Stay(stones[0], bed, 3.6f);
        Assert.Equal(1, GameManager.Instance.Objectives);
    }

    [Fact]
    public void UnlockedButtonsStayUsableAndProgressLoadsOnce()
    {
        // Saved progress is 2, but an unlocked menu enables every button anyway.
        PlayerPrefs.SetInt("Level", 2);
        var menu = Host.LevelSelection();
        menu.Locked = false;
        Engine.Frame();
        Assert.All(menu.LevelButtons, b => Assert.True(b.interactable));

        // The new menu reads 5 yet enables only two buttons, so the progress loaded first still
        // stands.
        PlayerPrefs.SetInt("Level", 5);
        menu = Host.LevelSelection();
        Engine.Frame();
        Assert.Equal(2, menu.LevelButtons.Count(b => b.interactable));
    }

    [Fact]
    public void PromoNeverShowsTheSkippedGame()
    {
        var promo = Features.Promo(0.02f);
        // Sixty frames sample the icon, enough for the rotation to reach games 1 and 2.
        var shown = Enumerable.Range(0, 60).Select(_ => { Engine.Frame(); return promo.promoIcon.sprite; }).ToList();
        Assert.DoesNotContain(promo.skippedGame, shown);
        Assert.Contains(promo.promoGames[1].Icon, shown);
        Assert.Contains(promo.promoGames[2].Icon, shown);
    }

    [Fact]
    public void RequestingTrackerStartsNothingAndRewardedFailureReachesTheSdk()
    {
        RTBScene.Bid = "Network";
        var manager = new RTBManager(1);
        // The first call, with true, only makes a request and logs nothing; the next call starts
        // one replaceAndLoad.
        manager.LoadAdNetworkFromAPI(0, 1, RequestedAdType.InterstitialAd, true, true);
        manager.LoadAdNetworkFromAPI(0, 1, RequestedAdType.InterstitialAd, false, true);
        Engine.Frame();
        Assert.Single(Regex.Matches(Log.ToString(), "replaceAndLoad"));
        manager.LoadAdNetworkFromAPI(0, 1, RequestedAdType.InterstitialAd, false, true);
        Engine.Frame();
        Assert.Equal(2, Regex.Matches(Log.ToString(), "replaceAndLoad").Count);

        RTBScene.Bid = null;
        // With no bid, a rewarded load reports its failure with type, index and flag.
        manager.LoadAdNetworkFromAPI(0, 1, RequestedAdType.RewardedVideoAd, false, true);
        Engine.Frame();
        Assert.Contains("UpdateSceneFaildForRTB RewardedVideoAd 0 False", Log.ToString());
    }

    [Fact]
    public void LevelStartedAgainCountsFromZero()
    {
        var menu = Host.LevelSelection();
        menu.PlayLevel(2);
        GameManager.Instance.TaskComplete();
        // Replaying after a completed task resets the objective count.
        menu.PlayLevel(2);
        Assert.Equal(0, GameManager.Instance.Objectives);
    }
}
