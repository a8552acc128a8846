/*
 * Builds the whole level in code. After Engine.Clear, Make places each object at a world position,
 * and the object gets colliders, animator states and scripts. Its script fields are then set as
 * the inspector would set them, including references to objects made earlier. Get fetches an
 * object back by name, so that object must already exist, and the order of the steps matters: the
 * buttons come before the controller's FootButton and the platform's JoyButton. Prefab, HitFX,
 * Box, State and Clips are small builders that keep these steps short, and Commands also uses Get
 * to find the object that a command names.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Cinemachine;

/// <summary>
/// The level as the scene file would hold it: every object the scripts touch, with the fields that
/// the inspector would set. Art is blank.
/// </summary>
public static class Scene
{
    /// <summary>
    /// These are layer numbers. A mask takes one bit per layer, so GroundLayer gives 1 &lt;&lt; 8 =
    /// 256.
    /// </summary>
    public const int GroundLayer = 8, PlayerLayer = 9, EnemyLayer = 10;

    // The first object of that name, an active one before a switched off one.
    public static GameObject Get(string name)
    {
        // Engine.Objects is scanned in order.
        GameObject found = null;
        foreach (GameObject go in Engine.Objects)
        {
            // A later match replaces the kept object only when the later one is active and the
            // kept one is not. Of two active objects with the same name, the first one listed
            // wins, and an inactive object gives way to a later active one.
            if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy))
            {
                found = go;
            }
        }
        // A name with no object throws ArgumentException, and Commands.Run prints that as an
        // error.
        return found ?? throw new System.ArgumentException($"no object {name}");
    }

    public static void Build()
    {
        Engine.Clear();
        // The ground mask is 256. The player, the climbing check, the bullet and the boss's ground
        // check all receive it.
        LayerMask ground = 1 << GroundLayer;

        // The box is centred on its object, so the ground's top is at -2.5 + 1 = -1.5. The 1-high
        // player box centred at y -1 has its bottom at that height.
        Box(Make("Ground", 0, -2.5f, layer: GroundLayer), 200, 2);
        Box(Make("Ledge", 10, -0.2f, layer: GroundLayer), 1, 1);
        Make("DeadLine", 0, -10).AddComponent<DeadLine>();
        // DeadLine is fetched back by name to take its 200-wide trigger at y -10.
        Box(Get("DeadLine"), 200, 1, true);
        GameObject heal = Make("HealZone", -8, -1);
        heal.AddComponent<LineHpAdd>().isAdd = true;
        Box(heal, 2, 2, true);
        Box(Make("DrainZone", -12, -1), 2, 2, true);
        // DrainZone keeps the default isAdd of LineHpAdd, while HealZone sets isAdd to true.
        Get("DrainZone").AddComponent<LineHpAdd>();

        // The camera's shake and the screen's hurt vignette.
        CinemachineCollisionImpulseSource impulse = Make("Main Camera", 0, 0).AddComponent<CinemachineCollisionImpulseSource>();
        Get("Main Camera").AddComponent<Camera>();
        Volume volume = Make("Volume", 0, 0).AddComponent<Volume>();
        volume.profile = new VolumeProfile { name = "Profile" };
        volume.profile.components.Add(new VolumeComponent { name = "Bloom" });
        volume.profile.components.Add(new Vignette { name = "Vignette" });

        // The UI: joystick, buttons, health bar, death panel.
        Joystick joystick = Make("Joystick", 150, 150).AddComponent<Joystick>();
        // The joystick has radius 50 around (150, 150). A drag command with offset 50 0 puts the
        // pointer on its edge, at (200, 150).
        joystick.radius = 50;
        GameObject deadUI = Make("DeadUI", 0, 0, active: false);
        // ADButton starts switched off. The next statement makes DeadText a child of ADButton.
        // Because the value of an assignment is the assigned Text, that one statement both stores
        // the Text in hadDeadint and gives it its starting text.
        GameObject adButton = Make("ADButton", 0, 0, active: false);
        (adButton.AddComponent<AdLoad>().hadDeadint = Make("DeadText", 0, 0, adButton.transform).AddComponent<Text>()).text = "你已经死亡了1次,点击右上角返回主界面，或者看广告";
        UI_manage ui = Make("UI_manage", 0, 0).AddComponent<UI_manage>();
        ui.HP = Make("HP", 0, 0, ui.transform).AddComponent<Image>();
        ui.HP_BK = Make("HP_BK", 0, 0, ui.transform).AddComponent<Image>();

        // The player.
        GameObject player = Make("Player", 0, -1, tag: "Player", layer: PlayerLayer);
        player.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "player_idle" };
        player.AddComponent<Rigidbody2D>();
        BoxCollider2D playerBox = Box(player, 0.5f, 1);
        Animator anim = player.AddComponent<Animator>();
        // The first state added is the animator's default, so the player starts in idle.
        State(anim, "idle", 0.5f, new Animation_Idle { idle = true });
        State(anim, "idle_down", 0.5f, new Animation_Idle { down = true });
        foreach (string attack in new[] { "attack-sword-1", "attack-sword-1_2", "attack_sword_2", "attack_Riot_1", "attack_Riot_1_2",
            "attack_Riot_2", "attack_Riot_2_3", "attack_Riot_3", "attack_Riot_3_4", "attack_Foot_1", "attack_Foot_1_2", "attack_Foot_2", "attack_Foot_2_Dash" })
        {
            State(anim, attack, 0.5f, new Animation_Sword_1_2());
        }
        State(anim, "attack-sword-3", 0.5f, new Animation_Sword_1_2 { isAttack_Sword3 = true });
        State(anim, "attack_Riot_Dash1", 0.5f, new Animation_Sword_1_2 { isRiot_DashAttack = true });
        // Seven frames at 16 a second, one afterimage each.
        State(anim, "roll", 0.4375f, new Animation_Roll { speed = 6, C1 = true });
        State(anim, "hurt", 0.5f, new Animation_hurt());
        State(anim, "dead", 1, new animation_Dead());
        foreach (string other in new[] { "run_sword", "riot_run", "jump", "fall", "climb", "AXE", "Axeing" })
        {
            // These states carry no behaviours, only 0.5-second clips.
            State(anim, other, 0.5f);
        }

        PlayerController controller = player.AddComponent<PlayerController>();
        controller.Mobile_Joy = joystick;
        controller.JoyObject = joystick.gameObject;
        controller.AcceleraTime = 0.1f;
        controller.DcceleraTime = 0.1f;
        controller.Movespeed = 4;
        controller.JumpingSpeed = 10;
        controller.FallMultiplier = 2;
        controller.LowMultiplier = 1;
        controller.RedYOffset = -0.5f;
        controller.RedXSize = 0.4f;
        controller.RedYSize = 0.2f;
        controller.GroundLayerMask = ground;
        controller.health = 1;
        controller.SwordState = true;
        controller.DeadUI = deadUI;
        controller.ADButton = adButton;
        controller.JumpDust = -0.5f;
        controller.VignetteLight = volume;
        PlayerClimb climb = player.AddComponent<PlayerClimb>();
        climb.GreenXOffset = climb.RedXOffset = 0.4f;
        climb.GreenYOffset = 0.3f;
        climb.RedYOffset = 0.8f;
        climb.GreenXSize = climb.GreenYSize = climb.RedXSize = climb.RedYSize = 0.2f;
        climb.MoveX = 0.6f;
        climb.MoveY = 0.8f;
        climb.WallCheckX = 0.5f;
        climb.ground = ground;

        // Make sets the parent before the position, so (0.5, -1) is a world position: half a unit
        // to the right of the player at (0, -1).
        GameObject hitbox = Make("Hitbox", 0.5f, -1, player.transform, active: false);
        Box(hitbox, 0.6f, 0.6f, true);
        Player_Hit hit = hitbox.AddComponent<Player_Hit>();
        hit.player = player;
        // The same impulse source is given to Clound's hitbox further down.
        hit.MyInpulse = impulse;

        foreach (string button in new[] { "Jump", "Attack", "Foot", "Axe", "Roll", "Change" })
        {
            JoySkic_Button joy = Make(button, 0, 0).AddComponent<JoySkic_Button>();
            joy.player = controller;
            // Each button has exactly one flag set, the one that matches its name.
            joy.isJump_Button = button == "Jump";
            joy.isAttack_Sword = button == "Attack";
            joy.isAttack_Foot = button == "Foot";
            joy.isAxe = button == "Axe";
            joy.isRoll = button == "Roll";
            joy.isChangeState = button == "Change";
        }
        // Get finds Foot only because the loop above made it.
        controller.FootButton = Get("Foot");

        GameObject platform = Make("Platform", 20, -0.5f, layer: GroundLayer);
        Box(platform, 4, 0.5f);
        OneWayPlatform oneWay = platform.AddComponent<OneWayPlatform>();
        oneWay.Playerbox = playerBox;
        // In the same way, the Jump button must exist before its JoySkic_Button is looked up here.
        oneWay.JoyButton = Get("Jump").GetComponent<JoySkic_Button>();
        oneWay.playerclimb = climb;
        oneWay.Player = player;

        // The enemy bar shared by the clones and the gun boss, and the sounds.
        Enemy_Hp enemyHp = Make("Enemy_Hp", 0, 0).AddComponent<Enemy_Hp>();
        GameObject enemyBar = Make("EnemyBar", 0, 0, enemyHp.transform, active: false);
        // One switched-off bar under Enemy_Hp is shared by the sickle clones and the gun boss.
        enemyHp.HP = enemyBar.AddComponent<Image>();
        Make("CheckPoint", -30, -1).AddComponent<CheckPoint>();
        Make("AudioManage", 0, 0).AddComponent<AudioSource>();
        // The AudioSource is added first, because the Awake of AudioManage looks it up on the same
        // object.
        AudioManage audio = Get("AudioManage").AddComponent<AudioManage>();
        // AudioManage matches these clip names when it is asked to play a sound.
        audio.RiotFX = Clips("RT1", "RT2", "RT3", "RT_Dash", "FT1", "FT2", "RT_Air1", "RT_Air2", "RT_Air3", "RT_Dash_Air", "FT_Air1", "FT_Air2");
        audio.SwordFX = Clips("SW1", "SW2", "SW3", "SW4", "SW5", "SW6");

        // The pool's prefabs.
        Prefab_Pool pool = Make("Prefab_Pool", 0, 0).AddComponent<Prefab_Pool>();
        pool.JumpDust = Prefab("JumpDust");
        pool.JumpDust.AddComponent<JumpDust_Prefab>();
        pool.Riot1VFX = HitFX("RiotFX1");
        pool.Riot2VFX = HitFX("RiotFX2");
        pool.Riot3VFX = HitFX("RiotFX3");
        pool.Sword1VFX = HitFX("SwordFX1");
        pool.Sword2VFX = HitFX("SwordFX2");
        pool.Sword3VFX = HitFX("SwordFX3");
        pool.AxeBlood_VFX = Prefab("AxeBlood");
        pool.AxeBlood_VFX.AddComponent<DarkThunDerPrefab>().AxeBloodVFX = true;
        pool.Sickle = Prefab("SickleClone");
        pool.Sickle.tag = "Enemy";
        pool.Sickle.layer = EnemyLayer;
        pool.Sickle.AddComponent<SpriteRenderer>();
        // This trigger is the Collider2D that GetFormPool_Sickle switches on or off for each
        // clone.
        Box(pool.Sickle, 1, 1.5f, true);
        Enemy_Sickle_prefab clone = pool.Sickle.AddComponent<Enemy_Sickle_prefab>();
        clone.activeTime = 2;
        clone.alphaSet = 1;
        clone.alphaMultiplier = 0.9f;
        clone.health = 0.3f;
        clone.enemy_bar = enemyBar;
        pool.Shadow = Prefab("RollShadow");
        pool.Shadow.AddComponent<SpriteRenderer>();
        RollShadow_Prefab shadow = pool.Shadow.AddComponent<RollShadow_Prefab>();
        shadow.activeTime = 0.2f;
        shadow.alphaSet = 1;
        shadow.alphaMultiplier = 0.85f;
        pool.Player_shoot = Prefab("Bullet");
        pool.Player_shoot.AddComponent<Rigidbody2D>();
        Box(pool.Player_shoot, 0.2f, 0.2f, true);
        BOOS_bullet bullet = pool.Player_shoot.AddComponent<BOOS_bullet>();
        // The bullet checks for ground around its own position, within a radius of 0.1.
        bullet.groundCheck = bullet.transform;
        bullet.groundCheckRadius = 0.1f;
        bullet.GroundLayerMask = ground;
        bullet.movespeed = 8;

        // The sickle boss and the objects its stages use.
        GameObject boss = Make("白发镰刀怪", -18, -0.5f, tag: "Enemy", layer: EnemyLayer);
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<Rigidbody2D>();
        Animator bossAnim = boss.AddComponent<Animator>();
        State(bossAnim, "idle", 1);
        // Twelve frames at 16 a second.
        State(bossAnim, "attack", 0.75f, new Animation_Sickle_Boos_Attack());
        foreach (string other in new[] { "run", "skill", "idle_hurt", "death" })
        {
            State(bossAnim, other, 1);
        }
        Enemy_Sickle sickle = boss.AddComponent<Enemy_Sickle>();
        // Box returns the collider, so the boss's 1 by 1.5 trigger is also stored as sickle.box.
        sickle.box = Box(boss, 1, 1.5f, true);
        sickle.Speed = 5;
        sickle.health = 1;
        sickle.AttackRange = 3;
        sickle.Flash_Speed = 20;
        sickle.Defend = 0.1f;
        sickle.Player = player.transform;
        sickle.isSkilling = true;
        // The check point is at y -1.4. With a radius of 0.2 it reaches down to -1.6, below the
        // ground's top at -1.5.
        sickle.groundCheck = Make("BossGroundCheck", -18, -1.4f, boss.transform).transform;
        sickle.groundCheckRadius = 0.2f;
        sickle.GroundLayerMask = ground;
        sickle.fallPos = new Vector3(-25, -0.5f, 0);
        sickle.Player_shadow = Make("PlayerShadow", -25, -1, active: false);
        sickle.Player_shadow.AddComponent<SpriteRenderer>();
        sickle.Evlote = Make("DangerZone", -25, -1.4f, active: false);
        sickle.Brige = Make("Bridge", -23, -1.5f);
        sickle.enemy_bar = Make("BossBar", 0, 0, active: false);
        sickle.HP = sickle.enemy_bar.AddComponent<Image>();
        sickle.DoubleCast_Prefab = Prefab("DoubleCast");
        Double_Cast cast = sickle.DoubleCast_Prefab.AddComponent<Double_Cast>();
        cast.groundCheck = cast.transform;
        cast.groundCheckRadius = 0.2f;
        // << binds tighter than |, so this mask is 256 | 512 = 768, covering the ground layer and
        // the player layer.
        cast.GroundLayerMask = ground | 1 << PlayerLayer;
        // SkillVFX is a child object, not a registered prefab. It starts switched off and has one
        // flash state.
        sickle.SkillVFX_Prefab = Make("SkillVFX", -18, -0.5f, boss.transform, active: false);
        State(sickle.SkillVFX_Prefab.AddComponent<Animator>(), "flash", 0.5f);
        sickle.OutLineMat = new Material { name = "OutLine" };
        // The boss keeps the portal's Animator, not the portal object.
        sickle.Protal = Make("Portal", -30, -1).AddComponent<Animator>();
        State(sickle.Protal, "closed", 1);

        // The gun boss: its arm turns toward the player and fires from the muzzle.
        GameObject gunBoss = Make("GunBoss", 40, 2, tag: "Enemy", layer: EnemyLayer);
        gunBoss.AddComponent<SpriteRenderer>();
        Box(gunBoss, 1, 2, true);
        State(gunBoss.AddComponent<Animator>(), "idle", 1);
        BOOS_Player gun = gunBoss.AddComponent<BOOS_Player>();
        gun.enemy_bar = enemyBar;
        gun.health = 1;
        gun.alphaSet = 1;
        gun.alphaMultiplier = 0.9f;
        gun.arm = Make("Arm", 40, 2.5f, gunBoss.transform);
        State(gun.arm.AddComponent<Animator>(), "idle", 1);
        BOOS_player_shoot aim = gun.arm.AddComponent<BOOS_player_shoot>();
        aim.Player = player.transform;
        // TS repeats the arm's own position, (40, 2.5).
        aim.TS = new Vector2(40, 2.5f);
        gun.arm.AddComponent<Gun_shoot>().A = true;
        // The pool's muzzle is set only here, after the pool was made. It sits half a unit to the
        // right of the arm, and GetFormPool_Player_shoot reads its position and rotation.
        pool.Player_shootPos = Make("Muzzle", 40.5f, 2.5f, gun.arm.transform).transform;

        // The red swordsman and his javelin.
        Make("红色剑士", 50, -1);
        GameObject javelin = Make("Javelin", 50.5f, -0.5f);
        javelin.AddComponent<PolygonCollider2D>().isTrigger = true;
        Throw_hit thrown = javelin.AddComponent<Throw_hit>();
        // The Rigidbody2D is added and stored as myRB in one step.
        thrown.myRB = javelin.AddComponent<Rigidbody2D>();
        thrown.isThrow = true;

        // The devil enemy.
        GameObject devil = Make("Devil", 60, -1, tag: "Enemy", layer: EnemyLayer);
        Animator devilAnim = devil.AddComponent<Animator>();
        State(devilAnim, "idle", 1);
        State(devilAnim, "attack", 1, new Animation_Devil_Enemy());
        // FSM.Update reads this animator's current clip every frame, so the animator must be set
        // and must have a state. A 1-second clip at 16 frames a second gives A = 1 / (1 / 16) = 16
        // frames.
        devil.AddComponent<FSM>().parameter = new Parameter { animator = devilAnim, health = 1 };

        // The pulsing light.
        GameObject light = Make("Light", 0, 5);
        // The light starts at intensity 0.5, the same value as the gradient's BackLight.
        light.AddComponent<Light2D>().intensity = 0.5f;
        AllLighting_Gradient gradient = light.AddComponent<AllLighting_Gradient>();
        gradient.Target = 1;
        gradient.BackLight = 0.5f;
        gradient.Speed = 0.05f;

        // The second playable character and its own controls.
        GameObject clound = Make("Clound", 30, -1, tag: "Player", layer: PlayerLayer);
        // Clound also carries the Player tag, but Get works by name, so commands still reach each
        // character separately.
        clound.AddComponent<SpriteRenderer>();
        clound.AddComponent<Rigidbody2D>();
        Box(clound, 0.5f, 1);
        Animator cloundAnim = clound.AddComponent<Animator>();
        State(cloundAnim, "idle", 0.5f, new Clound_Anim_idle { isidle = true });
        foreach (string other in new[] { "run", "Attack1", "Attack1_2", "Attack2", "Attack2_3", "Attack3", "JumpToAttack" })
        {
            State(cloundAnim, other, 0.5f);
        }
        State(cloundAnim, "AddAttack", 0.5f, new Clound_Anim_idle { isRunAttack = true });
        State(cloundAnim, "hurt1", 0.5f, new Clound_Anim_idle { isHurt = true });
        State(cloundAnim, "hurt2", 0.5f, new Clound_Anim_idle { isHurt = true });
        Joystick cloundJoystick = Make("CloundJoystick", 150, 150).AddComponent<Joystick>();
        cloundJoystick.radius = 50;
        Clound cloundScript = clound.AddComponent<Clound>();
        cloundScript.Mobile_Joy = cloundJoystick;
        cloundScript.AcceleraTime = 0.1f;
        cloundScript.DcceleraTime = 0.1f;
        cloundScript.Movespeed = 4;
        cloundScript.JumpingSpeed = 10;
        cloundScript.FallMultiplier = 2;
        cloundScript.JumpDust = -0.5f;
        cloundScript.RedYOffset = -0.5f;
        cloundScript.RedXSize = 0.4f;
        cloundScript.RedYSize = 0.2f;
        cloundScript.GroundLayerMask = ground;
        cloundScript.health = 1;
        JoySkic_Button cloundJump = Make("CloundJump", 0, 0).AddComponent<JoySkic_Button>();
        // One chained assignment sets both isClound and isJump_Button to true.
        cloundJump.isClound = cloundJump.isJump_Button = true;
        Make("CloundAttack", 0, 0).AddComponent<Clound_AttackState>();
        // The world position 30.5 is half a unit to the right of Clound, as with the player's
        // hitbox.
        GameObject cloundHitbox = Make("CloundHitbox", 30.5f, -1, clound.transform, active: false);
        Box(cloundHitbox, 0.6f, 0.6f, true);
        Clound_Hit cloundHit = cloundHitbox.AddComponent<Clound_Hit>();
        cloundHit.player = clound;
        cloundHit.MyInpulse = impulse;
    }

    private static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", int layer = 0, bool active = true)
    {
        // Tag and layer are set as the object is created. The defaults are Untagged and layer 0.
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        // The parent is set first and the position second, so the given position is a world
        // position whatever the parent is.
        go.transform.parent = parent;
        go.transform.position = new Vector2(x, y);
        // Switching off comes last, after the object is placed.
        go.SetActive(active);
        return go;
    }

    private static GameObject Prefab(string name)
    {
        // A prefab is a normal object at the origin, left active, and then handed to
        // Engine.Prefab.
        GameObject go = Make(name, 0, 0);
        Engine.Prefab(go);
        return go;
    }

    private static GameObject HitFX(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<HitFX_Prefab>();
        return go;
    }

    private static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        // No offset is set, so the box is centred on the object. It is returned for callers that
        // keep it.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    private static void State(Animator animator, string name, float length, params StateMachineBehaviour[] behaviours)
    {
        // Every clip runs at 16 frames a second, so a 0.5-second state has 8 frames. That is the
        // count FSM computes as length / (1 / frameRate).
        animator.AddState(name, new AnimationClip { name = name, length = length, frameRate = 16 }, behaviours);
    }

    private static AudioClip[] Clips(params string[] names)
    {
        // Only the names are set, and AudioManage looks clips up by these names.
        return System.Array.ConvertAll(names, n => new AudioClip { name = n });
    }
}
