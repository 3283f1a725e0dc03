/*
 * Plays scene 1 through Play's Field and Do helpers for both fields, checking which machines and
 * objectives each saved stage restores, the Go countdown and its single failure, the pause menu,
 * and the whole wheat and rice chains with the cash and prefs each step leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// Scene 1: the level managers and the wheat and rice chains, through the scene and the commands.
public class FieldTests
{
    /// <summary>
    /// Text form of the progress bar's scale once a task is full; its x tops out at 0.99, not 1.
    /// </summary>
    const string Full = "(0.99, 1, 1)";

    [Fact]
    public void LevelIsSetUpFromTheSavedChoices()
    {
        // Active Helicopter at 1, with pref "1" at 0 as the purchase test leaves it, brings
        // Tractor B in place of Tractor A.
        Field(1, "", ("Active Helicopter", 1), ("1", 0));
        Assert.True(Shown("Tractor B") && Shown("Map Tractor B") && !Shown("Tractor A"));
        Field(1, "", ("Machine", "Spray"));
        Assert.True(Shown("Spray Van") && Shown("Map Spray Van") && !Shown("Tractor A"));
        Assert.False(Shown("MobileSingleStickControl"));
        Field(2, "", ("MachineRice", "HarvestRice"));
        Assert.True(Shown("Harvester") && Shown("Map Harvester") && !Shown("CowPulling (1)"));
        // On the second field the check is on the stick control's canvas being disabled rather
        // than on it being shown.
        Assert.False(Get<Canvas>("MobileSingleStickControl").enabled);
        Field(2, "", ("MachineRice", "SprayCar"), ("FinalRollRice", "true"));
        Assert.True(Shown("Tractor_1") && Shown("HarvesterFInal") && Shown("Map Tractor_1") && !Shown("Spray Van"));
    }

    [Fact]
    public void GoStartsPlayAndTheCountdownFailsOnce()
    {
        Field(1, "tap Go\nwait 1", ("Machine", "Spray"));
        Assert.False(Shown("Objective 0") || Shown("ThirdPersonController") || Shown("CowPulling (1)"));
        Assert.True(Shown("Pause") && Get<Canvas>("RCCCanvas").enabled);
        Assert.Equal("03 : 58 ", Get<Text>("Time").text);
        // Waiting well past the countdown must fail the level just once, giving one interstitial
        // and one content-view event while frames keep running.
        string output = Do("wait 240");
        Assert.True(Shown("Fail"));
        Assert.Equal(1, Count(output, "AdMob interstitial"));
        Assert.Equal(1, Count(output, "FB event fb_mobile_content_view"));
        Field(2, "tap Go");
        Assert.True(Shown("ThirdPersonController") && Shown("Pause") && !Shown("Objective 0"));
        output = Do("wait 241");
        Assert.True(Shown("Fail"));
        Assert.Equal(1, Count(output, "AdMob interstitial"));
        // The second field's failure shows the interstitial but sends no content-view event.
        Assert.DoesNotContain("fb_mobile_content_view", output);
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        string output = Field(2, "tap Go\ntap Pause");
        // Pausing alone already prints an interstitial.
        Assert.Contains("AdMob interstitial", output);
        Assert.True(Shown("Pause Panel") && !Shown("Fields"));
        string time = Get<Text>("Time").text;
        Do("wait 2");
        // Two seconds of frames while paused leave the clock text unchanged.
        Assert.Equal(time, Get<Text>("Time").text);
        Do("tap Resume");
        Assert.True(Shown("Fields") && !Shown("Pause Panel"));
        Do("tap Pause\ntap Restart");
        Assert.True(Shown("Objective 0") && !Shown("Pause"));
        Do("tap Go\ntap Pause\ntap Home");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shown("Main"));
    }

    [Fact]
    public void WheatChainPlaysFromThePloughToTheMarket()
    {
        Field(1, "tap Go\ntouch Player \"CowPulling (1)\"");
        Assert.True(Shown("Cow Driver") && Shown("Camera 2") && Shown("Plough Field") && !Shown("CowPulling (1)"));
        // The first plough patch alone must not finish the bar; the second patch completes the
        // task.
        string output = Do("touch Player \"Plough Patch 1\" 5000");
        Assert.DoesNotContain("Bar End", output);
        Do("touch Player \"Plough Patch 2\" 3000");
        Assert.True(Shown("Task Done") && !Shown("Pause") && !Shown("Time Bar"));
        Assert.Equal(Full, Get<Transform>("Progress Bar").localScale.ToString());
        // Ploughing the wheat field pays 200 and saves Wheat as the stage.
        Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("Wheat", PlayerPrefs.GetString("Field"));
        Do("tap Next\ntap Go\ntouch Player SackRice\ntouch Player \"Seed Patch\" 4000\ntap Next");
        Assert.Equal("Seed", PlayerPrefs.GetString("Field"));
        Assert.True(Shown("Spray Van") && Shown("Objective 2") && Shown("Spray Patch"));
        output = Do("tap Go\ntouch Player \"Spray Patch\" 2000");
        // After 2000 on the spray patch the van plays its Open animation and shows its left spray;
        // the 700 below brings the total to 2700, the amount the rice chain spends in one touch to
        // finish spraying.
        Assert.Equal("Open", Get<Animation>("Player").playing);
        Assert.True(Shown("Spray L"));
        output += Do("touch Player \"Spray Patch\" 700\ntap Next\ntap Go");
        Assert.Equal(1, Count(output, "fb_mobile_level_achieved"));
        Assert.Equal("Harvest", PlayerPrefs.GetString("Machine"));
        Assert.True(Shown("Harvester") && Shown("Harvest Field"));
        output = "";
        // Eight cuts touched for 60 each finish the harvest, and the achieved event is sent once
        // across all of them.
        for (int i = 1; i <= 8; i++) output += Do("touch Player \"Cut " + i + "\" 60");
        Assert.Equal(1, Count(output, "fb_mobile_level_achieved"));
        Assert.Equal("true", PlayerPrefs.GetString("FinalRoll"));
        Do("tap Next\ntap Go\ntouch Player \"Roll Maker\"\ntouch HarvesterFInal \"Roll Maker\" 60");
        // The roll maker's joint now holds the Tractor_1 body.
        Assert.Same(Get<Rigidbody>("Tractor_1"), Get<ConfigurableJoint>("Roll Maker").connectedBody);
        Assert.True(Shown("Task Done") && Shown("Bale") && Shown("Straw"));
        Assert.Equal("Troly", PlayerPrefs.GetString("Field"));
        Do("tap Next\ntap Go\ntouch Player Troly");
        Assert.True(Shown("Roll") && Shown("Market") && !Shown("HarvesterFInal"));
        output = Do("touch Player Market");
        Assert.True(Shown("Win"));
        // By the market sale cash stands at 1000, up from the 200 after ploughing, and the stage
        // prefs are reset for a new run.
        Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("false|true|false", PlayerPrefs.GetString("Field") + "|" + PlayerPrefs.GetString("Obj") + "|" + PlayerPrefs.GetString("FinalRoll"));
        Do("tap Again");
        Assert.True(Shown("Objective 0") && Shown("CowPulling (1)") && !Shown("Tractor_1"));
    }

    [Fact]
    public void RiceChainPlaysFromThePloughToTheMarket()
    {
        Field(2, "tap Go\ntouch Player \"CowPulling (1)\"\ntouch Player \"Plough Patch 1\" 5000\ntouch Player \"Plough Patch 2\" 3000");
        Assert.Equal("Rice", PlayerPrefs.GetString("FieldRice"));
        // The rice plough pays 300 where wheat paid 200.
        Assert.Equal(300, PlayerPrefs.GetInt("Cash"));
        Do("tap Next");
        // After Next the seed sack's collider is on and the cow's is off.
        Assert.True(Get<BoxCollider>("SackRice").enabled && !Get<BoxCollider>("CowPulling (1)").enabled && Shown("Objective 1"));
        Do("tap Go\ntouch Player SackRice\ntouch Player \"Seed Patch\" 4000\ntap Next");
        Assert.True(Shown("Spray Van") && !Shown("CowPulling (1)"));
        string output = Do("tap Go\ntouch Player \"Spray Patch\" 2700\ntap Next\ntap Go");
        Assert.Equal(1, Count(output, "fb_mobile_level_achieved"));
        Assert.Equal("HarvestRice", PlayerPrefs.GetString("MachineRice"));
        output = "";
        for (int i = 1; i <= 8; i++) output += Do("touch Player \"Cut " + i + "\" 60");
        Assert.Equal(1, Count(output, "fb_mobile_level_achieved"));
        Assert.Equal("RollMakeRice|true", PlayerPrefs.GetString("FieldRice") + "|" + PlayerPrefs.GetString("FinalRollRice"));
        Do("tap Next\ntap Go\ntouch Player \"Roll Maker\"\ntouch HarvesterFInal \"Roll Maker\" 10");
        // A touch of 10 on the roll maker only makes Tractor_1 kinematic; Task Done appears only
        // after four more seconds of frames.
        Assert.True(Get<Rigidbody>("Tractor_1").isKinematic);
        Assert.False(Shown("Task Done"));
        Do("wait 4");
        Assert.True(Shown("Task Done"));
        Assert.Equal("TrolyRice", PlayerPrefs.GetString("FieldRice"));
        Do("tap Next\ntap Go\ntouch Player Troly\ntouch Player Market");
        Assert.True(Shown("Win"));
        Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("false|true|false", PlayerPrefs.GetString("FieldRice") + "|" + PlayerPrefs.GetString("ObjRice") + "|" + PlayerPrefs.GetString("FinalRollRice"));
        Do("tap Again");
        Assert.True(Shown("Objective 0") && !Shown("Tractor_1"));
    }

    [Fact]
    public void CashIsPaidOncePerLoadAndAFullBarStopsGrowing()
    {
        Field(1, "tap Go", ("Field", "BigSeed"), ("Machine", "Harvest"), ("Obj", "false"));
        // Twelve cuts on the BigSeed stage fill the bar; cuts past full leave its scale at Full
        // and the cash at a single 200.
        for (int i = 1; i <= 12; i++) Do("touch Player \"Cut " + i + "\" 60");
        Assert.Equal(Full, Get<Transform>("Progress Bar").localScale.ToString());
        Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
        // With FinalRollRice saved, touching Troly and then holding the Market for 100 still
        // leaves cash at 300.
        Field(2, "tap Go\ntouch Player Troly\ntouch Player Market 100", ("FinalRollRice", "true"));
        Assert.Equal(300, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void StageIsRestoredOnlyForItsExactSavedName()
    {
        Field(1, "", ("Field", "Wheat"), ("Obj", "false"));
        // An exact Wheat restores the second objective and removes the cow, while lowercase wheat
        // falls back to the first objective.
        Assert.True(Shown("Objective 1") && !Shown("Objective 0") && !Shown("CowPulling (1)"));
        Field(1, "", ("Field", "wheat"));
        Assert.True(Shown("Objective 0") && !Shown("Objective 1") && Shown("CowPulling (1)"));
        Field(2, "", ("FieldRice", "SeedRice"));
        Assert.True(Shown("Objective 2") && Shown("Spray Field"));
        // On the rice field SeedRice restores the spray stage, while the wheat name Seed restores
        // neither the objective nor the spray field.
        Field(2, "", ("FieldRice", "Seed"));
        Assert.True(!Shown("Objective 2") && !Shown("Spray Field"));
    }
}
