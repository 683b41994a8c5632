/*
 * Builds a menu with a greeting popup, a level-select popup, a play button and a touch button,
 * then checks that buttons ignore input while a popup is open.
 */
using UnityEngine;
using Xunit;

public class PopupTests : SceneTest
{
    // While a popup is open, a menu button and a touch button ignore input.
    [Fact]
    public void AnOpenPopupMakesMenuButtonsAndTouchButtonsIgnoreInput()
    {
        GUIGreetings greetings = Add<GUIGreetings>("MenuGreetings");
        greetings.back = Tex(1024, 768);
        greetings.logo = Tex();
        GUILevelSelect levels = Add<GUILevelSelect>("MenuLevels");
        StartSurvivalButton play = Add<StartSurvivalButton>("PlayButton");
        play.popup = levels;
        ButtonAlcohol alcohol = Add<ButtonAlcohol>();
        alcohol.texture = Tex();
        // Two frames pass so every component is set up before the greeting opens.
        Frames(2);
        greetings.show(true);
        Frames();
        Assert.True(ApplicationModel.POPUP_MODE);

        play.SendMessage("OnMouseDown");
        // This tap point is the one that later lowers the count by one, so it hits the touch
        // button.
        int before = ApplicationModel.PLAYER_ALCOHOL_REMAINING;
        Tap(30, Screen.height - 250);
        Assert.False(levels.gameObject.activeSelf);
        Assert.Equal(before, ApplicationModel.PLAYER_ALCOHOL_REMAINING);

        // Dismissing the greeting ends popup mode, so the same taps work again.
        ClickOn("OK");
        Assert.False(ApplicationModel.POPUP_MODE);
        Tap(30, Screen.height - 250);
        Assert.Equal(before - 1, ApplicationModel.PLAYER_ALCOHOL_REMAINING);
        play.SendMessage("OnMouseDown");
        Assert.True(levels.gameObject.activeSelf);
    }
}
