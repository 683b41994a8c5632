/*
 * Runs a short scene in which a notification starts a full-screen fade. The test then checks that
 * a screen-wide texture is drawn, that the self-removing intro is gone before the load happens,
 * and that the named scene is loaded only after more time passes.
 */
using UnityEngine;
using Xunit;

public class FadeTests : SceneTest
{
    // A fade-in plays on ON_FADE_TO_SCENE and loads the named scene at its end; one with
    // no scene to load removes itself.
    [Fact]
    public void FadeToSceneLoadsTheSceneAndASceneLessFadeRemovesItself()
    {
        string built = null;
        // Records the name of the scene the engine is asked to build, so a null value shows that
        // no load has happened yet.
        Engine.SceneBuilder = name => built = name;
        DisplayTextureFullScreen fade = Add<DisplayTextureFullScreen>("FadeInLoading");
        fade.graphic = Tex();
        fade.useFadeIn = true;
        DisplayTextureFullScreen intro = Add<DisplayTextureFullScreen>("Intro");
        intro.graphic = Tex();
        intro.autoLaunchDelay = 0;
        intro.useFadeOut = true;
        Add<BloodOverlay>().GetComponent<DisplayTextureFullScreen>().graphic = Tex();
        Frames();
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_FADE_TO_SCENE, "sceneMenu");
        Frames();
        Assert.Contains(Engine.Drawn, d => d.kind == "Texture" && d.rect.width == Screen.width);

        Engine.Run(2.1f);
        // Assert.False takes the Object's implicit bool, so it passes once the object has been
        // destroyed. At 2.1 seconds the intro has gone but no scene has loaded; the further 1.5
        // seconds, 3.6 in all, reach the load.
        Assert.False(intro);
        Assert.Null(built);
        Engine.Run(1.5f);
        Assert.Equal("sceneMenu", built);
        Assert.Equal("sceneMenu", Application.loadedLevelName);
        Assert.False(fade);
    }
}
