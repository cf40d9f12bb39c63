using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static HostBuilder;

/// <summary>
/// The assets that every scene shares, made once: the configs read from src/Data, the
/// ScriptableObject states and event hub, the prefabs, and blank placeholders for missing art and
/// sound, named after their entry.
/// </summary>
public static class GameAssets
{
    public static ItemInfoConfig Items;
    public static SkinsConfig Skins;
    public static RanksConfig Ranks;
    public static GamePlayStates States;
    public static GamePlayEventHub EventHub;

    public static GameObject ShopItemPrefab;
    public static GameObject SkinSlotPrefab;
    public static GameObject SkillShotPrefab;
    public static GameObject HitEffectPrefab;
    public static GameObject FlashEffectPrefab;

    private static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public static AudioClip Clip(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            clip = new AudioClip { name = name };
            clips[name] = clip;
        }
        return clip;
    }

    public static void Make()
    {
        clips.Clear();
        Items = Load<ItemInfoConfig>("items.json");
        foreach (var item in Items.configs)
        {
            item.itemSprite = Sprite(item.itemName);
        }
        Ranks = Load<RanksConfig>("ranks.json");
        foreach (var rank in Ranks.rankDataList)
        {
            rank.rankSprite = Sprite(rank.rankName);
        }
        States = ScriptableObject.CreateInstance<GamePlayStates>();
        EventHub = ScriptableObject.CreateInstance<GamePlayEventHub>();

        HitEffectPrefab = MakeEffect("HitEffect");
        FlashEffectPrefab = MakeEffect("FlashEffect");
        SkillShotPrefab = MakeSkillShot("SkillShot");
        ShopItemPrefab = MakeShopItem();
        SkinSlotPrefab = MakeSkinSlot();

        Skins = Load<SkinsConfig>("skins.json");
        foreach (var skin in Skins.skinList)
        {
            skin.hudSprite = Sprite(skin.skinName);
            skin.skillShotSprite = Sprite(skin.skinName + " shot");
            skin.modelPrefab = MakeModel(skin);
        }
    }

    private static T Load<T>(string file) where T : ScriptableObject, new()
    {
        var config = ScriptableObject.CreateInstance<T>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", file)), config);
        return config;
    }

    private static GameObject MakeEffect(string name)
    {
        var prefab = Engine.MakePrefab(name);
        Add<ParticleSystem>(prefab);
        Add<Animation>(prefab);
        Add<PlayAnimWhenEnable>(prefab);
        Add<SelfDestroy>(prefab, "timeAlive", 1f);
        return prefab;
    }

    private static GameObject MakeSkillShot(string name)
    {
        var prefab = Engine.MakePrefab(name);
        Add<CharacterIndentify>(prefab);
        Add<Damage>(prefab);
        Add<DamageExecuter>(prefab, "hitSound", Clip("hit"), "hitEffect", HitEffectPrefab.GetComponent<ParticleSystem>());
        Add<DamageExecutedDestroyer>(prefab, "needPool", true);
        Add<ForwardMove>(prefab);
        Add<SelfDestroy>(prefab, "timeAlive", 2f);
        Add<SphereCollider>(prefab, "radius", 0.3f, "isTrigger", true);
        return prefab;
    }

    private static GameObject MakeShopItem()
    {
        var prefab = Engine.MakePrefab("ShopItem");
        var icon = Add<Image>(prefab);
        var cantBuy = Image(prefab, "CantBuy", Sprite("cant buy"));
        Add<ShopItem>(prefab, "iconImage", icon, "costText", Text(prefab, "Cost", string.Empty));
        Add<ColorSwapSelectable>(prefab, "targetImage", icon, "selectedColor", Color.green, "nonSelectedColor", Color.white);
        Add<ShopItemCanBuyView>(prefab, "targetImage", cantBuy);
        var select = Add<ShopItemSelfSelect>(prefab);
        Add<Button>(prefab).onClick.AddListener(select.SelfSelect);
        return prefab;
    }

    private static GameObject MakeSkinSlot()
    {
        var prefab = Engine.MakePrefab("SkinSlot");
        var costView = Child(prefab, "CostView");
        Add<SkinSlotItem>(prefab,
            "skinImage", Add<Image>(prefab),
            "skinNameText", Text(prefab, "Name", string.Empty),
            "skinDescriptionText", Text(prefab, "Description", string.Empty),
            "lockedMask", Text(prefab, "Locked", "Locked").gameObject,
            "costView", costView,
            "costText", Text(costView, "Cost", string.Empty));
        return prefab;
    }

    /// <summary>
    /// A skin's model is an object with an Animation; the special skin's model also carries its own
    /// projectile, attack and death clips and ZedShadow.
    /// </summary>
    private static GameObject MakeModel(SkinData skin)
    {
        var model = Engine.MakePrefab(skin.skinName + " model");
        Add<Animation>(model);
        if (skin.key == "3")
        {
            var star = MakeSkillShot("StarShot");
            var spinner = Child(star, "Star");
            Add<SurikenRotation>(spinner, "suriken", spinner.transform);
            Add<SpecialSkillShotChange>(model, "skillShot", star);
            Add<SpecialCharacterAttackClips>(model,
                "animationClipNames", new[] { "Throw1", "Throw2" },
                "additionAudioClips", new[] { Clip("ninja shout") });
            Add<SpecialCharacterDeathClips>(model, "deathAudioClips", new[] { Clip("ninja death") });
            Add<ZedShadow>(model);
        }
        return model;
    }
}
