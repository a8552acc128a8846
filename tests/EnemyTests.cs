using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void GunFiresEveryOneAndAHalfSecondsAlongItsAim()
    {
        // Shots come every 75 frames, so 77 frames give the first shot and one more.
        Do("frames 77");
        GameObject[] bullets = Engine.Objects.Where(go => go.name == "Bullet(Clone)").ToArray();
        Assert.Equal(2, bullets.Length);
        Transform arm = Scene.Get("Arm").transform;
        // Quaternion z is the sine of half the aim angle atan2(3.5, 40), about 5°.
        Assert.Equal(Quaternion.Euler(0, 0, Mathf.Atan2(3.5f, 40) * Mathf.Rad2Deg).z, arm.rotation.z, 5);
        Transform bullet = bullets[1].transform;
        Assert.Equal(Scene.Get("Muzzle").transform.position, bullet.position);
        Assert.Equal(arm.rotation.z, bullet.rotation.z, 5);
        // Bullets fly along the arm at 8 units a second.
        Assert.True((Vector2)(bullet.right * 8) == bullet.GetComponent<Rigidbody2D>().velocity);

        Do("touch Player Bullet(Clone)");
        // The bullet's 0.3 reaches the player as 0.3 × 0.65 = 0.195.
        Assert.Equal(1 - 0.3f * 0.65f, Player.health, 5);

        Do("move Bullet(Clone) 40 -1.5", "frames 1");
        Assert.False(bullets[0].activeSelf);
        // The first bullet went back to the pool with its timer reset to 3, while the other flies
        // on.
        Assert.Equal(3, bullets[0].GetComponent<BOOS_bullet>().time);
        Assert.True(bullets[1].activeSelf);
    }

    [Fact]
    public void GunWithAOffStopsAndItsBulletGoesBackAfterThreeSeconds()
    {
        Do("frames 1");
        Get<Gun_shoot>("Arm").A = false;
        // With A off only the first shot is fired; it goes back about 150 frames, or three
        // seconds, later.
        Do("frames 145");
        GameObject bullet = Scene.Get("Bullet(Clone)");
        Assert.True(bullet.activeSelf);
        Do("frames 10");
        Assert.False(bullet.activeSelf);
        Assert.Equal(1, Count("Bullet(Clone)"));
    }

    [Fact]
    public void GunBossHitsFillTheBarAndItDies()
    {
        Do("frames 2", "play Player attack-sword-1", "active Hitbox 1", "touch Hitbox GunBoss");
        Assert.Equal(0.9f, Get<BOOS_Player>("GunBoss").health, 5);
        Assert.True(Scene.Get("EnemyBar").activeSelf);
        Assert.Equal(0.9f, Get<Image>("EnemyBar").fillAmount, 5);

        // 0.9 - 0.85 leaves 0.05, and the gun boss dies with its arm and bar hidden.
        Do("send GunBoss GetHit 0.85");
        Assert.False(Scene.Get("Arm").activeSelf);
        Assert.False(Scene.Get("EnemyBar").activeSelf);
        Assert.True(Set("GunBoss", "dead"));
        Do("send GunBoss Destroy", "frames 1");
        Assert.Equal(0, Count("GunBoss"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void JavelinFliesTheSwordsmansWayHurtsAndGoesBack(float facing)
    {
        Scene.Get("红色剑士").transform.localScale = new Vector3(facing, 1, 1);
        Do("frames 1");
        Assert.True(new Vector2(9 * facing, 1.8f) == Get<Rigidbody2D>("Javelin").velocity);

        Do("touch Player Javelin");
        Assert.Equal(1 - 0.2f * 0.65f, Player.health, 5);
        Do("part Player Javelin");
        // Once the player leaves, the javelin is solid until it goes back.
        Assert.False(Get<Collider2D>("Javelin").isTrigger);

        // It goes back on the 150th frame, three seconds, reset to be thrown again.
        Do("frames 149");
        Assert.True(Scene.Get("Javelin").activeSelf);
        Do("frames 1");
        Assert.False(Scene.Get("Javelin").activeSelf);
        Assert.True(Get<Throw_hit>("Javelin").isThrow);
        Assert.True(Get<Collider2D>("Javelin").isTrigger);
    }

    [Fact]
    public void DevilFreezesOnFrameSevenUnlessA()
    {
        Animator devil = Get<Animator>("Devil");
        Do("frames 1", "play Devil attack", "frames 40");
        Assert.Equal(7, Get<FSM>("Devil").parameter.B);
        Assert.Equal(0, devil.speed);

        devil.GetBehaviour<Animation_Devil_Enemy>().A = true;
        Do("frames 5");
        Assert.Equal(1, devil.speed);
        Assert.True(Get<FSM>("Devil").parameter.B > 7);
    }

    [Fact]
    public void LightClimbsToTargetAndFallsBackOverAndOver()
    {
        Light2D light = Get<Light2D>("Light");
        AllLighting_Gradient gradient = Get<AllLighting_Gradient>("Light");
        // Each turn between climbing and falling, as seen frame by frame.
        int turns = 0;
        float last = light.intensity, step = 0;
        for (int i = 0; i < 60; i++)
        {
            Do("frames 1");
            Assert.InRange(light.intensity, gradient.BackLight - 0.05f, gradient.Target + 0.05f);
            if ((light.intensity - last) * step < 0)
            {
                turns++;
                Assert.True(last >= gradient.Target - 0.001f || last <= gradient.BackLight + 0.001f);
            }
            step = light.intensity - last;
            last = light.intensity;
        }
        Assert.Equal(5, turns);
    }
}
