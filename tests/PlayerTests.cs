using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void JoystickWalksTurnsAndStops()
    {
        Do("frames 2", "drag Joystick 50 0", "frames 30");
        Assert.InRange(Player.rb.velocity.x, 4.7f, 4.8f);
        Assert.True(Set("Player", "iswalk"));

        Do("drag Joystick -50 0", "frames 2");
        Assert.Equal(-1, Player.facingDirction);
        // The player turns by rotation, not scale, so transform.right flips too.
        Assert.Equal(-1, Player.transform.right.x, 4);

        Do("up Joystick", "frames 50");
        Assert.Equal(0, Player.rb.velocity.x, 2);
        Assert.False(Set("Player", "iswalk"));
    }

    [Fact]
    public void DragWhileClimbingDoesNotTurn()
    {
        Do("frames 2", "move Player 9.2 -0.2", "frames 1", "drag Joystick -50 0", "frames 2");
        Assert.True(Player.isClimb);
        // While climbing, a drag to the left keeps the facing at 1.
        Assert.Equal(1, Player.facingDirction);
    }

    [Fact]
    public void JumpsTwiceWithDustAndNotAThirdTime()
    {
        Do("frames 2", "down Jump", "frames 1");
        Assert.Equal(Player.JumpingSpeed, Player.rb.velocity.y);

        Do("move Player 0 3", "up Jump");
        Assert.Equal(Player.JumpingSpeed * Player.JumpHeightMultiplier, Player.rb.velocity.y);

        Do("down Jump", "frames 1");
        Assert.Equal(Player.JumpingSpeed, Player.rb.velocity.y);
        Assert.True(Scene.Get("JumpDust(Clone)").activeSelf);
        Do("send JumpDust(Clone) BackPrefab");
        Assert.False(Scene.Get("JumpDust(Clone)").activeSelf);

        // The release after the last jump still cuts the rise once, then the count is spent.
        Do("up Jump", "down Jump", "frames 1", "up Jump");
        Assert.Equal(-1, Player.JumpCount);
        Assert.Equal(Player.JumpingSpeed * Player.JumpHeightMultiplier, Player.rb.velocity.y);
    }

    [Fact]
    public void ClimbsALedgeAndChangePosLiftsOnto()
    {
        Do("frames 2", "move Player 9.2 -0.2", "frames 2");
        Assert.True(Player.isClimb);
        // Grabbing a ledge zeroes gravity and velocity, so the player hangs in place.
        Assert.Equal(0, Player.rb.gravityScale);
        Assert.Equal(Vector2.zero, Player.rb.velocity);

        Do("send Player ChangePos", "frames 1");
        Assert.False(Player.isClimb);
        Assert.Equal(1, Player.rb.gravityScale);
        // ChangePos sets the player 0.6 right of and 0.8 above the grab at (9.2, -0.2).
        Assert.Equal(new Vector3(9.8f, 0.6f, 0), Player.transform.position);
    }

    [Fact]
    public void WallInTheRedBoxStopsTheClimb()
    {
        // At 0.4 below the ledge grab, a wall in the red box blocks it.
        Do("frames 2", "move Player 9.2 -0.6", "frames 2");
        Assert.False(Player.isClimb);
    }

    [Fact]
    public void DropsThroughThePlatformForOneSecond()
    {
        Collider2D platform = Get<Collider2D>("Platform");
        Do("frames 2", "touch Player Platform", "play Player idle_down", "down Jump", "frames 1");
        // Dropping through ignores collisions with the platform and uses up the jump press.
        Assert.True(Physics2D.GetIgnoreCollision(Get<Collider2D>("Player"), platform));
        Assert.True(Get<PlayerClimb>("Player").isFallPlatform);
        Assert.False(Player.JumpHasInput);

        // The drop lasts one second, 50 frames, before the platform is solid again.
        Do("frames 50");
        Assert.False(Physics2D.GetIgnoreCollision(Get<Collider2D>("Player"), platform));
        Assert.False(Get<PlayerClimb>("Player").isFallPlatform);
    }

    [Fact]
    public void JumpInIdleDownOffThePlatformDropsNothing()
    {
        Do("frames 2", "play Player idle_down", "down Jump", "frames 60");
        Assert.False(Physics2D.GetIgnoreCollision(Get<Collider2D>("Player"), Get<Collider2D>("Platform")));
        Assert.False(Get<PlayerClimb>("Player").isFallPlatform);
        // Nor does that press drop the player on a platform landed on after it.
        Do("up Jump", "play Player idle", "touch Player Platform", "frames 1");
        Assert.False(Get<PlayerClimb>("Player").isFallPlatform);
    }

    [Fact]
    public void RollsWithAfterimagesAndDodgesBulletsAndJavelins()
    {
        Do("frames 2", "down Roll", "frames 1");
        Assert.True(Set("Player", "isRoll"));
        Do("play Player roll");
        // While the tag is PlayerRoll, bullets and javelins do no harm.
        Assert.Equal("PlayerRoll", Player.tag);
        Assert.Equal(6, Player.rb.velocity.x);

        // One afterimage for each of the clip's seven frames, each a copy of the player's pose.
        HashSet<(RollShadow_Prefab, float)> afterimages = new HashSet<(RollShadow_Prefab, float)>();
        for (int i = 0; i < 21; i++)
        {
            Do("frames 1");
            foreach (RollShadow_Prefab shadow in Engine.Objects.Where(go => go.activeSelf).Select(go => go.GetComponent<RollShadow_Prefab>()).Where(s => s))
            {
                afterimages.Add((shadow, shadow.timeActivated));
                Assert.Equal(Player.transform.position, shadow.transform.position);
                Assert.Equal(Get<SpriteRenderer>("Player").sprite, shadow.GetComponent<SpriteRenderer>().sprite);
            }
        }
        Assert.Equal(7, afterimages.Count);

        Do("touch Player Bullet(Clone)", "touch Player Javelin");
        Assert.Equal(1, Player.health);

        Do("play Player idle", "frames 11");
        Assert.Equal("Player", Player.tag);
        // 11 frames after the roll ends, every afterimage is back in the pool.
        Assert.DoesNotContain(Engine.Objects, go => go.name == "RollShadow(Clone)" && go.activeSelf);
    }

    [Fact]
    public void RollInTheAirDoesNothing()
    {
        Do("frames 2", "move Player 0 3", "frames 1", "down Roll");
        // A roll needs the ground.
        Assert.False(Set("Player", "isRoll"));
    }

    [Fact]
    public void HitsZonesAndTheHurtVignette()
    {
        Do("frames 2", "touch Player Bullet(Clone)");
        Assert.Equal(1 - 0.3f * 0.65f, Player.health, 5);
        Assert.True(Set("Player", "ishurt"));
        Assert.Equal(Player.health, Get<Image>("HP").fillAmount);
        Do("frames 5");
        // The back bar trails: five frames later it is still above health and below full.
        Assert.InRange(Get<Image>("HP_BK").fillAmount, Player.health + 0.01f, 0.99f);

        float health = Player.health;
        Do("touch Player DrainZone", "frames 10", "part Player DrainZone");
        // The drain takes 0.003 a frame scaled by 0.65, the heal 0.003 unscaled: 10 frames give
        // -0.0195, then +0.03.
        Assert.Equal(health - 10 * 0.003f * 0.65f, Player.health, 4);
        Do("touch Player HealZone", "frames 10", "part Player HealZone");
        Assert.Equal(health - 10 * 0.003f * 0.65f + 10 * 0.003f, Player.health, 4);

        Do("play Player hurt", "frames 15");
        // While hurt, the vignette sits at 0.437; afterwards it falls 0.25 a second.
        Assert.Equal(0.437f, Player.HurtLight.intensity.value);
        Do("play Player idle", "frames 10");
        Assert.Equal(0.437f - 10 * 0.25f * Engine.FrameTime, Player.HurtLight.intensity.value, 4);
    }

    [Fact]
    public void DeathAndAdRevive()
    {
        // Touching DeadLine sets health to 0 at once.
        Do("frames 2", "touch Player DeadLine", "frames 1");
        Assert.Equal(0, Player.health);
        Assert.True(Set("Player", "dead"));
        Assert.False(Player.enabled);
        Assert.True(Scene.Get("DeadUI").activeSelf);
        Assert.True(Scene.Get("DeadText").activeInHierarchy);
        Assert.True(Scene.Get("ADButton").activeSelf);
        Assert.False(Scene.Get("Joystick").activeSelf);

        Do("send ADButton LoadAd");
        Assert.Contains("android: LoadAd", Output);

        // The ad callback revives the player at full health and restores the controls.
        Do("send ADButton AndroidToUntiy ok", "frames 1");
        Assert.Contains("2", Get<Text>("DeadText").text);
        Assert.Equal(1, Player.health);
        Assert.True(Player.enabled);
        Assert.False(Set("Player", "dead"));
        Assert.Equal(1, Get<Image>("HP").fillAmount);
        Assert.Equal(1, Get<Image>("HP_BK").fillAmount);
        Assert.False(Scene.Get("DeadUI").activeSelf);
        Assert.False(Scene.Get("ADButton").activeSelf);
        Assert.True(Scene.Get("Joystick").activeSelf);
    }

    [Fact]
    public void DamageRules()
    {
        Do("frames 2", "send Player GetHit 0", "send Clound GetHit 0");
        // A zero hit neither hurts nor changes the bar.
        Assert.False(Set("Player", "ishurt"));
        Assert.Equal(1, Get<Image>("HP").fillAmount);
        Assert.False(Set("Clound", "hurt1") || Set("Clound", "hurt2"));

        // Just above 0.1 lives; below it dies.
        Player.health = 0.3f;
        // 0.3 - 0.3 × 0.65 = 0.105.
        Do("send Player GetHit 0.3");
        Assert.True(Player.enabled);
        Assert.Equal(0.105f, Player.health, 5);
        // 0.105 - 0.01 × 0.65 = 0.0985 falls below 0.1, so health goes to 0.
        Do("send Player GetHit 0.01");
        Assert.False(Player.enabled);
        Assert.Equal(0, Player.health);
    }
}
