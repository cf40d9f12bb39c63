using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using static HostBuilder;

/// <summary>
/// Builds main_game (the player against the computer) and main_game_pvp (two players on one
/// device): the characters with all their parts, the input, health bars, pause and end popups.
/// </summary>
public static class MatchScene
{
    public static void Build(bool pvp)
    {
        Add<Camera>(Child(null, "Main Camera")).gameObject.tag = "MainCamera";
        var damageText = Child(null, "DamageText");
        Add<DamageTextDrawer>(damageText, "hudTextHolder", Add<bl_HUDText>(Child(damageText, "Hits")),
            "hudTextHolderCrit", Add<bl_HUDText>(Child(damageText, "Crits")));

        var controller = Child(null, "GameController");
        var states = GameAssets.States;
        if (pvp)
        {
            Add<MainGameControllerPvp>(controller, "gameplayStates", states, "gameplayEventHub", GameAssets.EventHub);
        }
        else
        {
            Add<MainGameController>(controller, "gameplayStates", states, "gameplayEventHub", GameAssets.EventHub,
                "skinsConfig", GameAssets.Skins);
        }
        Add<GameplayStater>(controller, "gameplayStates", states, "startGameSound", GameAssets.Clip("start"),
            "startPanel", Text(null, "StartPanel", "Get ready!", false).gameObject);

        var first = Fighter(pvp ? "Player1" : "Player", CharacterIndentify.CharacterMask.Player1, -5f, true);
        Add<PlayerCharacterModelLoader>(first);
        var second = Fighter(pvp ? "Player2" : "Enemy",
            pvp ? CharacterIndentify.CharacterMask.Player2 : CharacterIndentify.CharacterMask.Undefined, 5f, pvp);
        second.GetComponent<CharacterModelLoader>().RandomSkin = true;
        if (!pvp)
        {
            Add<EnemyController>(second);
            var tree = Add<BehaviorTree>(second);
            tree.tasks.Add(new IsDead());
            tree.tasks.Add(new IsPlayerDead());
            tree.enabled = false;
            Add<EnemyDelayStart>(second, "gameplayStates", states, "bt", tree);
        }

        var inGameUI = Child(null, "InGameUI");
        if (pvp)
        {
            Input(inGameUI, "Player1Input", CharacterIndentify.CharacterMask.Player1, false);
            Input(inGameUI, "Player2Input", CharacterIndentify.CharacterMask.Player2, true);
            HealthBar(inGameUI, "Player1Health", CharacterIndentify.CharacterMask.Player1);
            HealthBar(inGameUI, "Player2Health", CharacterIndentify.CharacterMask.Player2);
        }
        else
        {
            Input(inGameUI, "PlayerInput", CharacterIndentify.CharacterMask.Player1, false);
            HealthBar(inGameUI, "PlayerHealth", CharacterIndentify.CharacterMask.Player1);
            HealthBar(inGameUI, "EnemyHealth", CharacterIndentify.CharacterMask.Undefined);
        }
        var pausePopup = Child(null, "PausePopup", false);
        var pause = Add<PauseGamePopup>(pausePopup);
        Button(inGameUI, "PauseButton", pause.Open);
        Button(pausePopup, "ContinueButton", pause.ContinueGame);
        Button(pausePopup, "MenuButton", pause.BackToMenu);

        var popup = Child(null, "EndPopup", false);
        if (pvp)
        {
            Add<GameplayEndPvp>(controller, "gameplayStates", states, "endGamePopup", popup,
                "victorySound", GameAssets.Clip("victory"), "defeatSound", GameAssets.Clip("defeat"),
                "winTitle1", Text(popup, "Player1Win", "Player 1 wins").gameObject,
                "defeatTitle1", Text(popup, "Player1Defeat", "Player 1 loses").gameObject,
                "winTitle2", Text(popup, "Player2Win", "Player 2 wins").gameObject,
                "defeatTitle2", Text(popup, "Player2Defeat", "Player 2 loses").gameObject,
                "rpReceivedText", Text(popup, "RP", string.Empty));
            var match = controller.GetComponent<MainGameControllerPvp>();
            Button(popup, "RetryButton", match.Retry);
            Button(popup, "MenuButton", match.BackToMenu);
        }
        else
        {
            var match = controller.GetComponent<MainGameController>();
            var end = Add<GameplayEnd>(controller, "gameplayStates", states, "inGameUI", inGameUI, "endGamePopup", popup,
                "victorySound", GameAssets.Clip("victory"), "defeatSound", GameAssets.Clip("defeat"),
                "winTitle", Text(popup, "WinTitle", "Victory").gameObject,
                "defeatTitle", Text(popup, "DefeatTitle", "Defeat").gameObject,
                "goldReceivedText", Text(popup, "Gold", string.Empty), "rpReceivedText", Text(popup, "RP", string.Empty),
                "retryButton", Button(popup, "RetryButton", match.Retry),
                "nextLevelButton", Button(popup, "NextLevelButton", match.NextLevel));
            Button(popup, "MenuButton", match.BackToMenu);
            var shareBonus = Child(popup, "ShareBonus");
            Button(shareBonus, "ShareButton", end.OneStepSharing);
            Set(end, "bonusShareGame", shareBonus);
            Set(end, "winGameEffect", Text(null, "WinEffect", "(fireworks)", false).gameObject);
        }
    }

    /// <summary>
    /// A fighter at z, facing the other side: its model loads under Model and it shoots along Arrow.
    /// </summary>
    private static GameObject Fighter(string name, CharacterIndentify.CharacterMask mask, float z, bool player)
    {
        var fighter = Child(null, name);
        fighter.transform.position = new Vector3(0f, 0f, z);
        fighter.transform.rotation = Quaternion.Euler(0f, z > 0f ? 180f : 0f, 0f);
        Add<CharacterIndentify>(fighter, "mask", mask);
        Add<Health>(fighter);
        Add<HitCollider>(fighter);
        Add<SphereCollider>(fighter, "radius", 0.5f);
        Add<CharacterMove>(fighter);
        var animations = Add<CharacterAnimations>(fighter);
        var arrow = Child(fighter, "Arrow");
        arrow.transform.localPosition = new Vector3(0f, 0f, 1f);
        Add<CharacterShooter>(fighter, "maxCooldownTime", 1.5f, "characterAnims", animations,
            "skillActiveClip", GameAssets.Clip("shoot"), "skillPrefab", GameAssets.SkillShotPrefab,
            "arrow", Add<SkillArrow>(arrow, "autoRotate", player, "limitAngle", 30f));
        Add<FlashSkill>(fighter, "maxCooldownTime", 10f, "flashSoundClip", GameAssets.Clip("flash"),
            "flashEffectPrefab", GameAssets.FlashEffectPrefab);
        Add<Character>(fighter, "deathSounds", new[] { GameAssets.Clip("death") }, "gameplayEventHub", GameAssets.EventHub);
        Add<HealthBarController>(fighter);
        Add<SlowEffectView>(fighter, "slowEffect", Text(fighter, "Slowed", "slowed", false).gameObject);
        Add<CharacterModelLoader>(fighter, "skinsConfig", GameAssets.Skins, "container", Child(fighter, "Model").transform);
        if (player)
        {
            Add<Player>(fighter, "skinsConfig", GameAssets.Skins);
        }
        return fighter;
    }

    private static void Input(GameObject parent, string name, CharacterIndentify.CharacterMask mask, bool inverse)
    {
        var inputObject = Child(parent, name);
        var input = Add<PlayerInput>(inputObject, "gameplayStates", GameAssets.States, "characterMask", mask,
            "inverseMoveControl", inverse, "skillShotImage", Image(inputObject, "ShotIcon", null));
        Set(input, "shotSkillButton", SkillButton(inputObject, "ShootButton", input.InputShoot));
        Set(input, "flashSkillButton", SkillButton(inputObject, "FlashButton", input.InputFlash));
        var joystick = Child(inputObject, "Joystick");
        Add<MoveInput>(joystick, "joystick", Add<TCKJoystick>(joystick));
    }

    private static SkillButton SkillButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Button(parent, name, onClick).gameObject;
        return Add<SkillButton>(button, "countDownImage", Image(button, "Cooldown", null));
    }

    private static void HealthBar(GameObject parent, string name, CharacterIndentify.CharacterMask mask)
    {
        var bar = Child(parent, name);
        Add<HealthbarViewer>(bar, "fillImage", Add<Image>(bar, "sprite", Sprite("health bar")));
        Add<CharacterIndentify>(bar, "mask", mask);
    }
}
