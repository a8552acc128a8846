using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    private Animator BossAnim => Get<Animator>("白发镰刀怪");

    // The player stands in the boss's arena and touches it; the attack reaches its frame 5.
    private void SkillClone()
    {
        Do("move Player -21 -1", "frames 2", "touch Player 白发镰刀怪");
        Assert.True(Set("白发镰刀怪", "attack"));
        Do("play 白发镰刀怪 attack", "frames 17");
    }

    [Fact]
    public void StageOneLeapsFallsAndHandsOverToTheLaterStages()
    {
        SkillClone();
        Assert.Equal(0, BossAnim.speed);
        Assert.Equal(new Vector3(-19.33f, -0.98f, 0), Scene.Get("SickleClone(Clone)").transform.position);
        Assert.False(Boss.isSkilling);

        // The boss holds at x -18 through 149 frames; the 150th frame moves it to -21.75 and
        // restarts its animation.
        Do("frames 149");
        Assert.Equal(-18, Boss.transform.position.x);
        Do("frames 1");
        Assert.Equal(-21.75f, Boss.transform.position.x, 4);
        Assert.Equal(1, BossAnim.speed);

        Do("frames 300");
        Assert.False(Scene.Get("Bridge").activeSelf);
        // Another 300 frames land it at fallPos with the bridge gone, still at full health.
        Assert.Equal(Boss.fallPos.x, Boss.transform.position.x);
        Assert.Equal(new Vector2(-8, -0.25f), Boss.box.offset);
        Assert.True(Scene.Get("PlayerShadow").activeSelf);
        Assert.True(Scene.Get("DangerZone").activeSelf);
        Assert.Equal(1, Boss.health);

        Do("destroy PlayerShadow");
        // Removing the player's shadow lets stage two begin; it opens with health at 1 - 2 × 0.1 =
        // 0.8.
        while (!Boss.Stateing_1)
        {
            Do("frames 1");
        }
        Assert.Equal(1 - 2 * 0.1f, Boss.health, 5);
        Assert.True(Scene.Get("BossBar").activeSelf);

        // Stage 2 lasts seven seconds.
        Do("frames 349");
        // 350 frames are the seven seconds, so the engine runs 50 frames a second.
        Assert.True(Boss.Stateing_1);
        Do("frames 1");
        Assert.False(Boss.Stateing_1);
        Assert.True(Boss.Stateing_2);
    }

    [Fact]
    public void StageTwoCastFliesTowardThePlayerOnTheLeft()
    {
        // These flags put the boss straight into stage two without the opening leap.
        Boss.isSkilling = false;
        Boss.Stateing_1 = true;
        Do("move Player -26 -1", "frames 2");
        // A localRotation y of 1 is a half turn about y, which turns the boss toward the player at
        // -26.
        Assert.Equal(1, Boss.transform.localRotation.y);
        Assert.False(Set("白发镰刀怪", "attack"));
        Do("touch Player 白发镰刀怪", "frames 1");
        Assert.True(Set("白发镰刀怪", "attack"));

        Do("send 白发镰刀怪 Double_Cast", "frames 1");
        Transform cast = Scene.Get("DoubleCast(Clone)").transform;
        float start = cast.position.x;
        Do("frames 10");
        // The cast moves 4 units a second, so 10 frames take it 40 × FrameTime to the left.
        Assert.Equal(start - 10 * 4 * Engine.FrameTime, cast.position.x, 3);
        Do("frames 100");
        Assert.Equal(0, Count("DoubleCast(Clone)"));
        // The cast's 0.1 reaches the player scaled by 0.65, leaving 0.935.
        Assert.Equal(1 - 0.1f * 0.65f, Player.health, 5);
    }

    [Fact]
    public void CastFliesRightFromABossFacingRightAndNotOutsideStageTwo()
    {
        // Outside stage two the cast message spawns nothing.
        Do("frames 2", "send 白发镰刀怪 Double_Cast", "frames 1");
        Assert.Equal(0, Count("DoubleCast(Clone)"));

        Boss.Stateing_1 = true;
        Do("move Player -10 -1", "frames 2", "send 白发镰刀怪 Double_Cast", "frames 1");
        Transform cast = Scene.Get("DoubleCast(Clone)").transform;
        float start = cast.position.x;
        Do("frames 10");
        Assert.Equal(start + 10 * 4 * Engine.FrameTime, cast.position.x, 3);
    }

    [Fact]
    public void StageThreeFreezesThenDashesBesideThePlayer()
    {
        Boss.isSkilling = false;
        Boss.Stateing_2 = true;
        Do("move Player -24 -1", "frames 1", "touch Player 白发镰刀怪", "frames 1");
        Assert.False(Boss.Stateing_2);
        Do("frames 50");
        Assert.Equal(0.45f, Boss.Defend);
        Assert.True(Set("白发镰刀怪", "Skill"));
        Do("frames 50");
        Assert.True(Set("白发镰刀怪", "attack"));
        Do("play 白发镰刀怪 attack");
        while (BossAnim.speed != 0)
        {
            Do("frames 1");
        }
        Assert.Equal(5, Boss.B);
        Assert.True(Scene.Get("SkillVFX").activeSelf);
        Assert.Equal(0.75f, Boss.OutLineFloat);
        Assert.Equal(1, Boss.transform.localRotation.y);

        while (!Boss.Stateing_2)
        {
            Do("frames 1");
        }
        // The dash ends 0.75 right of the player: -24 + 0.75 = -23.25.
        Assert.Equal(-24 + 0.75f, Boss.transform.position.x, 4);
        Assert.Equal(0.1f, Boss.Defend);
        Assert.Equal(1, BossAnim.speed);
        Assert.False(Scene.Get("SkillVFX").activeSelf);
        Assert.False(Scene.Get("SickleClone(Clone)").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void BossBarFillsAndDefeatOpensThePortal()
    {
        // Before the boss dies, OnDestroy neither removes it nor opens the portal.
        Do("frames 2", "send 白发镰刀怪 OnDestroy", "frames 1");
        Assert.Equal(1, Count("白发镰刀怪"));
        Assert.False(Set("Portal", "isopen"));

        Do("send 白发镰刀怪 GetHit 5");
        Assert.Equal(0.5f, Boss.health, 5);
        Assert.Equal(0.5f, Get<Image>("BossBar").fillAmount, 5);
        Assert.True(Scene.Get("BossBar").activeSelf);

        // 4.5 × 0.1 = 0.45 would leave 0.05; the boss drops to 0 and dies instead.
        Do("send 白发镰刀怪 GetHit 4.5");
        Assert.Equal(0, Boss.health);
        Assert.True(Set("白发镰刀怪", "Dead"));
        Assert.False(Scene.Get("BossBar").activeSelf);

        Do("send 白发镰刀怪 OnDestroy");
        Assert.True(Set("Portal", "isopen"));
        Assert.True(Get<CheckPoint>("CheckPoint").BoosDead);
        Do("frames 1");
        Assert.Equal(0, Count("白发镰刀怪"));
    }

    [Fact]
    public void CloneHitToDeathHurtsTheBossOnce()
    {
        SkillClone();
        SpriteRenderer clone = Get<SpriteRenderer>("SickleClone(Clone)");
        float alpha = clone.color.a;
        Do("frames 3");
        Assert.True(clone.color.a > alpha);

        Do("play Player Axeing", "active Hitbox 1", "touch Hitbox SickleClone(Clone)");
        Assert.False(clone.gameObject.activeSelf);
        // The clone's death costs the boss 0.2, and isDead is up for this frame only.
        Assert.Equal(0.8f, Boss.health, 5);
        Assert.True(Boss.isDead);
        Do("frames 1");
        Assert.False(Boss.isDead);
        Assert.True(Set("白发镰刀怪", "Dead"));
        Assert.Equal(1, BossAnim.speed);

        // Taken again, it has its health back and fades anew.
        Prefab_Pool.instance.GetFormPool_Sickle(Boss.transform.position, true);
        Do("frames 1");
        alpha = clone.color.a;
        Do("frames 3");
        Assert.True(clone.color.a > alpha);
        Assert.Equal(0.3f, clone.GetComponent<Enemy_Sickle_prefab>().health);
    }

    [Fact]
    public void ClonesGoBackAfterActiveTimeOrWhenTheBossLeavesItsAttack()
    {
        SkillClone();
        GameObject clone = Scene.Get("SickleClone(Clone)");
        // The clone stays out 95 frames past the attack and is back in the pool by 105.
        Do("frames 95");
        Assert.True(clone.activeSelf);
        Do("frames 10");
        Assert.False(clone.activeSelf);

        Prefab_Pool.instance.GetFormPool_Sickle(Boss.transform.position, false);
        Do("frames 1");
        Assert.True(clone.activeSelf);
        // An afterimage's collider is off: a swing through it takes nothing.
        Do("play Player attack-sword-1", "active Hitbox 1", "touch Hitbox SickleClone(Clone)");
        Assert.Equal(0.3f, clone.GetComponent<Enemy_Sickle_prefab>().health);
        Do("play 白发镰刀怪 idle", "frames 1");
        Assert.False(clone.activeSelf);
    }
}
