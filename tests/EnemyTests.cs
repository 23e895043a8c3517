/*
 * Drives enemies, turrets and their shots through short levels and checks what the player would
 * see: patrol turns, chases, pooled enemy bullets, health and score after hits, deaths and
 * removal. Each test places its actors in the callback passed to Level, advances simulated time
 * with Engine.Step, and then reads positions, yaw, animator flags and active states. Objects are
 * found by their clone names, so wherever Active is used exactly one copy of that name may be
 * active. Score builds up in the static GameManager.Score, so every expected total counts from the
 * start of the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Yaw comes from Euler angles, so facing +x reads 90 and facing -x reads 270, and the tests
    /// compare it within one degree.
    /// </summary>
    static float Yaw(Component c) => c.transform.eulerAngles.y;

    /// <summary>
    /// SingleOrDefault returns null when no object of that name is active and throws when two are.
    /// </summary>
    static GameObject Active(string name) => Named(name).SingleOrDefault(g => g.activeSelf);

    // A player bullet hits what is at the point; it is removed before the next one.
    static void Hit(Vector3 at, int layer = 13)
    {
        GameObject shot = Shot(at, layer);
        Engine.Step(0.05f);
        // Destroying the shot means one call makes one hit, so tests that count hits, like the
        // berry's four, get an exact total.
        Object.Destroy(shot);
        Engine.Step(0.05f);
    }

    [Fact]
    public void PatrolsTurnAtBothEnds()
    {
        BerryMovement berry = null;
        GhosTEnemy ghost = null;
        Level(more: _ =>
        {
            berry = Scenes.Berry(30, 40);
            ghost = Scenes.Ghost(50, 60);
        });
        // After 5.5 seconds the berry is near x=40 and both patrollers face -x; another 5.5
        // seconds turns both back to +x.
        Engine.Step(5.5f);
        Assert.Equal(270, Yaw(berry), 1);
        Assert.Equal(270, Yaw(ghost), 1);
        Assert.InRange(At(berry).x, 38, 40.2f);
        Engine.Step(5.5f);
        Assert.Equal(90, Yaw(berry), 1);
        Assert.Equal(90, Yaw(ghost), 1);
    }

    [Fact]
    public void SeenPlayerIsChasedFasterAndApproached()
    {
        Enemy1 first = null;
        Enemy2 second = null;
        // Both chasers start at x=0. The first covers about 2 units in 0.5 seconds, then the two
        // stop short of the player, near x=6 and x=5.
        Level(10, core =>
        {
            first = Scenes.Enemy1(0, 60, core.player.gameObject);
            second = Scenes.Enemy2(0, 60, core.player.gameObject);
        });
        Engine.Step(0.5f);
        Assert.InRange(At(first).x, 1.8f, 2.5f);
        Engine.Step(3);
        Assert.InRange(At(first).x, 5.9f, 6.2f);
        Assert.InRange(At(second).x, 4.9f, 5.2f);
    }

    [Fact]
    public void EnemyShotsComeFromPoolsAndSwitchOff()
    {
        Enemy1 first = null;
        Enemy2 second = null;
        MageScript mage = null;
        Level(more: core =>
        {
            first = Scenes.Enemy1(20, 60, core.player.gameObject);
            second = Scenes.Enemy2(20, 60, core.player.gameObject);
            mage = Scenes.Mage(10);
            mage.transform.position = new Vector3(10, 0.5f, 0);
            // The extra shooter at x=-5 fires EnemyBulletScrip clones at height 1, which is why
            // Enemy1's own clone is later picked as the one with x above 0.
            Scenes.Add<EnemyBulletFireScript>(Scenes.Make("Shooter", -5), ("bullet", Scenes.EnemyBullet<EnemyBulletScrip>()));
        });
        Engine.Step(0.1f);
        Assert.Equal(1, At(Active("EnemyBulletScrip(Clone)").transform).y, 2);
        // Fire and Fire2 are called by message, so the test needs no typed reference to the firing
        // methods.
        first.gameObject.SendMessage("Fire");
        second.gameObject.SendMessage("Fire2");
        Engine.Step(0.05f);
        GameObject one = Named("EnemyBulletScrip(Clone)").Single(g => g.activeSelf && At(g.transform).x > 0);
        GameObject two = Active("EnemyBulletScript2(Clone)");
        GameObject spell = Active("BulletsPoolMoveNew(Clone)");
        // The enemy bullet starts less than 0.5 ahead of Enemy1 and one unit above it, and the
        // mage's spell starts at y=1.5.
        Assert.InRange(At(one.transform).x - At(first).x, 0, 0.5f);
        Assert.Equal(At(first).y + 1, At(one.transform).y, 1);
        Assert.Equal(1.5f, At(spell.transform).y, 2);
        Engine.Step(0.5f);
        Assert.True(At(one.transform).x > At(first).x + 0.5f);
        Assert.True(At(two.transform).x > At(second).x + 0.5f);
        // The spell first moves toward -x from the mage at x=10; by the end it is past x=7, so its
        // direction reverses.
        Assert.True(At(spell.transform).x < 6);
        // The enemies turn at their patrol end; shots already flying keep their way.
        float oneX = At(one.transform).x, twoX = At(two.transform).x;
        // Placing both bodies at x=61, past the patrol end at 60, turns them to yaw 270, while
        // bullets already fired keep moving toward +x.
        first.GetComponent<Rigidbody>().position = second.GetComponent<Rigidbody>().position = new Vector3(61, 0, 0);
        Engine.Step(0.3f);
        Assert.Equal(270, Yaw(first), 1);
        Assert.True(At(one.transform).x > oneX + 0.5f && At(two.transform).x > twoX + 0.5f);
        Engine.Step(0.7f);
        // About 1.55 seconds after firing, both shots are switched off, but the test still holds
        // the same objects, as expected for pooled shots.
        Assert.False(one.activeSelf || two.activeSelf);
        Assert.True(At(spell.transform).x > 7);
    }

    [Fact]
    public void BulletHitsCostHealthAndKill()
    {
        Enemy1 enemy = null, other = null;
        Level(more: core =>
        {
            enemy = Scenes.Enemy1(8, 60, core.player.gameObject);
            other = Scenes.Enemy1(30, 60, core.player.gameObject);
        });
        // One hit shows the health canvas, leaves 0.65 of the bar and scores 50. Two more empty
        // the bar and bring the score to 300, so the killing hit adds 200.
        Hit(At(enemy) + Vector3.up);
        Assert.True(enemy.myCanvas.activeSelf);
        Assert.Equal(0.65f, enemy.healthBar.fillAmount, 2);
        Assert.Equal(50, GameManager.Score);
        Hit(At(enemy) + Vector3.up);
        Hit(At(enemy) + Vector3.up);
        Assert.Equal(300, GameManager.Score);
        Assert.Equal(0, enemy.healthBar.fillAmount);
        // On death a gold pickup appears, the collider is disabled and only this enemy's animator
        // gets isDead; the second Enemy1 shows the flag is not shared.
        Assert.NotNull(Active("GoldScript(Clone)"));
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isDead"));
        Assert.False(other.GetComponent<Animator>().GetBool("isDead"));
        Engine.Step(2);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.NotNull(Active("Explosion(Clone)"));
    }

    [Fact]
    public void MageDiesAtOnceToInteractiveBulletsAndBerryIsRemovedLater()
    {
        MageScript mage = null;
        BerryMovement berry = null;
        Level(more: _ =>
        {
            mage = Scenes.Mage(40);
            berry = Scenes.Berry(60, 70);
        });
        // A layer-16 shot kills the mage with one hit and scores 150.
        Hit(At(mage) + Vector3.up, 16);
        Assert.Equal(150, GameManager.Score);
        // The fourth shot meets a berry already dying.
        for (int i = 0; i < 4; i++) Hit(At(berry) + Vector3.up);
        // The 450 is the mage's 150 plus 300 from the berry.
        Assert.Equal(450, GameManager.Score);
        Engine.Step(1);
        // One second later the berry's fourth child is off and exactly one explosion clone exists.
        Assert.False(berry.transform.GetChild(3).gameObject.activeSelf);
        Assert.Single(Named("Explosion(Clone)"));
        Engine.Step(0.8f);
        Assert.False(mage.gameObject.activeSelf);
        Engine.Step(1);
        // Unity's overloaded == makes destroyed objects compare equal to null, so this confirms
        // both enemies were destroyed, not just deactivated.
        Assert.True(berry == null && mage == null);
    }

    [Fact]
    public void FlyersFollowWaypointsAndTheDragonBreathesFireAndOpensTheDoor()
    {
        GlobinEnemyScript goblin = null;
        DragonEnemy dragon = null;
        Level(45, core =>
        {
            // Each waypoint class keeps its points in a static points list, which the test
            // compares by reference with each flyer's target.
            Scenes.Waypoints<WayPointsFirst>("First", 0, 10, 6, 20, 6, 30, 6);
            goblin = Scenes.Goblin(5, 6);
            Scenes.Waypoints<WayPointSecond>("Second", 1, 40, -0.5f, 60, -0.5f);
            dragon = Scenes.Dragon(35, core.player.gameObject);
        });
        Engine.Step(2);
        // After two seconds each flyer has passed its first point and is heading for the second,
        // and the dragon's fourth child is active while the flame clip plays.
        Assert.Same(WayPointsFirst.points[1], goblin.target);
        Assert.True(At(goblin).x > 6);
        Assert.Same(WayPointSecond.points[1], dragon.target);
        Assert.True(dragon.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("flame", dragon.GetComponent<AudioSource>().lastPlayed.name);
        Engine.Step(6);
        Assert.True(goblin == null);
        // Fifteen hits set IsOpen on the Door's animator, and two seconds later the dragon itself
        // is switched off.
        for (int i = 0; i < 15; i++) Hit(At(dragon) + 2 * Vector3.up);
        Assert.True(dragon.Door.GetComponent<Animator>().GetBool("IsOpen"));
        Engine.Step(2);
        Assert.False(dragon.gameObject.activeSelf);
    }

    [Fact]
    public void CannonFiresWhileSeenAndItsBallsFlyAndSwitchOff()
    {
        BulletFireScript cannon = null;
        // The cannon is at x=5 and the player is at the origin. After 1.9 seconds a ball is in
        // flight between x=4 and 5 and the cannon's sound is playing.
        var c = Level(more: _ => cannon = Scenes.Cannon(5, 1));
        var sound = cannon.GetComponent<AudioSource>();
        Engine.Step(1.9f);
        GameObject ball = Active("CannonBall(Clone)");
        Assert.InRange(At(ball.transform).x, 4, 5);
        Assert.True(sound.isPlaying);
        // A second later the ball is off and the sound has stopped. After 0.8 seconds more the
        // same ball object is flying again, so balls are reused.
        Engine.Step(1);
        Assert.False(ball.activeSelf);
        Assert.False(sound.isPlaying);
        Engine.Step(0.8f);
        Assert.True(ball.activeSelf && sound.isPlaying);
        // Moving the player to x=100 disables the cannon script; bringing it back to the origin
        // enables it again within one 0.1-second step.
        c.player.GetComponent<Rigidbody>().position = new Vector3(100, 0, 0);
        Engine.Step(0.1f);
        Assert.False(cannon.enabled);
        c.player.GetComponent<Rigidbody>().position = Vector3.zero;
        Engine.Step(0.1f);
        Assert.True(cannon.enabled);
    }
}
