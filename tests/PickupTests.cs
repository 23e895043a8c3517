/*
 * Checks pickups and the score displays: score and hi-score text, gold, the clock toggle, the hat
 * with the drop panel, and the singletons after a scene reload. PlayerPrefs are seeded before the
 * level is built, because the manager reads the stored hi-score and extra lives when the level
 * starts.
 */
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
    [Fact]
    public void ScoreAndHiScoreFollowScoreAndPrefs()
    {
        PlayerPrefs.SetInt("HiScore", 700);
        PlayerPrefs.SetInt("OneMoreLife", 1);
        var c = Level();
        Engine.Step(0.1f);
        // OneMoreLife 1 adds a life, shown as x02, and the pref is reset to 0 once it is used.
        Assert.Equal("700", c.manager.hiScoreValue.text);
        Assert.Equal("x02", c.manager.textLife.text);
        Assert.Equal(0, PlayerPrefs.GetInt("OneMoreLife"));
        // While the score is 650 the hi-score text keeps the stored 700; once the score passes it,
        // at 800, the text follows, and Save writes 800.
        GameManager.Score = 650;
        Engine.Step(0.1f);
        Assert.Equal("650", c.manager.scoreValue.text);
        Assert.Equal("700", c.manager.hiScoreValue.text);
        GameManager.Score = 800;
        Engine.Step(0.1f);
        Assert.Equal("800", c.manager.hiScoreValue.text);
        c.player.Save();
        Assert.Equal(800, PlayerPrefs.GetInt("HiScore"));
    }

    [Fact]
    public void GoldAddsToGoldScoreAndGoes()
    {
        GameObject gold = null;
        GoldBigScript big = null;
        var c = Level(more: _ =>
        {
            // The small gold at the player's x is collected in the first step, while the big gold
            // at x=3 needs a walk.
            gold = Scenes.Pickup<GoldScript>(0);
            big = Scenes.BigGold(3);
        });
        Engine.Step(0.1f);
        Assert.Equal(100, GameManager.GoldScore);
        Assert.Equal("100", c.gold.text);
        // A collected pickup plays its clip and hides its mesh, and it is destroyed a second
        // later.
        Assert.Equal("GoldScript", gold.GetComponent<AudioSource>().lastPlayed.name);
        Assert.False(gold.GetComponent<MeshRenderer>().enabled);
        Engine.Step(1);
        Assert.True(gold == null);
        Input.SetAxis("Horizontal", 1);
        Engine.Step(0.6f);
        // Big gold adds 200, taking the total from 100 to 300, and also switches off its first
        // child.
        Assert.Equal(300, GameManager.GoldScore);
        Assert.False(big.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(big.GetComponent<MeshRenderer>().enabled);
        Engine.Step(1);
        Assert.True(big == null);
    }

    [Fact]
    public void ClockTogglesIsPassedAndGoes()
    {
        GameObject clock = null;
        var c = Level(more: _ =>
        {
            // Collecting the clock at x=0 sets the static isPassed and the clock at x=5 clears it,
            // so each pickup toggles the flag.
            clock = Scenes.Pickup<ClockScript>(0);
            Scenes.Pickup<ClockScript>(5);
        });
        Engine.Step(0.1f);
        Assert.True(ClockScript.isPassed);
        Assert.NotNull(clock.GetComponent<AudioSource>().lastPlayed);
        Assert.False(clock.GetComponent<MeshRenderer>().enabled);
        Engine.Step(1);
        Assert.True(clock == null);
        c.player.GetComponent<Rigidbody>().position = new Vector3(5, 0, 0);
        Engine.Step(0.1f);
        Assert.False(ClockScript.isPassed);
    }

    [Fact]
    public void HatShowsOnThePlayerAndInTheDropPanel()
    {
        // The hat pickup receives the player's hat; collecting it shows the hat and the third drop
        // image.
        var c = Level(more: core => Scenes.HatPickup(0, core.hat.transform));
        Engine.Step(0.1f);
        Assert.True(c.hat.activeSelf);
        Assert.True(c.drop.imageDrop[2].enabled);
        c.drop.imageDrop[0].enabled = true;
        // The first call turns off image 2 and leaves image 0 on; after the second call NumOfImage
        // is 0.
        c.drop.LostImageDrop();
        Assert.False(c.drop.imageDrop[2].enabled);
        Assert.True(c.drop.imageDrop[0].enabled);
        c.drop.LostImageDrop();
        Assert.Equal(0, c.drop.NumOfImage);
    }

    [Fact]
    public void AReloadedSceneMakesTheNewManagerAndPanelTheInstance()
    {
        Engine.Scenes[3] = () => Scenes.Base();
        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
        var manager = GameManager.instance;
        var panel = DropPanelScript.instance;
        // The image enabled on the old panel does not carry over, because the reloaded scene's
        // panel becomes the instance and starts with no images.
        panel.imageDrop[1].enabled = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
        Assert.NotSame(manager, GameManager.instance);
        Assert.True(GameManager.instance != null);
        Assert.NotSame(panel, DropPanelScript.instance);
        Assert.Equal(0, DropPanelScript.instance.NumOfImage);
    }
}
