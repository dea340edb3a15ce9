/*
 * Checks the input rules the jobs rely on. A press counts only with focus or a touch, and focus
 * swaps the Select and NoSelect objects and pauses a blink. Return cancels a running step, and a
 * reopened window still plays each sound once per press.
 */
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void ReleaseWithNeitherFocusNorTouchDoesNothing_ATouchWithoutFocusIsAccepted()
    {
        // Without focus the press still plays its sound, but a full second later no window has
        // opened.
        Do("press DeviceRun", "wait 1");
        Assert.Equal("PracticeMode", Shown);
        Assert.Equal(new[] { "play ButtonPress" }, Sounds());

        // Touch needs no focus.
        Do("touch DeviceRun", "wait 0.25");
        Assert.Equal("DeviceRun", Shown);
        Click("NormalRun");
        Sounds();
        // The same rule holds for a step button: Feed stays and the model is unchanged.
        Do("press Feed", "wait 2");
        Assert.True(On("Feed"));
        Assert.Equal("bst_effect", Model);
        Assert.Equal(new[] { "play ButtonPress" }, Sounds());
    }

    [Fact]
    public void FocusSwapsSelectAndNoSelect_AndOnFeedStopsItsBlinkUntilUnfocus()
    {
        Do("focus DeviceSplit");
        Assert.True(On("DeviceSplitSelect") && !On("DeviceSplitNoSelect"));
        Do("unfocus DeviceSplit");
        Assert.True(!On("DeviceSplitSelect") && On("DeviceSplitNoSelect"));

        Click("DeviceRun");
        Click("NormalRun");
        Do("focus Feed", "wait 2");
        Assert.True(On("FeedSelect") && !On("FeedNoSelect") && !On("FeedHighLight"));
        Do("unfocus Feed");
        Assert.True(!On("FeedSelect") && On("FeedNoSelect"));
        // After unfocus, the blink starts again half a second later.
        Timeline(true, (0.5f, "FeedHighLight"));
    }

    [Fact]
    public void ReturnWhileAStepRunsLeavesNothingPending()
    {
        Click("DeviceRun");
        Click("NormalRun");
        // Return 1.5 s into Feed; after reopening, 10 s passes the 8 s at which Steam would
        // appear.
        Do("touch Feed", "wait 1.5");
        Click("Return");
        Click("NormalRun");
        Do("wait 10");
        Assert.Equal("bst_effect", Model);
        Assert.False(On("Steam"));
    }

    [Fact]
    public void AWindowShownAgainHasItsHandlersOnce()
    {
        Click("DeviceRun");
        Click("Return");
        Sounds();
        Click("DeviceRun");
        // A handler added twice would play each clip twice here.
        Assert.Equal(new[] { "play ButtonPress", "play ButtonUnpress" }, Sounds());
        Do("focus Return", "press Return");
        Assert.Equal(new[] { "play ButtonPress", "play ButtonUnpress" }, Sounds());
    }
}
