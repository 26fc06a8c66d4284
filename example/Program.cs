// The start: the engine's part of the game and no more. It makes the game's data assets, blank
// named placeholder sprites and clips, the prefabs and the build list (scene 0 menu, 1 game,
// 2 lose, 3 win), each scene built in code as the scene would hold it; then it runs the console host.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Game
{
    public static CardInfo Villager, Guard, Tree, Wood, Plank, Meat, Berry, Play, PlayAgain;
    public static PortalCardInfo PortalI, PortalII;
    public static MovementCardInfo Rat;
    static CardRecepies recipes;
    static DifficultySettings difficulty;
    static List<Sprite> backgrounds;
    static Card cardPrefab;
    static EnemyCard enemyPrefab;
    static GameObject recipeRow, recipeItem;

    public static void Main()
    {
        Setup();
        Host.Load(0);
        Host.Run(Console.In);
    }

    public static void Setup()
    {
        backgrounds = Enum.GetNames(typeof(CardType)).Select(Named<Sprite>).ToList();
        Villager = Info<CardInfo>("Villager", CardType.Player, 5, 1);
        Guard = Info<CardInfo>("Guard", CardType.Player, 5, 2).Set("OtherSide", Villager);
        Villager.Set("OtherSide", Guard);
        Tree = Info<CardInfo>("Tree", CardType.BonusCard);
        Wood = Info<CardInfo>("Wood", CardType.BonusCard);
        Plank = Info<CardInfo>("Plank", CardType.BonusCard);
        Meat = Info<CardInfo>("Meat", CardType.BonusCard);
        foreach (var own in new[] { Tree, Wood, Plank, Meat }) own.Set("OtherSide", own);
        Berry = Info<CardInfo>("Berry", CardType.BonusCard);
        Play = Info<CardInfo>("Play", CardType.BonusCard, movable: false);
        PlayAgain = Info<CardInfo>("Play again", CardType.BonusCard, movable: false);
        PortalII = Portal("Portal II", Plank, 1, null);
        PortalI = Portal("Portal I", Wood, 2, PortalII);
        Rat = Info<MovementCardInfo>("Rat", CardType.BonusCard, 2, 1);
        Rat.MovementInfo.Speed = 2;
        Rat.deathSound = "RatDeath";

        recipes = ScriptableObject.CreateInstance<CardRecepies>();
        recipes.Recipes.Add(Recipe(new[] { Tree, Villager }, new[] { Wood, Wood }));
        recipes.Recipes.Add(Recipe(new[] { Wood, Wood }, new[] { Plank }));
        difficulty = new DifficultySettings();
        difficulty.EnemyCardInfoPresets.Add(new EnemyCardInfoPresets
        {
            EnemyCardInfos = { Rat },
            TimePerSpawn_DifCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2)),
            BaseTimePerSpawn = 10,
        });

        cardPrefab = BuildCard<Card>(GameObject.Prefab("Card"));
        enemyPrefab = BuildCard<EnemyCard>(GameObject.Prefab("Enemy"));
        var fight = enemyPrefab.gameObject.Child("Fight", typeof(Slider));
        fight.transform.localPosition = new Vector3(0, 0.9f, 0);
        fight.SetActive(false);
        enemyPrefab.slider = fight.GetComponent<Slider>();
        enemyPrefab.SpawnOnDeath = Meat;
        enemyPrefab.gameObject.AddComponent<PeriodicMovement>().Set("RB2", enemyPrefab.GetComponent<Rigidbody2D>());

        recipeItem = GameObject.Prefab("RecipeItem", typeof(RectTransform), typeof(InitCard));
        recipeItem.GetComponent<InitCard>().Set("name", Add<TextMeshProUGUI>(recipeItem, "Name", 0, 0.4f))
            .Set("amount", Add<TextMeshProUGUI>(recipeItem, "Amount", 0, -0.4f)).Set("image", Add<Image>(recipeItem, "Image", 0, 0));
        recipeRow = GameObject.Prefab("RecipeRow", typeof(RectTransform), typeof(InsantiateRecipes));
        recipeRow.GetComponent<InsantiateRecipes>().Set("recipeItem", recipeItem).Set("secondIngredientPositionX", 125f).Set("productPositionX", 320f);

        Host.Register(() => Menu("Card Game", Play, true), BuildGame, () => Menu("You lost", PlayAgain, false), () => Menu("You won", PlayAgain, false));
    }

    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static T Info<T>(string name, CardType type, int health = 0, int damage = -1, bool movable = true) where T : CardInfo
    {
        var info = ScriptableObject.CreateInstance<T>().Set("CardType", type).Set("Image", Named<Sprite>(name))
            .Set("Health", health).Set("Damage", damage).Set("IsMovable", movable);
        info.name = name;
        return info;
    }

    static PortalCardInfo Portal(string name, CardInfo item, int num, CardInfo next)
    {
        var portal = Info<PortalCardInfo>(name, CardType.Portal, 10, movable: false).Set("NextFaze", next)
            .Set("RequireItems", new List<RequireItems> { new RequireItems().Set("Item", item).Set("Num", num) });
        return portal.Set("OtherSide", portal);
    }

    static CardRecipe Recipe(CardInfo[] required, CardInfo[] results) =>
        new CardRecipe().Set("RequiredCards", required.ToList()).Set("ResultCards", results.ToList()).Set("ProcessTime", 5f);

    static T Add<T>(GameObject parent, string name, float x, float y) where T : Component
    {
        var child = parent.Child(name, parent.transform is RectTransform ? new[] { typeof(RectTransform), typeof(T) } : new[] { typeof(T) });
        child.transform.localPosition = new Vector3(x, y, 0);
        return child.GetComponent<T>();
    }

    /// <summary>The card layout: root (card, Health, collider, body), Visual, Crafting with its bar, Socket.</summary>
    static T BuildCard<T>(GameObject root, CardInfo shown = null, bool portal = false) where T : Card
    {
        var card = root.AddComponent<T>();
        var visual = root.Child("Visual", typeof(SpriteRenderer));
        var vizualizer = portal ? visual.AddComponent<PortalVizualizer>() : visual.AddComponent<CardVizualizer>();
        var damageIcon = Add<Transform>(visual, "DamageIcon", -0.35f, -0.6f).gameObject;
        var healthIcon = Add<Transform>(visual, "HealthIcon", 0.35f, -0.6f).gameObject;
        vizualizer.Set("_name", Add<TextMeshPro>(visual, "Name", 0, 0.55f)).Set("_image", Add<SpriteRenderer>(visual, "Image", 0, 0.1f))
            .Set("_bg", visual.GetComponent<SpriteRenderer>()).Set("_damageIcon", damageIcon).Set("_healthIcon", healthIcon)
            .Set("_damage", Add<TextMeshPro>(damageIcon, "Damage", 0, 0)).Set("_healt", Add<TextMeshPro>(healthIcon, "Health", 0, 0))
            .Set("_bgSprites", backgrounds);
        if (portal)
            vizualizer.Set("_itemVizualizers", Enumerable.Range(1, 3).Select(i =>
            {
                var need = Add<RequiredItemVizualizer>(visual, "Need" + i, 0, -0.8f - 0.3f * i);
                return need.Set("_name", Add<TextMeshPro>(need.gameObject, "Name", -0.2f, 0))
                    .Set("_number", Add<TextMeshPro>(need.gameObject, "Number", 0.3f, 0)).Set("_image", Add<SpriteRenderer>(need.gameObject, "Image", -0.5f, 0));
            }).ToList());
        var crafting = root.Child("Crafting").AddComponent<Crafting>();
        crafting.Set("_slider", Add<Slider>(crafting.gameObject, "Bar", 0, 0.9f));
        var collider = root.AddComponent<Collider2D>();
        collider.size = new Vector2(1, 1.5f);
        card.Set("_health", root.AddComponent<Health>()).Set("_vizualizer", vizualizer).Set("_crafting", crafting).Set("_collider", collider)
            .Set("_rigidbody2D", root.AddComponent<Rigidbody2D>()).Set("_childSocket", Add<Transform>(root, "Socket", 0, -0.4f));
        if (shown)
        {
            card.Set("_info", shown);
            vizualizer.InitVisual(shown);
        }
        return card;
    }

    static GameObject Button(GameObject canvas, string name, UnityAction action)
    {
        var button = canvas.Child(name, typeof(RectTransform), typeof(Image), typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(action);
        return button;
    }

    static Sound[] Sounds(params string[] names) =>
        names.Select(n => new Sound { name = n, clip = Named<AudioClip>(n), volume = 1, pitch = 1 }).ToArray();

    /// <summary>What every scene holds: camera, player and cursor in the bounds, the managers and a canvas.</summary>
    static (Camera, UIScriptManu, GameObject) Common(string title)
    {
        var cursor = new GameObject("Player", typeof(PlayerController), typeof(PlayerCursor)).GetComponent<PlayerCursor>();
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        cursor.Boundery1 = new GameObject("Boundery1").transform;
        cursor.Boundery1.position = new Vector3(-10, -6, 0);
        cursor.Boundery2 = new GameObject("Boundery2").transform;
        cursor.Boundery2.position = new Vector3(10, 6, 0);
        var managers = new GameObject("Managers");
        managers.AddComponent<CardRecepiesManager>().Set("_recipes", recipes);
        managers.AddComponent<CardSpawner>().Set("_cardPrefab", cardPrefab).Set("_enemyCardPrefab", enemyPrefab);
        managers.AddComponent<AudioManager>().Set("_sounds", Sounds("Pickup", "PutDown", "Production", "ProductFinished", "Portal", "cardShuffle", "RatDeath"));
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        if (title != null) Add<TextMeshProUGUI>(canvas, "Title", 0, 4).text = title;
        return (camera.GetComponent<Camera>(), managers.AddComponent<UIScriptManu>(), canvas);
    }

    /// <summary>Scenes 0, 2 and 3: a title, a Villager and the card that loads the game.</summary>
    static void Menu(string title, CardInfo playInfo, bool withSwitch)
    {
        var (_, manu, canvas) = Common(title);
        var play = BuildCard<UICard>(new GameObject("PlayCard"), playInfo);
        play.transform.position = new Vector3(2, 0, 0);
        play.slider = Add<Slider>(play.gameObject, "Progress", 0, 0.9f);
        play.progressTime = 3;
        play.OnProgressEnd.AddListener(manu.LoadMainGame);
        if (withSwitch)
        {
            GameObject switchButton = null;
            switchButton = Button(canvas, "Switch", () => switchButton.GetComponent<SwitchCards>().SwitchTheCards(switchButton));
            switchButton.AddComponent<SwitchCards>();
        }
        Host.WakeLoaded();
        CardSpawner.Instance.SpawnCard(Villager, new Vector3(-2, 0, 0));
    }

    /// <summary>Scene 1: the board, the clock and light, waves, music and the UI.</summary>
    static void BuildGame()
    {
        var (camera, manu, canvas) = Common(null);
        var customCamera = camera.gameObject.AddComponent<CustomCamera>();
        customCamera.currCamera = camera;
        customCamera.MinZoom = 3;
        customCamera.MaxZoom = 8;
        customCamera.BouderyOffset = new Vector2(20, 4);
        var managers = manu.gameObject;
        managers.AddComponent<DifficultyManager>().Set("StageDifficultySettings", new List<DifficultySettings> { difficulty });
        var waves = managers.AddComponent<WaveManager>().Set("Width", 16f).Set("Height", 10f);

        var clock = new GameObject("Clock");
        clock.transform.position = new Vector3(8, 4, 0);
        var hand = Add<SpriteRenderer>(clock, "Hand", 0, 0);
        hand.sprite = Named<Sprite>("ClockHand");
        var gradient = new Gradient
        {
            colorKeys = new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(new Color(0.3f, 0.3f, 0.6f), 0.5f), new GradientColorKey(Color.white, 1) }
        };
        var time = new GameObject("TimeManager").AddComponent<TimeManager>().Set("clockHand", hand.transform).Set("lightColor", gradient)
            .Set("light", new GameObject("Global Light", typeof(Light2D)).GetComponent<Light2D>());
        time.OnNightStart.AddListener(waves.StartSpawning);
        time.OnDayStart.AddListener(waves.StopSpawning);
        time.StageDayJumps.AddRange(new[] { 3, 6 });

        var music = new GameObject("Music");
        var exploration = Add<AudioSource>(music, "Exploration", 0, 0);
        exploration.clip = Named<AudioClip>("Exploration");
        var combat = Add<AudioSource>(music, "Combat", 0, 0);
        combat.clip = Named<AudioClip>("Combat");
        combat.playOnAwake = false;
        var crossFade = music.AddComponent<CrossFade>().Set("explorationTrack", exploration).Set("combatTrack", combat).Set("crossFadeDuration", 2f);
        new GameObject("EventSystem", typeof(EventSystem));

        var background = Add<Image>(canvas, "CodexBackground", 0, 0);
        background.enabled = false;
        var top = Add<TextMeshProUGUI>(canvas, "CodexTop", 0, 3);
        top.text = "Codex";
        top.gameObject.SetActive(false);
        var panel = canvas.Child("CodexPanel", typeof(RectTransform));
        panel.Child("Content", typeof(RectTransform), typeof(PopulateList)).GetComponent<PopulateList>()
            .Set("cardRecepies", recipes).Set("recipeItem", recipeItem).Set("panelItem", recipeRow);
        panel.SetActive(false);
        var codex = canvas.AddComponent<CodexOpenClose>().Set("codexPanel", panel).Set("panel", background).Set("topPanel", top.gameObject);
        Button(canvas, "Codex", codex.OnCodexClicked).AddComponent<HoverFuncitonality>();
        Button(canvas, "Speed1", () => time.ChangeSpeed(1));
        Button(canvas, "Speed2", () => time.ChangeSpeed(2));
        Button(canvas, "MusicOff", crossFade.PauseMusic);
        Button(canvas, "MusicOn", crossFade.PlayMusic);

        BuildCard<PortalCard>(new GameObject("Portal"), PortalI, true);
        Host.WakeLoaded();
        foreach (var (info, x, y) in new[] { (Villager, -4f, 2f), (Villager, -2.5f, 2f), (Tree, 2.5f, 2f), (Tree, 4f, 2f), (Berry, -3f, -2.5f) })
            CardSpawner.Instance.SpawnCard(info, new Vector3(x, y, 0));
    }
}
