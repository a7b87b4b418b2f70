// The host's part: the pieces that the fight scenes share (player, enemies, camera, dialogs, bosses, arrow waves).
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static class Fight
{
    public static Player Player(int hearts, GameObject heartParent)
    {
        var go = Go("Player");
        go.transform.position = new Vector3(0, 5, 0);
        var ske = Add<SkeletonAnimation>(go, "skeletonData", Art.Player());
        Add<PlayerAnimation>(go, "AttackEventName", "hit");
        var icons = Enumerable.Range(1, hearts).Select(i => Image("heart" + i, heartParent).gameObject).ToList();
        Add<BossPlayer>(go, "heartIcons", icons, "AttackEvent", "hit").enabled = false;
        Add<MeleeWeaponTrail>(go);
        Add<PlayerWeaponTrail>(go, "baseTransfrom", Go("trailBase", go).transform, "tipTransfrom", Go("trailTip", go).transform, "skeAni", ske, "Use", true);
        return Add<Player>(go, "DefaultAttackRange", 7f, "attackTarget", Go("attackTarget").transform, "shadowGo", Go("playerShadow"),
            "shadowFollowBone", "body", "hipTmp", Go("hipTmp").transform);
    }

    public static EnemyManager Enemies()
    {
        var go = Go("EnemyManager");
        return Add<EnemyManager>(go, "enemyD1Prefab", Enemy<Enemy01>("Enemy01", 1),
            "enemyD2Prefab", Enemy<Enemy02>("Enemy02", 2, "BeHitName", "behit"),
            "enemyD3Prefab", Enemy<Enemy03>("Enemy03", 2, "BeHitName", "behit", "AppearName", "appear", "AttackPlayerEvent", "attack_player"));
    }

    static GameObject Enemy<T>(string name, int health, params object[] fields) where T : EnemyBase
    {
        var go = Engine.Prefab(name);
        var ske = Add<SkeletonAnimation>(go, "skeletonData", Art.Enemy());
        var enemy = Add<T>(go, "cricleMark", Go("cricleMark", go, false), "skeAni", ske, "RunName01", "run", "RunName02", "run_fast",
            "IdleName", "idle", "AttackNames", new List<string> { "attack" }, "DeadNames", new List<string> { "dead" },
            "shadowGo", Go("shadow", go), "hipBone", "hip", "markSprite", Add<SpriteRenderer>(Go("markSprite", go)),
            "bloodHitParticleLeft", Go("bloodLeft", go, false), "bloodHitParticleRight", Go("bloodRight", go, false), "Health", health);
        Add<T>(go, fields);
        return go;
    }

    public static void Camera()
    {
        var go = Go("CameraFollow");
        Add<ProCamera2D>(go);
        Add<ProCamera2DParallax>(go);
        Add<CameraFollow>(go, "recoveryShakeCam", Add<ProCamera2DShake>(Go("recoveryShake", go)), "deadShakeCam", Add<ProCamera2DShake>(Go("deadShake", go)));
        Add<ProCamManager>(go);
        Add<InputManager>(Go("InputManager"));
    }

    public static ContinueDialog Continue(GameObject canvas)
    {
        var go = Go("ContinueDialog", canvas, false);
        return Add<ContinueDialog>(go, "coinButton", Button("continueCoinButton", go), "videoButton", Button("continueVideoButton", go),
            "noThanksButton", Button("noThanksButton", go), "priceText", Text("priceText", go), "Price", 100, "MaxUse", 1);
    }

    public static PauseDialog Pause(GameObject canvas, UnityEngine.Events.UnityAction replay)
    {
        var go = Go("PauseDialog", canvas, false);
        if (replay != null) Button("replayButton", go, replay);
        return Add<PauseDialog>(go, "resumeButton", Button("resumeButton", go), "homeButton", Button("homeButton", go), "content", go.transform);
    }

    public static List<BossController> Bosses(GameObject bossUI)
    {
        return new[] { true, false }.Select((first, i) =>
        {
            var go = Go("Boss" + (i + 1), null, false);
            go.transform.position = new Vector3(6, -2.29f, 0);
            Add<SkeletonAnimation>(go, "skeletonData", Art.Boss());
            var bar = Go("healthBar" + (i + 1), bossUI, false);
            return Add<BossController>(go, "liveAvatar", Sprite("boss" + (i + 1) + "Live"), "deadAvatar", Sprite("boss" + (i + 1) + "Dead"),
                "avatarImage", Image("bossAvatar" + (i + 1), bossUI, false),
                "NormalAttacks", new List<string> { "boss_attack_1", "boss_attack_2" }, "EndAttack", "boss_attack_end",
                "Deads", new List<string> { "boss_dead" }, "BeHits", new List<string> { "boss_behit" }, "Appear", "boss_appear",
                "Standing", "boss_idle", "AttackEvent", "boss_hit", "AppearEvent", "appear", "KillEvent", "kill", "Distance", 6f,
                "healthImage", Image("health", bar), "healthBarGo", bar, "IsBoss1", first);
        }).ToList();
    }

    public static WaveUI Waves(GameObject canvas)
    {
        var go = Go("WaveUI", canvas);
        var wave = ScriptableObject.CreateInstance<BWave>();
        wave.MinNumber = 3;
        wave.MaxNumber = 5;
        GameObject Arrow(string name, int side)
        {
            var arrow = Engine.Prefab(name);
            Add<Image>(arrow);
            Add<WaveButton>(arrow, "Side", side, "normalSprite", Sprite(name), "correctSprite", Sprite(name + "Correct"), "failSprite", Sprite(name + "Fail"));
            return arrow;
        }
        GameObject left = Arrow("arrowLeft", -1), right = Arrow("arrowRight", 1);
        return Add<WaveUI>(go, "bWaveTest", wave, "leftNormalButtonPrefab", left, "rightNormalButtonPrefab", right,
            "leftReverseButtonPrefab", left, "rightReverseButtonPrefab", right, "leftDisableButtonPrefab", left, "rightDisableButtonPrefab", right,
            "content", Go("arrows", go).transform, "slider", Add<Slider>(Go("timeBar", go)), "Speed", 0.25f);
    }

    public static PerfectController Perfect(GameObject canvas)
    {
        var go = Go("PerfectController", canvas);
        var number = Add<StageNumber>(Go("StageNumber", go), "numbers", Enumerable.Range(0, 10).Select(i => Sprite("digit" + i)).ToList(),
            "numberOne", Image("numberOne", go), "numberTwo", Image("numberTwo", go));
        return Add<PerfectController>(go, "stageNumber", number);
    }

    public static Spine.Unity.SkeletonGraphic Ready(GameObject canvas)
    {
        var ready = Add<SkeletonGraphic>(Go("Ready", canvas), "skeletonData", Art.Ready(), "freeze", true);
        ready.AnimationState.SetAnimation(0, "ready", false);
        return ready;
    }
}
