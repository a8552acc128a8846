using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    // The weapon's hitbox is switched on for the swing, touches the boss and is switched off on it.
    private void Swing(string hitbox = "Hitbox")
    {
        Do($"active {hitbox} 1", $"touch {hitbox} 白发镰刀怪", $"active {hitbox} 0");
    }

    [Fact]
    public void SwordComboHitsTheBoss()
    {
        Do("frames 2", "down Attack", "frames 1");
        Assert.True(Set("Player", "attack1_sword"));
        Do("play Player attack-sword-1");
        Swing();
        // A sword hit of 0.1 is scaled by the boss's 0.1: 1 - 0.01 = 0.99.
        Assert.Equal(1 - 0.1f * 0.1f, Boss.health, 5);
        Assert.Contains("sound: SW1", Output);
        Assert.True(Scene.Get("SwordFX1(Clone)").activeSelf);

        Do("play Player attack-sword-1_2", "down Attack", "frames 1");
        Assert.True(Set("Player", "attack2_sword"));
        Do("play Player attack_sword_2");
        Swing();
        Assert.Contains("sound: SW2", Output);
        Assert.True(Scene.Get("SwordFX2(Clone)").activeSelf);

        Do("down Attack", "frames 1");
        Assert.True(Set("Player", "attack3_sword"));
        Do("play Player attack-sword-3");
        // The trigger is already spent once the third clip plays.
        Assert.False(Set("Player", "attack3_sword"));
        Swing();
        // Damage over the three swings sums to 0.6, so health is 1 - 0.06 = 0.94.
        Assert.Equal(1 - 0.6f * 0.1f, Boss.health, 5);
        // The third hit's sound comes just before the impulse line.
        Assert.Contains("sound: SW3\nimpulse", Output);
        Assert.Equal(0, Player.anim.speed);
        // The hit stop pauses the player's animator for at most 12 frames.
        Do("frames 12");
        Assert.Equal(1, Player.anim.speed);

        Do("send SwordFX3(Clone) Destroythis");
        Assert.False(Scene.Get("SwordFX3(Clone)").activeSelf);

        // Switching the hitbox off on the boss ended the contact, so a swing at nothing misses.
        Do("play Player attack_sword_2", "active Hitbox 1");
        // A miss plays SW5 from this clip, and SW4 from the first one.
        Assert.Contains("sound: SW5", Output);
    }

    [Fact]
    public void SwingThatHitsNothingPlaysTheMissSound()
    {
        Do("frames 2", "play Player attack-sword-1", "active Hitbox 1");
        Assert.Contains("sound: SW4", Output);
        Assert.Equal(1, Boss.health);
    }

    [Fact]
    public void RiotStanceKicksAndDash()
    {
        Do("frames 2", "down Change");
        Assert.True(Player.RiotState);
        Assert.False(Player.SwordState);

        Do("down Attack", "frames 1");
        Assert.True(Scene.Get("Foot").activeSelf);
        Assert.True(Set("Player", "attack1_Riot"));
        Do("play Player attack_Riot_1");
        Swing();
        Assert.Equal(1 - 0.1f * 0.1f, Boss.health, 5);
        Assert.Contains("sound: RT1", Output);
        Assert.True(Scene.Get("RiotFX1(Clone)").activeSelf);

        Do("play Player attack_Riot_1_2", "down Foot", "frames 1");
        Assert.True(Set("Player", "attack1_Foot"));
        Do("play Player attack_Foot_1");
        Swing();
        Assert.Contains("sound: FT1", Output);
        Do("play Player attack_Foot_1_2", "down Foot", "frames 1");
        Assert.True(Set("Player", "attack2_Foot"));
        Do("play Player attack_Foot_2");
        Swing();
        Assert.Contains("sound: FT2", Output);
        Assert.True(Scene.Get("RiotFX2(Clone)").activeSelf);
        // The kick and both foot hits sum to 0.55, leaving 0.945.
        Assert.Equal(1 - 0.55f * 0.1f, Boss.health, 5);

        Do("play Player attack_Foot_2_Dash", "down Foot", "frames 1");
        Assert.True(Set("Player", "attack_Riot_Dash"));
        Do("play Player attack_Riot_Dash1");
        Assert.True(Player.rb.velocity.x > 5);

        Do("down Change");
        Assert.True(Player.SwordState);
        Assert.False(Player.RiotState);
    }

    [Fact]
    public void AxeHitsHardAndItsBloodGoesBack()
    {
        Do("frames 2", "down Axe");
        Assert.True(Set("Player", "isAxe"));
        Do("play Player Axeing", "frames 1");
        Assert.True(Set("Player", "isFallHurt"));
        Swing();
        Assert.Equal(1 - 0.6f * 0.1f, Boss.health, 5);
        Do("send AxeBlood(Clone) RetrunPrefabPool");
        Assert.False(Scene.Get("AxeBlood(Clone)").activeSelf);
    }

    [Fact]
    public void PoolReusesAReturnedObject()
    {
        Do("frames 2", "play Player attack-sword-1");
        Swing();
        GameObject first = Scene.Get("SwordFX1(Clone)");
        Do("send SwordFX1(Clone) Destroythis");
        // The returned effect is taken again, so no second copy is made.
        Swing();
        Assert.True(first.activeSelf);
        Assert.Equal(1, Count("SwordFX1(Clone)"));
        // With the first still active, the pool has to make another.
        Swing();
        Assert.Equal(2, Count("SwordFX1(Clone)"));
    }

    [Fact]
    public void CloundMovesJumpsAttacksAndTakesAQuarter()
    {
        Clound clound = Get<Clound>("Clound");
        Do("frames 2", "drag CloundJoystick 50 0", "frames 20");
        Assert.True(clound.rb.velocity.x > 4);
        Do("down CloundJump", "frames 1");
        Assert.Equal(clound.JumpingSpeed, clound.rb.velocity.y);
        Do("up CloundJump");
        Assert.Equal(clound.JumpingSpeed * clound.JumpHeightMultiplier, clound.rb.velocity.y);

        Do("down CloundAttack", "frames 1");
        Assert.True(Set("Clound", "attack1"));
        Do("play Clound Attack1_2", "frames 1");
        Assert.True(Set("Clound", "attack2"));
        Do("play Clound Attack2_3", "frames 1");
        Assert.True(Set("Clound", "attack3"));

        Do("play Clound Attack1");
        Swing("CloundHitbox");
        // Clound's damage adds up to 0.1, then 0.7, then 1.0 in all, each scaled by 0.1.
        Assert.Equal(1 - 0.1f * 0.1f, Boss.health, 5);
        Do("play Clound AddAttack");
        Assert.Equal(6, clound.Movespeed);
        Swing("CloundHitbox");
        Assert.Equal(1 - 0.7f * 0.1f, Boss.health, 5);
        Do("play Clound JumpToAttack");
        Assert.Equal(4, clound.Movespeed);
        Swing("CloundHitbox");
        Assert.Equal(1 - 1.0f * 0.1f, Boss.health, 5);

        Do("send Clound GetHit 0.6");
        // Clound takes a quarter: 0.6 × 0.25 = 0.15 off, leaving 0.85.
        Assert.Equal(0.85f, clound.health, 5);
        Assert.True(Set("Clound", "hurt1") || Set("Clound", "hurt2"));
    }
}
