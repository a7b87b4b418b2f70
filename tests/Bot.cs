using System;
using System.Linq;
using UnityEngine;

/// <summary>A player who taps the side of an enemy as soon as it is in reach, or the side of each arrow in a boss wave.</summary>
public static class Bot
{
    /// <summary>Plays frames until the condition holds or the seconds run out; true when it held.</summary>
    public static bool FightUntil(Func<bool> done, float seconds = 60, bool strike = true)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (done()) return true;
            var player = global::Player.Instance;
            if (strike && player && player.enabled && player.state == global::Player.PlayerState.Idle)
            {
                var near = UnityEngine.Object.FindObjectsOfType<EnemyBase>()
                    .Where(e => e.state != EnemyBase.EnemyBaseState.Dead && EnemyManager.DistanceToPlayer(e) < player.AttackRange - 0.2f)
                    .OrderBy(EnemyManager.DistanceToPlayer).FirstOrDefault();
                if (near != null) { Host.Tap(near.Side < 0); continue; }
            }
            Engine.Frame();
        }
        return done();
    }
}

public static class BossBot
{
    /// <summary>Taps the next arrow of the running wave (the wrong side when fail is set) once the time bar passes the given fill.</summary>
    public static bool TapNextArrow(bool fail = false, float atFill = 0)
    {
        var wave = UnityEngine.Object.FindObjectOfType<WaveUI>();
        var next = wave?.waveButtons.FirstOrDefault(b => b && b.Type == WaveButton.WaveButtonType.None);
        var bar = UnityEngine.Object.FindObjectOfType<UnityEngine.UI.Slider>();
        if (next == null || wave.transform.localScale.x < 1 || bar.value < atFill || bar.value >= 0.99f) return false;
        Host.Tap((next.Side < 0) != fail);
        return true;
    }

    /// <summary>Completes every arrow wave that comes until the condition holds.</summary>
    public static bool WinWavesUntil(Func<bool> done, float seconds = 120)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (done()) return true;
            if (!TapNextArrow()) Engine.Frame();
        }
        return done();
    }
}
