/*
 * Checks the pause and main menus, the loading screen, the scene fader, touch buttons, player
 * sound events and the frame-rate overlay. Scenes are registered in Engine.Scenes as builder
 * delegates keyed by build index, and SceneManager.LoadScene runs the builder for that index.
 * Advertisement.result and Application.hasQuit are set or read directly, so a test decides how an
 * ad ends and can observe a quit. Time.timeScale is checked because pausing stops time and the ad
 * flow starts it again.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PauseStopsTimeAndMusicUntilContinued()
    {
        var c = Level();
        var music = c.camera.GetComponent<AudioSource>();
        Engine.Step(0.1f);
        Assert.True(music.isPlaying);
        // Toogle shows the pause UI, sets the time scale to 0 and stops the camera's music;
        // Continue, sent by message, undoes all three.
        c.pause.Toogle();
        Assert.True(c.uiPause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        c.pause.gameObject.SendMessage("Continue");
        Assert.False(c.uiPause.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void RetryAndMenuGoOnOnceTheAdIsOver()
    {
        // Scene 1 builds only a fader and scene 3 the base level, so Retry should reload 3 and
        // Menu should end at 1.
        Engine.Scenes[1] = () => Scenes.Fader();
        Engine.Scenes[3] = () => Scenes.Base();
        SceneManager.LoadScene(3);
        var manager = GameManager.instance;
        // Before the level's first frame the ad service is not initialised, so no ad is ready.
        Object.FindObjectOfType<PauseMenu>().Retry();
        // 1.1 seconds covers the fade before the load, and a new GameManager instance proves the
        // scene was rebuilt.
        Engine.Step(1.1f);
        Assert.NotSame(manager, GameManager.instance);
        // With a finished or a skipped ad, Retry puts the time scale back to 1 at once and reloads
        // scene 3 after the fade.
        foreach (var result in new[] { ShowResult.Finished, ShowResult.Skipped })
        {
            manager = GameManager.instance;
            // Pausing first makes the time scale 0, so the check that follows shows Retry restores
            // it.
            Object.FindObjectOfType<PauseMenu>().Toogle();
            Advertisement.result = result;
            Object.FindObjectOfType<PauseMenu>().Retry();
            Assert.Equal(1, Time.timeScale);
            Engine.Step(1.1f);
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            Assert.NotSame(manager, GameManager.instance);
        }
        // Even after a failed ad, Menu goes to scene 1 and resets LvlToload from 3 to 0.
        LoadLv1.LvlToload = 3;
        Object.FindObjectOfType<PauseMenu>().Toogle();
        Advertisement.result = ShowResult.Failed;
        Object.FindObjectOfType<PauseMenu>().Menu();
        Engine.Step(1.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, LoadLv1.LvlToload);
    }

    [Fact]
    public void MainMenuButtonsLoadTheirScenesOrQuit()
    {
        // Scene 2 is replaced with an empty builder, so Level1 only changes the index and sets
        // LvlToload to 3.
        Scenes.Register();
        Engine.Scenes[2] = () => { };
        SceneManager.LoadScene(0);
        Object.FindObjectOfType<MainMenu>().Play();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Object.FindObjectOfType<MainMenu>().Level1();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, LoadLv1.LvlToload);
        SceneManager.LoadScene(1);
        Object.FindObjectOfType<MainMenu>().Back();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Quit is observed through Application.hasQuit.
        Object.FindObjectOfType<MainMenu>().gameObject.SendMessage("Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void LoadingBarsRiseToDoneThenTheLevelLoads()
    {
        LoadLv1 loading = null;
        Engine.Scenes[2] = () => loading = Scenes.Loading();
        Engine.Scenes[4] = () => { };
        // LvlToload 4 names the scene the loading screen opens once its bars are full; scene 4 is
        // empty.
        LoadLv1.LvlToload = 4;
        SceneManager.LoadScene(2);
        // After four frames of 1/60 second the bar is between 0.1 and 0.5. The circle shows the
        // same fill, and its text is the percent followed by %.
        Engine.Step(4 / 60f);
        Assert.InRange(loading.loadingBar.fillAmount, 0.1f, 0.5f);
        Assert.Equal(loading.loadingBar.fillAmount, loading.loadiningCircleBar.GetComponent<Image>().fillAmount);
        Assert.Equal(loading.percent.text + "%", loading.textIndicatorCircle.GetComponent<Text>().text);
        // By frame twelve the percent reads 100, the circle reads DONE! and scene 4 is active.
        Engine.Step(8 / 60f);
        Assert.Equal("100", loading.percent.text);
        Assert.Equal("DONE!", loading.textIndicatorCircle.GetComponent<Text>().text);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FaderFadesInOutAndLoads()
    {
        SceneFader fader = null;
        Engine.Scenes[4] = () => { };
        // The fader starts opaque and clears in about a second: alpha is 0.75 after 0.25 seconds
        // and 0 after 1.25.
        Engine.Load(() => fader = Scenes.Fader());
        Engine.Step(0.25f);
        Assert.Equal(0.75f, fader.img.color.a, 1);
        Engine.Step(1);
        Assert.Equal(0, fader.img.color.a);
        // FadeToBlack runs the same way in reverse, reaching about 0.25 after a quarter second;
        // FadeToTransparent returns to 0 within 1.1 seconds.
        fader.FadeToBlack();
        Engine.Step(0.25f);
        Assert.InRange(fader.img.color.a, 0.2f, 0.3f);
        Engine.Step(1);
        Assert.Equal(1, fader.img.color.a);
        fader.FadeToTransparent();
        Engine.Step(1.1f);
        Assert.Equal(0, fader.img.color.a);
        // FadeTo(4) loads only when the fade ends: at 0.9 seconds the active scene still reports
        // -1, and by 1.1 seconds it is 4.
        fader.FadeTo(4);
        Engine.Step(0.9f);
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        Engine.Step(0.2f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TouchButtonsArePressedWhileThePointerIsDown()
    {
        var c = Level();
        var pause = Object.FindObjectOfType<JoyPauseButton>();
        var data = new PointerEventData();
        // All three buttons share one PointerEventData yet keep their own pressed flags, and
        // pressing fire also sets the player's IsFire.
        c.fire.OnPointerDown(data);
        pause.OnPointerDown(data);
        c.jump.OnPointerDown(data);
        Engine.Step(0.1f);
        Assert.True(c.fire.pressedFire && pause.pressdPause && c.jump.Pressed);
        Assert.True(c.player.GetComponent<Animator>().GetBool("IsFire"));
        c.fire.OnPointerUp(data);
        pause.OnPointerUp(data);
        c.jump.OnPointerUp(data);
        Engine.Step(0.1f);
        Assert.False(c.fire.pressedFire || pause.pressdPause || c.jump.Pressed);
        Assert.False(c.player.GetComponent<Animator>().GetBool("IsFire"));
    }

    [Fact]
    public void AnimationEventsPlayTheirClips()
    {
        var c = Level();
        Engine.Step(0.05f);
        var source = c.player.GetComponent<AudioSource>();
        // Each message plays its clip on the player's AudioSource, which the test reads back
        // through lastPlayed.
        foreach (var (evt, clip) in new[] { ("AudioOnJump", "jump"), ("AudioFirePlyr", "fire"), ("AudioDeath", "death"), ("AudioLaddder", "ladder") })
        {
            c.player.gameObject.SendMessage(evt);
            Assert.Equal(clip, source.lastPlayed.name);
        }
    }

    [Fact]
    public void FpsOverlayShowsFrameTimeAndRate()
    {
        Engine.Load(() => Scenes.Make("Fps").AddComponent<Fps>());
        Engine.Step(0.1f);
        // The first label only has to match the pattern. After two seconds at 60 frames a second
        // it settles at 1000/60, shown as 16.7 ms and 60 fps.
        Assert.Matches(new Regex(@"^\d+\.\d ms \(\d+ fps\)$"), Assert.Single(GUI.labels));
        Engine.Step(2);
        Assert.Equal("16.7 ms (60 fps)", Assert.Single(GUI.labels));
    }
}
