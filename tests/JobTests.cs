/*
 * Walks each user path through the placeholder scene with SceneTest's commands: opening windows
 * from PracticeMode, playing the NormalRun steps and splitting the device. Each test then checks
 * the shown window, the model, which objects are active and the sounds played. Game time moves
 * only through waits, Click's 0.25 s and Timeline, in 10 ms frames, so a timing can be pinned to a
 * single frame.
 */
using Xunit;

/// <summary>One test a job of shared/DESIGN.md, walked as a user walks it.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void StartShowsPracticeMode_WhoseButtonsOpenTheirWindows245msAfterTheRelease()
    {
        Assert.Equal("PracticeMode", Shown);
        // The 245 ms switch falls due mid-frame and only resumes in the 250 ms frame, so after 24
        // frames PracticeMode is still shown and the next 0.01 s brings the new window.
        Do("focus DeviceRun", "press DeviceRun", "wait 0.24");
        Assert.Equal("PracticeMode", Shown);
        Do("wait 0.01");
        Assert.Equal("DeviceRun", Shown);
        Click("Return");
        Click("DeviceSplit");
        Assert.Equal("DeviceSplit", Shown);
    }

    [Fact]
    public void DeviceRunOpensEachScenario_AndEachReturnGoesBack()
    {
        Click("DeviceRun");
        foreach (var scenario in new[] { "NormalRun", "Leakage", "Flooding", "Liquid" })
        {
            Click(scenario);
            Assert.Equal(scenario, Shown);
            Click("Return");
            Assert.Equal("DeviceRun", Shown);
        }
        Click("Return");
        Assert.Equal("PracticeMode", Shown);
    }

    [Fact]
    public void NormalRunRevealsEachStepInTurn_WithItsEffectsOnTheTimeline()
    {
        Click("DeviceRun");
        Click("NormalRun");
        Assert.Equal("bst_effect", Model);
        Assert.False(On("Steam") || On("Reflux"));
        // Timeline counts from its own call, so the second call checks that FeedHighLight goes off
        // again 0.5 s after it came on: a blink.
        Timeline(true, (0, "Feed"), (0, "FeedNoSelect"), (0.5f, "FeedHighLight"));
        Timeline(false, (0.5f, "FeedHighLight"));

        Do("touch Feed", "wait 0.25");
        Assert.False(On("Feed"));
        // These offsets count from after the 0.25 s wait; the Steam button only appears at 8 s.
        Timeline(true, (0, "tx3-2"), (1, "tx1-7"), (2.5f, "tx1-16"), (7, "tx3-3"), (8, "Steam"));
        Timeline(true, (0.5f, "SteamHighLight"));

        Do("touch Steam", "wait 0.25");
        Timeline(true, (0, "tx2-yw (2)"), (1.5f, "tx2-yw"), (7, "tx2-1"), (9, "Reflux"));

        Do("touch Reflux", "wait 0.25");
        Timeline(true, (0, "tx3-1"), (1, "tx1-1"));
        Do("wait 1");
        // One more second after Reflux shows that no step button comes back.
        Assert.False(On("Feed") || On("Steam") || On("Reflux"));

        Click("Return");
        Assert.Equal("DeviceRun", Shown);
        // Return must put the whole model back, and a second NormalRun swaps it again.
        Assert.Equal(WholeModel, Model);
        Click("NormalRun");
        Assert.Equal("bst_effect", Model);
    }

    [Fact]
    public void DeviceSplitTakesThePartsOff2sApart_AndReturnMakesTheModelWhole()
    {
        Click("DeviceSplit");
        Timeline(false, (0, "BST_dr_a"), (2, "BST_dr_b"), (4, "BST_lg"), (6, "BST_nk_b"), (8, "BST_rk4"), (10, "BST_wk"));

        Click("Return");
        Click("DeviceSplit");
        // Return at 3 s falls mid-split, and 140 checks that no later part still comes off.
        Do("wait 3");
        Click("Return");
        Assert.Equal("PracticeMode", Shown);
        Assert.Equal(WholeModel, Model);
        Do("wait 10");
        Assert.Equal(WholeModel, Model);
    }

    [Fact]
    public void PressPlaysThePressSound_AndAnAcceptedReleaseTheUnpressSound()
    {
        Do("focus DeviceSplit", "press DeviceSplit");
        Assert.Equal(new[] { "play ButtonPress", "play ButtonUnpress" }, Sounds());
        // A second tap inside the 245 ms wait must not set the next window up twice.
        Do("press DeviceSplit", "wait 0.25");
        // This drops the clips of the second tap before Return's press is checked.
        Sounds();
        Do("focus Return", "press Return");
        Assert.Equal(new[] { "play ButtonPress", "play ButtonUnpress" }, Sounds());
    }
}
