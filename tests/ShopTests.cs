/*
 * Drives the shop through its buttons and checks coins, locks, equipped items, previews and what
 * survives a relaunch. OpenShop launches fresh and marks the first shop visit as done so the shop
 * button opens Shop rather than ShopTutorial. It then sets the coin balance and waits for the
 * items to appear. Buttons that repeat once per item are addressed as name#n, picking the nth
 * match. The last test covers the tutorial path that OpenShop skips.
 */
using System.Linq;
using Facebook.Unity;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop: the Shop and ShopTutorial scenes, as the menu's shop button opens them.</summary>
public class ShopTests
{
    static bool Shown(string name) => Play.Find<Transform>(name) != null;
    /// <summary>
    /// Splits "name#n" into a name and a 1-based index: "weaponStateButton#3" gives the name
    /// weaponStateButton and ElementAt(2); with no '#' the first match is used. Matches come in
    /// FindObjectsOfType order, and the result is the sprite name of the button's Image.
    /// </summary>
    static string Sprite(string button) => Object.FindObjectsOfType<Button>().Where(b => b.name == button.Split('#')[0])
        .ElementAt(button.Contains('#') ? int.Parse(button.Split('#')[1]) - 1 : 0).GetComponent<Image>().sprite.name;
    /// <summary>
    /// The animation on track 0 of the shop's preview skeleton, which follows the weapon being
    /// looked at.
    /// </summary>
    static string Preview() => Play.Find<SkeletonAnimation>("ShopPlayer").AnimationState.GetCurrent(0).Animation.Name;

    static void OpenShop(int coins)
    {
        Play.Launch();
        // Without this mark, the shop button leads to ShopTutorial, as the last test shows.
        TutorialController.Instance.SetTutorial(TutorialController.FirstShopButton);
        GameInfo.COIN.Value = coins;
        Host.Click("shopButton");
        Assert.Equal("Shop", Engine.ActiveScene);
        // A short wait lets the shop build its item rows before they are counted or clicked.
        Host.Wait(0.1f);
    }

    [Fact]
    public void ALockedWeaponIsPreviewedThenBoughtEquippedAndKept()
    {
        OpenShop(1000);
        Assert.Equal(5, Object.FindObjectsOfType<WeaponUIItem>().Length);
        Assert.Equal("Range +1", Object.FindObjectsOfType<Text>().Where(t => t.name == "weaponRange").ElementAt(2).text);
        Assert.Equal("stateLocked", Sprite("weaponStateButton#3"));
        Host.Click("weaponStateButton#3");
        Assert.True(Shown("BuyYesNoDialog"));
        Assert.Equal("300", Play.Text("priceText"));
        Assert.Equal("idle_2", Preview());
        // Cancelling must put the preview back to the equipped weapon's idle and leave the weapon
        // locked.
        Host.Click("cancelButton");
        Assert.Equal("idle_0", Preview());
        Assert.True(WeaponManager.Instance.weapons[2].IsLock);

        Host.Click("weaponStateButton#3");
        Host.Click("buyButton");
        // 1000 coins minus the 300 price leaves 700. The bought weapon is equipped, so weapon 0's
        // button drops to stateUnlocked.
        Assert.Equal(700, GameInfo.COIN.Value);
        Assert.Equal("2", WeaponManager.Instance.CurrentWeapon.ID);
        Assert.Equal("stateEquipped", Sprite("weaponStateButton#3"));
        Assert.Equal("stateUnlocked", Sprite("weaponStateButton"));
        Assert.Contains("ITEM_Weapon_Weapon2 1", FB.Logged);

        // IsNew is cleared before the launch so GamePlay starts as for a returning player. The
        // bought weapon must carry over into the player's range, idle animation and trail.
        Play.Relaunch("GamePlay", () => GameInfo.IsNew.Value = false);
        Assert.False(WeaponManager.Instance.weapons[2].IsLock);
        Assert.Equal(8, global::Player.Instance.AttackRange);
        Assert.Equal("idle_2", Play.Find<SkeletonAnimation>("Player").AnimationState.GetCurrent(0).Animation.Name);
        Host.Wait(0.1f);
        Assert.True(Play.Find<MeleeWeaponTrail>("Player").Emit);
    }

    [Fact]
    public void ABoughtSkinIsWornInTheShopAndInTheGame()
    {
        OpenShop(600);
        Host.Click("skinTabButton");
        Host.Wait(0.1f);
        Assert.Equal(3, Object.FindObjectsOfType<SkinUIItem>().Length);
        Host.Click("skinStateButton#3");
        Host.Click("buyButton");
        // 600 coins pay for the third skin, leaving 100.
        Assert.Equal(100, GameInfo.COIN.Value);
        Assert.Equal("samurai", Play.Find<SkeletonAnimation>("ShopPlayer").Skeleton.Skin.Name);
        Assert.Equal("stateEquipped", Sprite("skinStateButton#3"));
        // Tapping the first skin's icon equips the default skin; the third icon then puts the
        // samurai skin back before play starts.
        Host.Click("skinIconButton");
        Assert.Equal("default", SkinManager.Instance.CurrentSkin.SkinName);
        Host.Click("skinIconButton#3");
        Host.Click("backButton");
        Host.Click("endlessButton");
        Host.Wait(0.1f);
        Assert.Equal("samurai", Play.Find<SkeletonAnimation>("Player").Skeleton.Skin.Name);
    }

    [Fact]
    public void SkillsAreBoughtAndUpgradedToTheMaxOnlyWhenUnlockedAndPaid()
    {
        OpenShop(390);
        Host.Click("skillBuyButton");
        // Buying the shield takes 50 (390 to 340). The two upgrades take 300 more, leaving 40 at
        // level 3, its maximum.
        Assert.Equal(340, GameInfo.COIN.Value);
        Assert.Equal("1", Play.Text("skillNumber"));
        Host.Click("skillUpgradeButton");
        Host.Click("skillUpgradeButton");
        Assert.Equal(40, GameInfo.COIN.Value);
        Assert.Equal("Shield (l.v 3)", Play.Text("skillName"));
        Assert.Equal("Max Level", Object.FindObjectsOfType<Text>().First(t => t.name == "label").text);
        // Host.Click returns false when the button does not act: here the upgrade is at max level
        // and the second skill is still locked.
        Assert.False(Host.Click("skillUpgradeButton"));
        Assert.False(Host.Click("skillBuyButton#2"));
        Assert.Equal("(Requip level 5 to unlock)", Object.FindObjectsOfType<Text>().Where(t => t.name == "skillLock").ElementAt(1).text);
        // With 40 coins left the buy must fail, so the balance and the skill count stay as they
        // were.
        Host.Click("skillBuyButton");
        Assert.Equal(40, GameInfo.COIN.Value);
        Assert.Equal(1, SkillManager.Instance.skills[0].Number);
    }

    [Fact]
    public void TooFewCoinsOfferTheCoinsTabOrOneVideoWorthFifteenCoins()
    {
        OpenShop(10);
        Host.Click("skinTabButton");
        Host.Click("weaponTabButton");
        Host.Click("weaponStateButton#2");
        Assert.True(Shown("CheckMoneyDialog"));
        // Buy gold switches to the coins tab and hides the weapon tab.
        Host.Click("buyGoldButton");
        Assert.True(Shown("coinTab"));
        Assert.False(Shown("weaponTab"));

        Host.Click("weaponTabButton");
        Host.Click("weaponStateButton#2");
        // The watched video pays 15 coins after the wait, so 10 plus 15 gives 25. Closing the
        // dialog afterwards pays nothing.
        Host.Click("viewRewardButton");
        Host.Wait(1.5f);
        Assert.Equal(25, GameInfo.COIN.Value);
        Host.Click("weaponStateButton#2");
        Host.Click("closeButton");
        Assert.False(Shown("CheckMoneyDialog"));
        Assert.Equal(25, GameInfo.COIN.Value);
    }

    [Fact]
    public void TheCoinsTabPaysForAVideoAndOnlyForPaidPacks()
    {
        OpenShop(0);
        Host.Click("coinTabButton");
        // A video closed early gives no reward; only a full view pays 15.
        GoogleMobileAds.Api.RewardBasedVideoAd.CloseEarly = true;
        Host.Click("videoCoinButton");
        Host.Wait(1.5f);
        Assert.Equal(0, GameInfo.COIN.Value);
        GoogleMobileAds.Api.RewardBasedVideoAd.CloseEarly = false;
        Host.Click("videoCoinButton");
        Host.Wait(1.5f);
        Assert.Equal(15, GameInfo.COIN.Value);
        Host.Click("coinPack1");
        Assert.Equal(15, GameInfo.COIN.Value);
        // Pack 1 without payment adds nothing. With payment, pack 2 adds 1200 (15 to 1215) and
        // logs a purchase event.
        UnityPurchasing.PayNextPurchase = true;
        Host.Click("coinPack2");
        Assert.Equal(1215, GameInfo.COIN.Value);
        Assert.Contains(FB.Logged, l => l.StartsWith("purchase") && l.Contains("coin_pack_2"));
    }

    [Fact]
    public void TheShopTutorialClosesOnlyByBuyingItsSkinAndThenTheMenuOpensTheShop()
    {
        Play.Launch();
        Host.Click("shopButton");
        Assert.Equal("ShopTutorial", Engine.ActiveScene);
        Host.Wait(0.1f);
        // In the tutorial only buying closes the dialog: cancel leaves it up, and the buy marks
        // the tutorial done and equips ninja.
        Host.Click("skinStateButton");
        Assert.True(Shown("BuyYesNoDialog"));
        Host.Click("cancelButton");
        Assert.True(Shown("BuyYesNoDialog"));
        Host.Click("buyButton");
        Assert.False(Shown("BuyYesNoDialog"));
        Assert.True(TutorialController.Instance.IsTutorialed(TutorialController.FirstShopButton));
        Assert.Equal("ninja", SkinManager.Instance.CurrentSkin.SkinName);

        int loads = Engine.Log.Count(l => l == "[scene] MainMenu");
        var back = Play.Find<Button>("backButton");
        // Two back clicks within one frame must load MainMenu only once.
        back.Click();
        back.Click();
        Engine.Frame();
        Assert.Equal(loads + 1, Engine.Log.Count(l => l == "[scene] MainMenu"));
        Host.Click("shopButton");
        // With the tutorial done, the same button now opens the full shop.
        Assert.Equal("Shop", Engine.ActiveScene);
    }
}
