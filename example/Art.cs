// The host's part: the placeholder skeletons. For each animation that the game data and the scenes name,
// a duration in seconds and its events (name, time).
using Spine;

public static class Art
{
    public static SkeletonData Player()
    {
        var data = new SkeletonData { DefaultDuration = 1 };
        foreach (var attack in new[] { "attack_1", "attack_2", "attack_up", "attack_down" }) data.Add(attack, 0.3f, "hit", "0.1");
        foreach (var attack in new[] { "boss_attack_1", "boss_attack_2", "boss_attack_3" }) data.Add(attack, 0.6f, "hit", "0.3");
        data.Add("behit", 0.4f).Add("dead_1", 1).Add("dead_2", 1);
        for (int i = 0; i < 5; i++) data.Add("idle_" + i, 1);
        return data;
    }

    public static SkeletonData Enemy() => new SkeletonData().Add("run", 0.6f).Add("run_fast", 0.5f).Add("idle", 1).Add("attack", 0.5f)
        .Add("dead", 1).Add("behit", 0.6f).Add("appear", 1.2f, "attack_player", "1.0");

    public static SkeletonData Boss() => new SkeletonData().Add("boss_appear", 1.5f).Add("boss_idle", 1)
        .Add("boss_attack_1", 1, "boss_hit", "0.5").Add("boss_attack_2", 1, "boss_hit", "0.5")
        .Add("boss_attack_end", 1.2f, "boss_hit", "0.5", "kill", "0.8").Add("boss_behit", 0.4f).Add("boss_dead", 1.5f);

    public static SkeletonData Ready() => new SkeletonData().Add("ready", 1);
}
