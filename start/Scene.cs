// The scene that Unity would load, built in code: every object the scripts expect, with the names
// they Find and the fields a Unity scene would set. Missing art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>Empties the engine, builds the scene under an inactive root, activates it once all is wired and runs its first frame.</summary>
    public static void Load()
    {
        // Clearing first drops any earlier scene, coroutines, tweens and input, so Load can run
        // again without two scenes living side by side.
        Engine.Clear();
        var scene = Make("Scene", null);
        // While the root is inactive, nothing built under it is active in the hierarchy, so no
        // Awake or OnEnable runs before the fields below are set; the SetActive(true) at the end
        // wakes everything at once, fully wired.
        scene.SetActive(false);
        var root = scene.transform;

        // Prefabs and assets sit under an inactive holder, so that they never run.
        var holder = Make("Prefabs", root).transform;
        holder.gameObject.SetActive(false);
        foreach (var path in new[] { "Materials/Tolerant", "Materials/Stick_Tile 11", "Materials/Stick_Tile 1" })
        {
            // Each material is named after its own path.
            Resources.Register(path, new Material { name = path });
        }
        // Circle_1 is registered as a GameObject carrying a MeshRenderer, kept under the inactive
        // holder.
        Resources.Register("Circles/Circle_1", Add<MeshRenderer>("Circle_1", holder).gameObject);

        var planes = Add<PlaneCtrl>("PlaneCtrl", root);
        // PlaneUp sits at y 3 and PlaneDown at y -3; only PlaneMid is left active.
        planes.planeUp = Make("PlaneUp", planes.transform, 0, 3);
        planes.planeMid = Make("PlaneMid", planes.transform);
        planes.planeDown = Make("PlaneDown", planes.transform, 0, -3);
        planes.planeUp.SetActive(false);
        planes.planeDown.SetActive(false);

        var game = Add<GameManager>("GameManager", root);
        // This same AudioSource is later handed to SettingPanel, so both reach one source.
        var audio = game.gameObject.AddComponent<AudioSource>();
        game.audioClips = new[] { new AudioClip { name = "clip 0" }, new AudioClip { name = "clip 1" }, new AudioClip { name = "clip 2" } };
        game.pillarsGames = new GameObject[5];
        for (int tall = 1; tall <= 5; tall++)
        {
            // Pillar_1 to Pillar_5 hold 1 to 5 stacked Common blocks 0.35 apart; Pillar_3 has
            // blocks at y 0, 0.35 and 0.7 and its okIcon at 3 x 0.35 + 1 = 2.05.
            var pillar = Add<GamePillars>("Pillar_" + tall, holder);
            for (int i = 1; i <= tall; i++)
            {
                Add<MeshRenderer>("Common_" + i, pillar.transform).transform.localPosition = new Vector3(0, (i - 1) * 0.35f, 0);
            }
            pillar.childParent = Make("childParent", pillar.transform).transform;
            pillar.okIcon = Make("okIcon", pillar.transform, 0, tall * 0.35f + 1);
            pillar.okIcon.SetActive(false);
            // The index is the height minus one, so pillarsGames[0] is the one-block pillar.
            game.pillarsGames[tall - 1] = pillar.gameObject;
        }
        game.effects = Add<EffectsModel>("Effects", holder).gameObject;
        game.mainPos = Make("MainPos", root).transform;
        // OutsidePos is 30 units right of MainPos, which stays at the origin.
        game.outsidePos = Make("OutsidePos", root, 30).transform;

        var canvas = Make("Canvas", root).transform;
        var gamePanel = Add<GamePanel>("GamePanel", canvas);
        // These three buttons are assigned to no field here; only their names identify them.
        Add<Button>("RetryBtn", gamePanel.transform);
        Add<Button>("StopBtn", gamePanel.transform);
        Add<Button>("ShopBtn", gamePanel.transform);
        gamePanel.levelText = Add<Text>("LevelText", gamePanel.transform);
        game.gamePanel = gamePanel;

        var startPanel = Add<StartPanel>("StartPanel", canvas);
        startPanel.startBtn = Add<Button>("StartBtn", startPanel.transform);
        startPanel.settingBtn = Add<Button>("SettingBtn", startPanel.transform);
        // Panels point at one another through these fields: GamePanel at StartPanel and ShopPanel,
        // StartPanel at SettingPanel.
        gamePanel.startPanel = startPanel.gameObject;

        var settingPanel = Add<SettingPanel>("SettingPanel", canvas);
        // SettingPanel stays active but at scale zero, so its scripts run while it is invisible
        // and a click by name can still find its buttons.
        settingPanel.transform.localScale = Vector3.zero;
        settingPanel.audioSource = audio;
        Toggle("AudioToggle", settingPanel.transform);
        Toggle("ShakeToggle", settingPanel.transform);
        settingPanel.closerBtn = Add<Button>("CloseBtn", settingPanel.transform);
        startPanel.settingPanel = settingPanel.gameObject;

        var shop = Add<ShopPanel>("ShopPanel", canvas);
        // ShopPanel sits 1080 to the right and is made inactive once its items are built, so its
        // children cannot be found by name until it is shown.
        shop.transform.localPosition = new Vector3(1080, 0, 0);
        shop.backBtn = Add<Button>("BackBtn", shop.transform);
        shop.buyBtn = Add<Button>("BuyBtn", shop.transform);
        shop.addCoinBtn = Add<Button>("AddCoinBtn", shop.transform);
        shop.coinText = Add<Text>("CoinText", shop.transform);
        shop.tittleText = Add<Text>("TitleText", shop.transform);
        shop.tittleText.text = "Shop";
        for (int i = 0; i < 3; i++)
        {
            // This assigns into pageNum without creating it, so ShopPanel must already hold an
            // array of at least three there.
            shop.pageNum[i] = Add<Image>("Page_" + (i + 1), shop.transform);
        }
        shop.ThreePages = Make("ThreePages", shop.transform);
        shop.content = Make("Content", shop.ThreePages.transform).transform;
        // Starts empty; the items built below are not added to it here.
        shop.shopItems = new List<ShopItem>();
        var controller = Add<ShopItemController>("ShopItemController", shop.transform);
        for (int i = 1; i <= 3; i++)
        {
            var item = Add<ShopItem>("Item_" + i, shop.content);
            item.gameObject.AddComponent<Button>();
            // Items 1 and 2 get itemType 1 and item 3 gets 0; all three start in state "Lock".
            item.itemType = i < 3 ? 1 : 0;
            item.itemName = "Item " + i;
            item.state = "Lock";
            item.shopItemController = controller;
            Make("UnlockSelected", item.transform).SetActive(false);
            // stateObjs holds Lock, Unlock and Selected in that order, all three active at first;
            // UnlockSelected is kept out of the array and hidden.
            item.stateObjs = new[] { Make("Lock", item.transform), Make("Unlock", item.transform), Make("Selected", item.transform) };
        }
        shop.gameObject.SetActive(false);
        gamePanel.shopPanel = shop.gameObject;

        var victory = Add<VictoryPanel>("VictoryPanel", canvas);
        Add<Button>("ContinueBtn", victory.transform);
        // AdPanel is a Button whose children carry GetText and AdText.
        victory.adPanel = Add<Button>("AdPanel", victory.transform).transform;
        victory.getText = Add<Text>("GetText", victory.adPanel).transform;
        victory.adText = Add<Text>("AdText", victory.adPanel);
        victory.goldIcon = Make("GoldIcon", victory.transform).transform;
        victory.goldText = Add<Text>("GoldText", victory.transform);
        victory.continueImg = Make("ContinueImg", victory.transform).transform;
        victory.ScheduleImg = Add<Image>("ScheduleImg", victory.transform);
        victory.ScheduleText = Add<Text>("ScheduleText", victory.transform);
        // TextValueChange is pointed at the Text on its own object.
        victory.ScheduleText.gameObject.AddComponent<TextValueChange>().text = victory.ScheduleText;
        // VictoryPanel starts hidden.
        victory.gameObject.SetActive(false);
        game.victoryPanel = victory.gameObject;

        // Named AndroidInterface because UnityPlayerActivity.test2 sends its message to the active
        // object of that name; it stays active so that the lookup reaches it.
        var android = Add<AndroidInterface>("AndroidInterface", canvas);
        android.text = Add<Text>("Text", android.transform);
        android.text2 = Add<Text>("Text2", android.transform);

        // Activation wakes the whole tree, and the Step runs every Start plus a first Update,
        // tween tick and OnGUI before the first command is read.
        scene.SetActive(true);
        Engine.Step();
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.localPosition = new Vector3(x, y, 0);
        // x and y give the local position and z is always 0; a null parent leaves the object
        // unparented.
        if (!(parent is null)) g.transform.parent = parent;
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static void Toggle(string name, Transform parent)
    {
        var toggle = Add<ToogleChange>(name, parent);
        toggle.gameObject.AddComponent<Button>();
        // Sprite 0 is on and sprite 1 is off; the Background starts on the on sprite.
        toggle.sprites = new[] { new Sprite { name = "on" }, new Sprite { name = "off" } };
        Add<Image>("Background", toggle.transform).sprite = toggle.sprites[0];
        // Checkmark sits 56 units left of the toggle's origin.
        Make("Checkmark", toggle.transform, -56);
    }
}
