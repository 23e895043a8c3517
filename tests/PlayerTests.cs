/*
 * Drives the player with keyboard axes, touch buttons and the joystick, then checks walking,
 * jumping, crouching, climbing, swinging, firing, damage, deaths, the end of the level and the
 * timer. Input.SetAxis and SetKey keep their value until changed, so each test sets them back to
 * zero before its next phase. The death tests show the player starts with one life: one respawn
 * leaves 0 and the next ends the game at -1. Score, lives and time are GameManager statics, so
 * tests assign them directly to skip ahead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void WalkMovesAlongXAndTurnsWithTheMatchingGun()
    {
        var c = Level();
        var anim = c.player.GetComponent<Animator>();
        // Full right input moves the player about five units a second. Turning to -x enables
        // LeftFireWithPooling and disables FireWithPooling.
        Input.SetAxis("Horizontal", 1);
        Engine.Step(1);
        Assert.InRange(At(c.player).x, 4.5f, 5.5f);
        Assert.True(anim.GetBool("IsWalking"));
        Input.SetAxis("Horizontal", -1);
        Engine.Step(0.5f);
        Assert.InRange(At(c.player).x, 2, 3);
        Assert.Equal(270, c.player.transform.eulerAngles.y, 1);
        Assert.True(c.player.GetComponent<LeftFireWithPooling>().enabled);
        Assert.False(c.player.GetComponent<FireWithPooling>().enabled);
        Input.SetAxis("Horizontal", 0);
        // A joystick press at (300, 200) drives the player right, from about 2.5 back to about 5
        // in half a second, and turns it to yaw 90. OnPointerUp is called with null data.
        c.joystick.OnPointerDown(new PointerEventData { position = new Vector2(300, 200) });
        Engine.Step(0.5f);
        Assert.InRange(At(c.player).x, 4.5f, 5.5f);
        Assert.Equal(90, c.player.transform.eulerAngles.y, 1);
        c.joystick.OnPointerUp(null);
        Engine.Step(0.1f);
        Assert.False(anim.GetBool("IsWalking"));
    }

    [Fact]
    public void JumpOncePerPressOnlyFromTheGround()
    {
        var c = Level();
        var rb = c.player.GetComponent<Rigidbody>();
        Engine.Step(0.1f);
        Input.SetAxis("Jump", 1);
        Engine.Step(0.3f);
        Assert.True(At(c.player).y > 1);
        // Holding Jump after landing does not jump again: 1.5 seconds later the player is back at
        // y=0.
        Engine.Step(1.5f);
        Assert.Equal(0, At(c.player).y, 2);
        Input.SetAxis("Jump", 0);
        Engine.Step(0.1f);
        Input.SetAxis("Jump", 1);
        Engine.Step(0.2f);
        Input.SetAxis("Jump", 0);
        Engine.Step(0.05f);
        // Pressing Jump again in mid-air adds no lift, so the upward speed only falls.
        float rising = rb.velocity.y;
        Input.SetAxis("Jump", 1);
        Engine.Step(0.05f);
        Assert.True(rb.velocity.y < rising);
        Input.SetAxis("Jump", 0);
        Engine.Step(2);
        Assert.Equal(0, At(c.player).y, 2);
        // The touch jump button also jumps, even with null event data.
        c.jump.OnPointerDown(null);
        Engine.Step(0.3f);
        Assert.True(At(c.player).y > 1);
    }

    [Fact]
    public void CrouchShrinksTheColliderUntilReleased()
    {
        var c = Level();
        var box = c.player.GetComponent<BoxCollider>();
        Input.SetAxis("Vertical", -1);
        Engine.Step(0.1f);
        // Crouching sets the box height to 2, and releasing restores the standing height of
        // 2.587152.
        Assert.Equal(2, box.size.y);
        Assert.True(c.player.GetComponent<Animator>().GetBool("IsCrouching"));
        Input.SetAxis("Vertical", 0);
        Engine.Step(0.1f);
        Assert.Equal(2.587152f, box.size.y);
        Assert.False(c.player.GetComponent<Animator>().GetBool("IsCrouching"));
    }

    [Fact]
    public void LadderClimbsUpAndDown()
    {
        var c = Level(more: _ => Scenes.Ladder(0));
        // On the ladder at x=0, Up climbs above 1.5 in half a second and Down then drops more than
        // 0.5 in 0.2 seconds.
        Input.SetAxis("Vertical", 1);
        Engine.Step(0.5f);
        float top = At(c.player).y;
        Assert.True(top > 1.5f);
        Assert.True(c.player.GetComponent<Animator>().GetBool("IsOnLadder"));
        Input.SetAxis("Vertical", -1);
        Engine.Step(0.2f);
        Assert.True(At(c.player).y < top - 0.5f);
    }

    [Fact]
    public void RopeHoldsThePlayerUntilJumpIsPressedAgain()
    {
        // Jumping into the rope adds a HingeJoint and sets connesso and IsSwing, and the height
        // then holds steady. Releasing Jump keeps the hold; only a new press lets go and removes
        // the joint, after which the player falls to y=0.
        var c = Level(more: _ => Scenes.Rope(0.3f, 4));
        Input.SetAxis("Jump", 1);
        Engine.Step(0.5f);
        Assert.True(c.player.connesso);
        Assert.NotNull(c.player.GetComponent<HingeJoint>());
        Assert.True(c.player.GetComponent<Animator>().GetBool("IsSwing"));
        float hanging = At(c.player).y;
        Engine.Step(1);
        Assert.Equal(hanging, At(c.player).y, 2);
        Input.SetAxis("Jump", 0);
        Engine.Step(0.1f);
        Assert.True(c.player.connesso);
        Input.SetAxis("Jump", 1);
        Engine.Step(0.1f);
        Assert.False(c.player.connesso);
        Assert.Null(c.player.GetComponent<HingeJoint>());
        Input.SetAxis("Jump", 0);
        Engine.Step(2);
        Assert.Equal(0, At(c.player).y, 2);
    }

    [Fact]
    public void FireSendsPooledBulletsFromTheMuzzleByFacing()
    {
        var c = Level();
        // With LeftControl held, the first bullet appears after 0.15 seconds and before 0.25. It
        // comes from the right pool at x between 1 and 2 and height 1.3, and switches off after a
        // second.
        Input.SetKey(KeyCode.LeftControl, true);
        Engine.Step(0.15f);
        var right = NewObjectPoolerScript.Current.pooledObjects;
        Assert.DoesNotContain(right, b => b.activeSelf);
        Engine.Step(0.1f);
        var bullet = right.Single(b => b.activeSelf);
        Assert.InRange(At(bullet.transform).x, 1, 2);
        Assert.Equal(1.3f, At(bullet.transform).y, 2);
        Engine.Step(1);
        Assert.False(bullet.activeSelf);
        Input.SetKey(KeyCode.LeftControl, false);

        Input.SetAxis("Horizontal", -1);
        Engine.Step(0.05f);
        Input.SetAxis("Horizontal", 0);
        // Holding the touch fire button fires once, as holding the key does.
        c.fire.OnPointerDown(null);
        Engine.Step(0.4f);
        // Facing -x, the touch button fires from LeftNOPS, and the bullet lands more than a unit
        // to the player's left.
        var left = LeftNOPS.Current.pooledObjects.Single(b => b.activeSelf);
        Assert.True(At(left.transform).x < At(c.player).x - 1);
        c.fire.OnPointerUp(null);

        Input.SetAxis("Horizontal", 1);
        Engine.Step(0.05f);
        Input.SetAxis("Horizontal", 0);
        Input.SetKey(KeyCode.LeftControl, true);
        Engine.Step(0.3f);
        // Firing right again reuses the first bullet. The pool stays at three objects even with
        // two shots in flight.
        Assert.Same(bullet, right.Single(b => b.activeSelf));
        Assert.Equal(3, right.Count);
        Input.SetKey(KeyCode.LeftControl, false);
        c.fire.OnPointerDown(null);
        Engine.Step(0.5f);
        Assert.Equal(2, right.Count(b => b.activeSelf));
        Assert.Equal(3, right.Count);
    }

    [Fact]
    public void EnemyContactAndBoltHurtWithFlashingInvincibility()
    {
        var c = Level();
        c.hat.SetActive(true);
        var body = c.player.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>();
        Engine.Step(0.1f);
        // A layer-8 shot costs 20 of 100 health, shown as a fill of 0.8.
        Shot(new Vector3(0, 1, 0), 8);
        Engine.Step(0.05f);
        Assert.Equal(80, c.manager.Health);
        Assert.Equal(0.8f, c.manager.healthBar.fillAmount, 3);
        bool seenOn = false, seenOff = false;
        // For the next second the body renderer flickers, and the second shot, about half a second
        // in, costs nothing.
        for (int i = 0; i < 20; i++)
        {
            if (i == 10) Shot(new Vector3(0, 1, 0), 8);
            Engine.Step(0.05f);
            seenOn |= body.enabled;
            seenOff |= !body.enabled;
        }
        Assert.True(seenOn && seenOff);
        Assert.Equal(80, c.manager.Health);
        Engine.Step(1);
        // After the flashing, both the body and hat renderers are enabled again.
        Assert.True(body.enabled);
        Assert.True(c.hat.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);
        // A Bolt-tagged trigger takes 100, from 80 to -20, and shows the die panel.
        Scenes.Box(Scenes.Make("Bolt", 0, 1, 0, tag: "Bolt"), 1, 1, 1, 0, true);
        Engine.Step(0.05f);
        Assert.Equal(-20, c.manager.Health);
        Assert.True(c.panelDie.activeSelf);
    }

    [Fact]
    public void DeathsRespawnAtTheCheckpointThenEndTheGame()
    {
        PlayerPrefs.SetInt("HiScore", 10);
        var c = Level(more: _ =>
        {
            // The checkpoint trigger is at x=3 and the layer-14 pit at x=6; walking right for 1.2
            // seconds reaches the pit.
            Scenes.Box(Scenes.Make("CheckPoint", 3, 1, 0, tag: "CheckPoint"), 1, 2, 1, 0, true);
            Scenes.Box(Scenes.Make("Pit", 6, 0, 0, layer: 14), 1, 0.2f, 2);
        });
        GameManager.Score = 40;
        Input.SetAxis("Horizontal", 1);
        Engine.Step(1.2f);
        Input.SetAxis("Horizontal", 0);
        Assert.True(c.panelDie.activeSelf);
        // A second after dying the player is back at the checkpoint, lives drop from 1 to 0, and
        // the fader is still partly opaque.
        Engine.Step(1);
        Assert.Equal(0, GameManager.LifePlayer);
        Assert.Equal(3, At(c.player).x, 2);
        Assert.False(c.panelDie.activeSelf);
        Assert.Equal("x00", c.manager.textLife.text);
        Assert.InRange(c.fader.img.color.a, 0.5f, 1);

        Assert.True(c.camera.GetComponent<AudioSource>().isPlaying);
        Input.SetAxis("Horizontal", 1);
        Engine.Step(1);
        Input.SetAxis("Horizontal", 0);
        // A second fall with no lives left gives -1 and game over: time and music stop, the
        // gameover clip plays, and the score of 40 beats the stored 10 as HiScore.
        Engine.Step(1.1f);
        Assert.Equal(-1, GameManager.LifePlayer);
        Assert.True(c.uiGameOver.activeSelf);
        Assert.False(c.panelDie.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(40, PlayerPrefs.GetInt("HiScore"));
        Assert.Equal("gameover", c.player.GetComponent<AudioSource>().lastPlayed.name);
        Assert.False(c.camera.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ASecondDeathWhileRespawningTakesOneLife()
    {
        // OneMoreLife 2 gives three lives. Two respawns half a second apart take only one, leaving
        // 2.
        PlayerPrefs.SetInt("OneMoreLife", 2);
        var c = Level();
        Engine.Step(0.1f);
        c.player.Respawn();
        Engine.Step(0.5f);
        c.player.Respawn();
        Engine.Step(2);
        Assert.Equal(2, GameManager.LifePlayer);
    }

    [Fact]
    public void EndOfLevelSavesAndStops()
    {
        var c = Level();
        GameManager.Score = 500;
        Engine.Step(0.1f);
        // Touching the EndLevel trigger shows the end panel, stops time and saves 500 as HiScore.
        Scenes.Box(Scenes.Make("EndLevel", 0, 1, 0, tag: "EndLevel"), 1, 1, 1, 0, true);
        Engine.Step(0.1f);
        Assert.True(c.uiEndLevel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(500, PlayerPrefs.GetInt("HiScore"));
    }

    [Fact]
    public void OneUpAddsALife()
    {
        var c = Level();
        // A layer-15 pickup raises lives from 1 to 2 and is switched off.
        var oneUp = Scenes.Pickup<Component>(0, 1, layer: 15);
        Engine.Step(0.1f);
        Assert.Equal(2, GameManager.LifePlayer);
        Assert.Equal("x02", c.manager.textLife.text);
        Assert.False(oneUp.activeSelf);
    }

    [Fact]
    public void TimerCountsDownWarnsAndRespawnsAtTimeOut()
    {
        var c = Level();
        var hurry = c.time.GetComponent<AudioSource>();
        Engine.Step(1);
        // The timer starts at 2:30 in white and reads 2:29 after one second.
        Assert.Equal("2:29", c.time.text);
        Assert.Equal(Color.white, c.time.color);
        // Set to 0:11, the text reaches 0:09 and turns red, and the hurry sound plays for about a
        // second.
        GameManager.Minuts = 0;
        GameManager.Seconds = 11;
        Engine.Step(1.2f);
        Assert.Equal("0:09", c.time.text);
        Assert.Equal(Color.red, c.time.color);
        Assert.True(hurry.isPlaying);
        Engine.Step(1);
        Assert.False(hurry.isPlaying);
        // When time runs out the player dies: minutes reset to 2, the colour returns to white, and
        // a second later a life is gone and the clock shows 2:3 again.
        Engine.Step(9);
        Assert.Equal(2, GameManager.Minuts);
        Assert.Equal(Color.white, c.time.color);
        Assert.True(c.panelDie.activeSelf);
        Engine.Step(1);
        Assert.Equal(0, GameManager.LifePlayer);
        Assert.StartsWith("2:3", c.time.text);
    }
}
