// The host's part: the manager prefabs under Resources/Managers that RunTimeLoader instantiates at launch.
using System.Collections.Generic;
using System.Linq;
using DevOne.ADS;
using DevOne.LocalAnalytic;
using UnityEngine;
using static Make;

public static class Managers
{
    public static List<Object> Build()
    {
        var prefabs = new List<GameObject>();
        GameObject P(string name) { var go = Engine.Prefab(name); prefabs.Add(go); return go; }

        Add<MoreGameController>(P("MoreGameController"));
        Add<LocalAnalytic>(P("LocalAnalytic"));
        Add<SceneCountManager>(P("SceneCountManager"));
        Add<TutorialController>(P("TutorialController"));

        var sound = P("SoundManager");
        var source = new object[] { "playOneShotAudio", Add<AudioSource>(Go("playOneShotAudio", sound)), "backgroundAudio", Add<AudioSource>(Go("backgroundAudio", sound)) };
        var clips = new List<object>(source);
        foreach (var f in typeof(SoundManager).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
        {
            if (f.FieldType == typeof(AudioClip)) clips.AddRange(new object[] { f.Name, Clip(f.Name) });
            if (f.FieldType == typeof(List<AudioClip>)) clips.AddRange(new object[] { f.Name, new List<AudioClip> { Clip(f.Name + "_1"), Clip(f.Name + "_2") } });
        }
        Add<SoundManager>(sound, clips.ToArray());

        var ads = P("AdsManager");
        var admob = Go("admobAdsGo", ads);
        Add<AdmobAdsController>(admob, "androidFullID", "full", "androidRewardID", "reward");
        var unity = Go("unityAdsGo", ads);
        Add<UnityAdsController>(unity);
        Add<AdsManager>(ads, "admobAdsGo", admob, "unityAdsGo", unity);

        Add<FacebookController>(P("FacebookController"));
        Add<OneSignController>(P("OneSignController"));
        Add<AnalyticsController>(P("AnalyticsController"), "RemoteKeys", new List<string> { "MoreGame" });
        Add<WeaponManager>(P("WeaponManager"), "weapons", Load<WeaponInfo>("Weapons/Weapon", 0, 5));
        Add<SkinManager>(P("SkinManager"), "skins", Load<SkinInfo>("Skins/Skin", 0, 3));
        Add<SkillManager>(P("SkillManager"), "skills", Load<SkillInfo>("Skills/Skill", 0, 3));
        Add<InAppController>(P("InAppController"), "packs", Load<InAppItemInfo>("InApp/Pack", 1, 4),
            "salePacks", Load<InAppItemInfo>("InApp/SalePack0", 1, 3));
        return prefabs.Cast<Object>().ToList();
    }

    static List<T> Load<T>(string path, int first, int count) where T : Object =>
        Enumerable.Range(first, count).Select(i => Resources.Load<T>(path + i)).ToList();
}
