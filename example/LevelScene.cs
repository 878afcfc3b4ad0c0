// Scenes 2.. "level_1" … "level_16": one layout for all, the level number as a parameter; level_1 adds the tutorial.
// Voulpy starts at the origin and runs along +x: start gun, gold, barrels, enemies, traps, bonus pickups,
// level mechanics, then the stop button. GameSettings and the other kept services come from the loading scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static B;

/// <summary>
/// Builds a level scene in code. Build is the only public method, and it calls the private builders
/// in a fixed order. Objects made by one builder are passed to later ones as arguments or found by
/// name, so moving a call or renaming an object can leave a later step with nothing to link to.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// There are 19 hat names. Each one becomes an inactive child of "Hats" with the same name, and
    /// that object is passed to Set along with the string for the skins component.
    /// </summary>
    static readonly string[] hats =
    {
        "normalHat", "indian", "crown", "beer", "bonnet", "conquistador", "akuMask", "helmetdark", "hermes", "bernard",
        "inca", "indiana", "bowlcut", "jackSparrow", "lilKraken", "strawhat", "pirateHat", "skull", "unicorn",
    };

    /// <summary>
    /// The 14 clips keep this order in sounds.hitSound, so a name's position is its index there.
    /// Inserting or reordering names changes which clip an index plays.
    /// </summary>
    static readonly string[] hitSounds =
    {
        "click", "pop", "whoosh", "coin", "hit", "jump", "chest_move", "card", "card_rare", "reward_next",
        "emerald", "unlock", "fail", "gold_reward",
    };

    /// <summary>
    /// Build assigns these during the RenderStatic setup and Crab reads them later. They therefore
    /// hold the shaders of the level built most recently, and Crab gets null if it runs before
    /// Build sets them.
    /// </summary>
    static Shader shaderGrey, shaderOutline;

    /// <summary>
    /// n is the level number, 1 to 16, as registered in Game. The order is: services, then camera,
    /// prefabs, missions, Voulpy, controls, and last the UI and level content.
    /// </summary>
    public static void Build(int n)
    {
        // Only level 1 counts as the tutorial. It adds the tutorial objects and sets
        // panelEnd.tuto.
        bool tuto = n == 1;

        // level services (LevelData first: the others read its level in their Awake)
        var levelData = Add<LevelDataScript>("LevelData", null);
        levelData.level = n;
        var sounds = Add<SoundsScript>("SoundsManager", null);
        // ConvertAll keeps the array order, so hitSound[i] is the clip for hitSounds[i].
        sounds.hitSound = System.Array.ConvertAll(hitSounds, Clip);
        // Two looping sources are added on the sound manager object: Loop_0 plays wind_loop and
        // Loop_1 plays engine_loop.
        sounds.longSound = Arr(2, i => Snd(sounds.gameObject, "Loop_" + i, i == 0 ? "wind_loop" : "engine_loop"));
        Snd(Go("gold_sounds"), "gold");
        Snd(Go("goldbig_sound"), "gold_big");
        Snd(Go("box_sound"), "box_explode");
        // Integer division shares one track across four levels. For n = 1 to 4, (n + 3) / 4 is 1,
        // so the name is music_level_1. For n = 5 it is 8 / 4 = 2, and for n = 16 it is 19 / 4 =
        // 4.
        var music = Snd(Go("Music"), "music_level_" + (n + 3) / 4);
        var bonusSettings = Add<BonusSettingsScript>("BonusSettings", null);
        // Each bonus gets a ten-entry table indexed 0 to 9. Fly duration runs from 3 at index 0 to
        // 3 + 0.5 × 9 = 7.5 at index 9. TNT runs from 4 to 8.5, and nitro from 3 to 3 + 0.4 × 9 =
        // 6.6.
        bonusSettings.durationFly = Arr(10, i => 3f + 0.5f * i);
        bonusSettings.durationTNT = Arr(10, i => 4f + 0.5f * i);
        bonusSettings.durationNitro = Arr(10, i => 3f + 0.4f * i);
        // Fly speed runs from 20 to 29 and nitro speed from 25 to 34. TNT speed is 10 at every
        // index.
        bonusSettings.speedFly = Arr(10, i => 20f + i);
        bonusSettings.speedTNT = Arr(10, i => 10f);
        bonusSettings.speedNitro = Arr(10, i => 25f + i);
        Add<AdsManagerScript>("AdsManager", null);
        var render = Add<RenderStaticScript>("RenderStatic", null);
        // The chained assignment also stores the shader in the static field that Crab reads. The
        // same happens with the outline shader two lines below.
        render.ref_shaderGrey = shaderGrey = Shader("Toon/Grey");
        render.ref_normalShader = Shader("Toon/Basic");
        render.ref_normalShaderOutline = shaderOutline = Shader("Toon/Basic Outline");
        render.ref_normalShaderSpecularRim = Shader("Toon/Specular Rim");

        var cam = LoadingScene.Camera("Main Camera");
        // The camera sits 9 up and 11 back from the origin, pitched 30 degrees down so that it
        // looks toward where Voulpy starts.
        cam.transform.position = new Vector3(0, 9, -11);
        cam.transform.rotation = Quaternion.Euler(30, 0, 0);
        Add<CameraFollowScript>(cam.gameObject);
        Add<CameraShake>(cam.gameObject);

        // The three arguments after the name appear to include an inactive flag, so its children
        // may not be active in the level. They are handed as references to gold, barrels, crabs
        // and the nitro reward.
        var prefabs = Go("Prefabs", null, false);
        var goldCanvas = Txt(prefabs, "Gold_canvas", "+1").gameObject;
        var goldCanvas5 = Txt(prefabs, "Gold_canvas_5", "+5").gameObject;
        var explode = Ps(prefabs, "Explode_particles");
        var dieParticles = Ps(prefabs, "Die_particles");

        // reference gets 9 zeroed slots and missionsValided gets 3. The three stars line up by
        // index: stars[i] supplies starsSprite[i], animatorStars[i] and explodeStarsParticles[i].
        var missions = Add<MissionsLevelScript>("Missions", null);
        Snd(missions.gameObject, "mission_completed");
        missions.reference = new int[9];
        missions.missionsValided = new int[3];
        var stars = Arr(3, i => Ui("Star_" + i, missions.gameObject));
        missions.starsSprite = Arr(3, i => stars[i].AddComponent<Image>());
        missions.animatorStars = Arr(3, i => Anim(stars[i]));
        missions.explodeStarsParticles = Arr(3, i => Ps(stars[i], "Explode"));

        // Voulpy is built before the UI because BoostUi reads its ShieldPlayerScript and Helpers
        // reads its transform.
        var voulpy = Voulpy();

        // controls
        var controller = Ui("Canvas_controller");
        var joystickGo = Ui("Joystick", controller);
        var joystick = Add<ETCJoystick>(joystickGo);
        var back = joystickGo.AddComponent<Image>();
        var thumb = Img(joystickGo, "Thumb");
        var fake = Img(joystickGo, "Fake");
        var fakeThumb = Img(fake.gameObject, "Thumb");
        // JoystickSizeScript receives both the real joystick rects and the fake ones under "Fake".
        var size = Add<JoystickSizeScript>(joystickGo);
        size.joystick = back.rectTransform; size.thumb = thumb.rectTransform;
        size.fjoystick = fake.rectTransform; size.fthumb = fakeThumb.rectTransform;
        var follow = Add<FollowThumScript>(joystickGo);
        follow.rectThumb = thumb.rectTransform; follow.rectBack = back.rectTransform; follow.fakeJoystick = fake.rectTransform;
        joystick.thumb = thumb.rectTransform;
        // onMove feeds FollowThumScript. A touch start shows the joystick, and a touch up both
        // hides it and sends the thumb back through ComeBackSmooth.
        joystick.onMove.AddListener(follow.NewPos);
        var show = Add<ShowJoystickScript>(joystickGo);
        show.joystick = back; show.thumb = thumb;
        joystick.onTouchStart.AddListener(show.ShowAll);
        joystick.onTouchUp.AddListener(show.HideAll);
        joystick.onTouchUp.AddListener(follow.ComeBackSmooth);
        var jumpGo = Ui("jump", controller);
        // The jump pad reference is kept so that Tutorial can give it to the tutorial panel.
        var jump = Add<ETCTouchPad>(jumpGo);
        jumpGo.AddComponent<Image>();
        Add<ChangeColorScript>(jumpGo);

        var level = Go("Level");
        var ui = Ui("UI");
        // Hud returns the empty, inactive secret text so that Collectibles can give it to both
        // secret area triggers.
        var secretText = Hud(ui);
        var boost = BoostUi(ui, voulpy);
        Panels(ui, levelData, tuto);
        // Mechanics runs before Enemies because the two regular crabs need the portal it returns.
        var portal = Mechanics(level, levelData, goldCanvas5);
        var enemies = Enemies(level, goldCanvas, dieParticles, portal);
        // ToArray copies the seven objects held at this point: three crabs, the boomerang totem,
        // the falling totem, the spikes and the canon. The kill zone and the boat are never added,
        // so BoostScript does not receive them.
        boost.Enemy = enemies.ToArray();
        Collectibles(level, levelData, n, goldCanvas, goldCanvas5, explode, secretText);
        // Helpers runs after BoostUi and Mechanics because it finds "Boost" and "Boost_particles"
        // by name.
        Helpers(level, ui, voulpy);

        // Tutorial comes last because it finds "Boost/Buttons", which BoostUi created.
        if (tuto)
            Tutorial(ui, level, joystick, jump, music);
    }

    static GameObject Voulpy()
    {
        var v = Go("Voulpy");
        // The tag "Player" is set here; Crab later puts crabs on layer 15.
        v.tag = "Player";
        v.layer = 8;
        Add<CharacterController>(v);
        var anim = Anim(v);
        // The seagull child is created inactive and stored on PlayerController.
        Add<PlayerController>(v).seagull = Go("Seagull", v, false);
        // This marker sits 0.5 above Voulpy's origin.
        At("check_behind_obj", v, 0, 0.5f, 0);
        var glider = Add<GliderScript>(v);
        Add<GrounderScript>(v);
        var nitro = Add<NitroScript>(v);
        var particles = Add<PlayerParticlesScript>(v);
        var projectile = Add<PlayerProjectileScript>(v);
        var shield = Add<ShieldPlayerScript>(v);
        var skins = Add<SkinsPlayerScript>(v);

        // The glider and the nitro each get their own canvas, created inactive, with a slider
        // named "Slider".
        glider.canvasSlider = Ui("Canvas_glider", v, false);
        glider.sliderGlider = Sld(glider.canvasSlider, "Slider");
        glider.removeGlider = Ps(v, "Remove_glider");
        glider.soundLoop = Snd(v, "Glider_loop", "glider_loop");
        glider.seagullSound = Snd(v, "Seagull_sound", "seagull");
        nitro.canvasSlider = Ui("Canvas_nitro", v, false);
        nitro.nitroSlider = Sld(nitro.canvasSlider, "Slider");
        nitro.nitroGO = Go("Nitro", v);
        nitro.redPiment = Ps(nitro.nitroGO, "Red_piment");
        nitro.redPimentsmall = Ps(nitro.nitroGO, "Red_piment_small");
        particles.particlesFire = Ps(v, "Fire");
        particles.particlesSmoke = Ps(v, "Smoke");
        // Projectiles start from a point 1 up and 0.5 forward along z from Voulpy.
        projectile.posProjectile = At("Projectile_pos", v, 0, 1, 0.5f).transform;
        shield.shieldGO = Go("Shield", v, false);

        var body = Add<SkinnedMeshRenderer>("Body", v);
        skins.bodyRenderer = body;
        // The chained assignment gives the body the voulpy material and keeps it as materialBase.
        // The unicorn, dark and zombi materials are held as alternatives.
        skins.materialBase = body.material = Mat("voulpy");
        skins.materialUnicorn = Mat("voulpy_unicorn");
        skins.materialDarkHelmet = Mat("voulpy_dark");
        skins.materialZombi = Mat("voulpy_zombi");
        var hatRoot = Go("Hats", v);
        foreach (var hat in hats) Set(skins, hat, Go(hat, hatRoot, false));
        var eyes = Go("Eyes", v);
        skins.normalEyes = Go("normalEyes", eyes);
        // Of the four eye sets, only normalEyes is created active.
        skins.unicornEyes = Go("unicornEyes", eyes, false);
        skins.zombiEyes = Go("zombiEyes", eyes, false);
        skins.onlyEyes = Go("onlyEyes", eyes, false);

        // the outline copy of Voulpy seen through walls
        var shadow = Go("Shadow", v);
        Anim(shadow);
        // The copy gets its own Animator, and CopyAnimScript is pointed at Voulpy's animator, the
        // one created above.
        Add<CopyAnimScript>(shadow).followAnim = anim;
        Add<ShowShapeScript>(shadow);
        var change = Add<ChangeMaterialScript>(shadow);
        change.myRenderer = Add<SkinnedMeshRenderer>(shadow);
        // The materials are stored in the order visible, invisible, steel, so an index into
        // allMaterials picks among them in that order.
        change.allMaterials = new[] { Mat("shape_visible"), Mat("shape_invisible"), Mat("shape_steel") };
        return v;
    }

    // timer, gold, secret text, pause button
    static GameObject Hud(GameObject ui)
    {
        // These are starting values only; the HUD texts other than the secret text are not
        // returned or stored here.
        Txt(ui, "value_gold", "x0");
        Txt(ui, "timer_minute", "00");
        Txt(ui, "timer_second", "00");
        var completed = Txt(ui, "Missions_completed", "Mission completed!");
        Anim(completed.gameObject);
        // The secret text starts empty and inactive, and it is the return value.
        return Txt(ui, "Secret_text", "", false).gameObject;
    }

    static BoostScript BoostUi(GameObject ui, GameObject voulpy)
    {
        var root = Ui("Boost", ui);
        var boost = Add<BoostScript>(root);
        boost.shieldScript = voulpy.GetComponent<ShieldPlayerScript>();
        boost.greyMaterial = Mat("grey");
        var buttons = Ui("Buttons", root);
        // All three boost buttons get the same children: an animator, three images, a "FREE" text
        // and an empty value text.
        foreach (var name in new[] { "Button_shield", "Button_sleep", "Button_speed" })
        {
            var b = Btn(buttons, name);
            Anim(b.gameObject);
            Img(b.gameObject, "background_gold");
            Img(b.gameObject, "plus");
            Img(b.gameObject, "icon");
            Txt(b.gameObject, "freeGO", "FREE");
            Txt(b.gameObject, "value");
        }
        // The removed-monster text gets its own animator next to the boost buttons.
        var removed = Txt(root, "MonsterRemovedText");
        Anim(removed.gameObject);
        Img(root, "icon_interrogation");
        Anim(Ui("arrow_boost", root));
        return boost;
    }

    static void Panels(GameObject ui, LevelDataScript levelData, bool tuto)
    {
        // The lambda looks up Panel_pause when the button is clicked, so the panel can be created
        // later in this method. Renaming that object breaks the button.
        Btn(ui, "Button_pause", () => ui.transform.Find("Panel_pause").GetComponent<PanelPauseScript>().Show());

        var gems = Add<PanelGemsScript>(Ui("Panel_gems", ui));
        gems.mainGO = MenuScene.Panel(gems.gameObject);
        Btn(gems.mainGO, "Close", gems.Close);

        var panelBoost = Add<PanelBoostScript>(Ui("Panel_boost", ui));
        var main = panelBoost.mainGO = MenuScene.Panel(panelBoost.gameObject);
        panelBoost.title = Txt(main, "Title");
        panelBoost.description = Txt(main, "Description");
        panelBoost.icon = Imgs(main, "Icon_", 3);
        // Prices are set by index: Price_0 is "7", Price_1 is "18" and Price_2 is "32".
        panelBoost.priceText = Arr(3, i => Txt(main, "Price_" + i, new[] { "7", "18", "32" }[i]));
        // Colors returns an array, and only its first entry is kept.
        panelBoost.colorRed = Colors("E53E3E")[0];
        panelBoost.panelGems = gems;
        // The video button's object is stored as unlockGO, and the inactive loading object is
        // stored next to it.
        panelBoost.unlockGO = Btn(main, "Video", panelBoost.LaunchVideo).gameObject;
        panelBoost.loadGO = Ui("Loading_video", main, false);
        Btn(main, "Small", panelBoost.BuySmall);
        Btn(main, "Medium", panelBoost.BuyMedium);
        Btn(main, "Big", panelBoost.BuyBiggie);
        Btn(main, "Close", panelBoost.Hide);

        var tutoBoost = Add<PanelTutoBoostScript>(Ui("Panel_tuto_boost", ui));
        tutoBoost.mainGO = MenuScene.Panel(tutoBoost.gameObject);
        Btn(tutoBoost.mainGO, "Close", tutoBoost.Close);

        var rez = Add<PanelRezScript>(Ui("Panel_rez", ui));
        rez.mainGO = MenuScene.Panel(rez.gameObject);
        // The price text reads rez.price once, at build time, from the component just added, so a
        // later change to price does not update this text.
        Txt(rez.mainGO, "Price", rez.price.ToString());
        Btn(rez.mainGO, "Revive", rez.Revive);
        Btn(rez.mainGO, "Restart", rez.Restart);

        var pause = Add<PanelPauseScript>(Ui("Panel_pause", ui));
        pause.mainGO = MenuScene.Panel(pause.gameObject);
        // The pause panel keeps a link to the revive panel.
        pause.panelRez = rez;
        // The pause panel gets three time texts, three mission texts and three star images.
        pause.timeSec = Txts(pause.mainGO, "Time_", 3);
        pause.missionsGO = Ui("Missions_pause", pause.mainGO);
        pause.missionsStr = Txts(pause.missionsGO, "Mission_", 3);
        pause.stars = Imgs(pause.missionsGO, "Star_", 3);
        pause.loadingGO = Ui("Loading", pause.mainGO, false);
        Btn(pause.mainGO, "Resume", pause.Close);
        Btn(pause.mainGO, "Replay", pause.Replay);
        Btn(pause.mainGO, "Menu", pause.GoMenu);

        var life = Add<PanelNoLifeScript>(Ui("Panel_life", ui));
        life.mainGO = MenuScene.Panel(life.gameObject);
        Btn(life.mainGO, "Menu", life.GoMenu);

        // end panel with the reward chest
        var end = Ui("Panel_end", ui, false);
        var panelEnd = Add<PanelEndScript>(end);
        var chest = Add<RewardChestScript>(end);
        levelData.panelEnd = panelEnd;
        panelEnd.tuto = tuto;
        panelEnd.timeText = Txt(end, "Time");
        panelEnd.goldText = Txt(end, "Gold");
        panelEnd.emeraldText = Txt(end, "Emerald");
        panelEnd.medalImg = Img(end, "Medal");
        chest.animPanelEnd = Anim(end);
        chest.panelPause = pause;
        // The chest button's own Image shows chest_closed at the start, and its "Count" text
        // becomes nbrRewardText.
        var chestButton = Btn(end, "Chest", chest.PopUpRewards);
        chest.chestImg = chestButton.GetComponent<Image>();
        chest.chestImg.sprite = Sprite("chest_closed");
        chest.nbrRewardText = Txt(chestButton.gameObject, "Count");
        chest.rewardScript = Reward(end);
        var recap = Ui("Recap", end);
        chest.recatText = Txt(recap, "Title");
        // Three recap slots, Recap_0 to Recap_2, are built by Recap under the "Recap" object.
        chest.recapReward = Arr(3, i => Recap(recap, i));
        chest.buttonMenu = Btn(end, "Menu", chest.MenuButton).gameObject;
        Btn(end, "Replay", chest.RepeatLevel);
        chest.loadingPanel = Ui("Loading", end, false);

        var bonus = Add<PanelBonusManagerScript>(Ui("PanelBonus", ui));
        // The bonus panels are Planeur, Tnt and Nitro at indexes 0 to 2, created inactive.
        // animator[i] belongs to panels[i], and every "Ok" button calls RemoveGameobject.
        var bonusPanels = Arr(3, i => Ui(new[] { "Planeur", "Tnt", "Nitro" }[i], bonus.gameObject, false));
        bonus.panels = bonusPanels;
        bonus.animator = Arr(3, i => Anim(bonusPanels[i]));
        foreach (var p in bonusPanels) Btn(p, "Ok", bonus.RemoveGameobject);

        var challenge = Add<PanelChallengeGameScript>(Ui("Panel_challenge", ui));
        challenge.mainGO = MenuScene.Panel(challenge.gameObject);
        challenge.values = Txts(challenge.mainGO, "Value_", 3);
        Btn(challenge.mainGO, "Close", challenge.Close);

        var start = Add<PanelStartScript>(Ui("Panel_start", ui));
        // The start panel's own animator is stored as goPanel, and its "Go" button closes the
        // panel.
        start.goPanel = Anim(start.gameObject);
        Btn(start.gameObject, "Go", start.ClosePanel);
    }

    static OneRewardScript Reward(GameObject end)
    {
        // Builds the single reward display inside the end panel. The bonus card, the resource card
        // and the resources group start inactive.
        var go = Ui("Reward", end);
        var r = Add<OneRewardScript>(go);
        Anim(go);
        r.nameItem = Txt(go, "Name");
        r.kindText = Txt(go, "Kind");
        r.levelText = Txt(go, "LevelText");
        r.numericText = Txt(go, "Numeric");
        r.bonusBoostCard = Ui("BonusCard", go, false);
        r.cardBB = Img(r.bonusBoostCard, "Image");
        r.resourceCard = Ui("ResourceCard", go, false);
        r.iconCard = Img(r.resourceCard, "Icon");
        r.resourcesGO = Ui("Resources", go, false);
        r.resourcesAnim = Anim(r.resourcesGO);
        r.resourcesText = Txt(r.resourcesGO, "Text");
        r.iconResources = Img(r.resourcesGO, "Icon");
        // The slider is created inactive. Both the slider and its GameObject are stored, along
        // with its text, progress image, animator and arrow.
        var slider = Sld(go, "Slider", 10, false);
        r.slider = slider;
        r.sliderGO = slider.gameObject;
        r.sliderText = Txt(r.sliderGO, "Text");
        r.progressImg = Img(r.sliderGO, "Progress");
        r.progressAnim = Anim(r.progressImg.gameObject);
        r.arrowProgress = Img(r.sliderGO, "Arrow");
        r.upgradeAvailable = Ui("Upgrade", r.sliderGO, false);
        // Three stars, Star_0 to Star_2, are created inactive.
        r.allStars = Gos(go, "Star_", 3, false);
        // Eight colors are stored in this order, so an index into r.color picks the matching hex
        // value.
        r.color = Colors("FFFFFF", "2B6CB0", "718096", "38A169", "D69E2E", "4299E1", "1A202C", "E53E3E");
        return r;
    }

    /// <summary>
    /// Builds the recap slot with index i. The BB, Resource and Skins groups start inactive, and
    /// the skins group gets its own three stars.
    /// </summary>
    static RecapRewardScript Recap(GameObject parent, int i)
    {
        var go = Ui("Recap_" + i, parent);
        var r = Add<RecapRewardScript>(go);
        Anim(go);
        r.BBGo = Ui("BB", go, false);
        r.BBimage = Img(r.BBGo, "Image");
        r.resourceGo = Ui("Resource", go, false);
        r.iconResource = Img(r.resourceGo, "Icon");
        r.skins = Ui("Skins", go, false);
        r.iconSkins = Img(r.skins, "Icon");
        r.starsSkins = Gos(r.skins, "Star_", 3, false);
        r.TextQuantity = Txt(go, "Quantity");
        return r;
    }

    /// <summary>
    /// Places an object at height 0 with a box of the given size. For example, Trigger("Secret_1",
    /// level, 20, 8, 3) puts a size-3 box at x 20, z 8. The defaults are z 0, size 1 and active.
    /// </summary>
    static GameObject Trigger(string name, GameObject parent, float x, float z = 0f, float size = 1f, bool active = true)
    {
        var go = At(name, parent, x, 0, z, active);
        Box(go, size);
        return go;
    }

    static void Collectibles(GameObject level, LevelDataScript levelData, int n, GameObject goldCanvas, GameObject goldCanvas5, ParticleSystem explode, GameObject secretText)
    {
        // The start gun trigger sits at x 2 with a pistol sound, a gun animator and particles.
        var start = Add<StartScript>(Trigger("Start_gun", level, 2));
        Snd(start.gameObject, "pistol");
        start.gunAnim = Anim(start.gameObject, "Gun");
        start.playParticles = Ps(start.gameObject, "Particles");

        var gold = Go("Gold", level);
        // Ten coins worth 1 each sit at x = 4 + 2i: 6, 8, up to 24.
        for (int i = 1; i <= 10; i++) Gold("Gold_" + i, gold, 4 + i * 2, 1, goldCanvas);
        // Two big coins worth 5 each sit at x 15 and x 35 and use the +5 canvas.
        Gold("Big_gold_1", gold, 15, 5, goldCanvas5);
        Gold("Big_gold_2", gold, 35, 5, goldCanvas5);
        // The emerald reuses Gold with value 1 at x 45, is flagged as an emerald, and has
        // idEmerald 1.
        var emerald = Gold("Emerald", gold, 45, 1, goldCanvas);
        emerald.emerald = true;
        emerald.idEmerald = 1;

        for (int i = 1; i <= 2; i++)
        {
            // Barrels sit at x = 10 + 12i, so at 22 and 34, with z 2. Both share one explode
            // particle system and both gold canvases.
            var barrel = Add<ExplodeBarrilScript>(Trigger("Barrel_" + i, level, 10 + i * 12, 2));
            barrel.explodeParticles = explode;
            barrel.goldCanvas = goldCanvas;
            barrel.goldCanvasFive = goldCanvas5;
            barrel.anim = Anim(barrel.gameObject, "Model");
        }
        for (int i = 1; i <= 3; i++)
        {
            // Circles sit at x 53, 56 and 59, each with size 2.
            var circle = Add<CirclePlaneScript>(Trigger("Circle_" + i, level, 50 + i * 3, 0, 2));
            circle.goCircle = Go("Circle", circle.gameObject);
            circle.particles = Ps(circle.gameObject, "Particles");
        }
        var star = Add<StarScript>(Trigger("Star", level, 40, 4));
        // The star's value is the level number.
        star.value = n;
        star.sound = Clip("star");
        star.grey_material = Mat("grey");
        Anim(star.gameObject, "Model");
        for (int i = 1; i <= 2; i++)
        {
            // Secret areas sit at (20, 8) and (40, 8) with size 3. Their values are 1 and 2, and
            // they share one secret text.
            var secret = Add<SecretAreaTriggerScript>(Trigger("Secret_" + i, level, 20 * i, 8, 3));
            secret.value = i;
            secret.secretGO = secretText;
        }

        // bonus pickups: the pickup under its named holder
        string[] holders = { "BonusPlaneur", "BonusTNT", "BonusNitro" };
        // kinds runs parallel to holders by index, so the "BonusTNT" holder gets the grounder
        // kind.
        ActivateBonusScript.bonus[] kinds = { ActivateBonusScript.bonus.planeur, ActivateBonusScript.bonus.grounder, ActivateBonusScript.bonus.nitro };
        for (int i = 0; i < 3; i++)
        {
            // Holders sit at x 25, 33 and 41 with z −3. Each pickup sits at the holder's own
            // position.
            var holder = At(holders[i], level, 25 + i * 8, 0, -3);
            var pickup = Add<ActivateBonusScript>(Trigger("Pickup", holder, 0));
            pickup.currBonus = kinds[i];
            pickup.model = Go("Model", pickup.gameObject);
        }

        // gold that pops out around Voulpy while the nitro lasts
        var reward = Add<NitroRewardScript>(At("Nitro_reward", level, 33, 0, -3, false));
        levelData.NitroReward = reward.gameObject;
        reward.allNitroGold = Arr(5, i =>
        {
            var g = Gold("Nitro_gold_" + (i + 1), reward.gameObject, 0, 1, goldCanvas);
            // Setting localPosition after Gold overrides Trigger's placement. The five coins end
            // up at local x 0 to 4, one unit ahead along z.
            g.transform.localPosition = new Vector3(i, 0, 1);
            g.nitroGold = true;
            return g.gameObject;
        });

        // The stop button at x 80 carries both ButtonStopScript and EndLevelScript on the same
        // object.
        var stop = Add<ButtonStopScript>(Trigger("Stop_button", level, 80));
        stop.myAnimator = Anim(stop.gameObject);
        stop.buttonMesh = Add<MeshRenderer>("Mesh", stop.gameObject);
        stop.redMaterial = Mat("button_red");
        stop.goSmoke = Go("Smoke", stop.gameObject, false);
        Add<EndLevelScript>(stop.gameObject);
    }

    static GoldScript Gold(string name, GameObject parent, float x, int value, GameObject canvas)
    {
        var go = Trigger(name, parent, x);
        // In Unity, trigger messages need a Rigidbody on one of the two colliders. Making it
        // kinematic and turning off gravity keeps physics from moving the coin.
        var body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        var g = Add<GoldScript>(go);
        g.value = value;
        g.goldModel = Go("Model", go);
        // The coin's animator goes on its Model child.
        g.goldAnim = Anim(g.goldModel, false);
        g.goldParticles = Ps(go, "Particles");
        g.goldCanvas = canvas;
        return g;
    }

    static List<GameObject> Enemies(GameObject level, GameObject goldCanvas, ParticleSystem dieParticles, EventLevelScript portal)
    {
        // Crab_1 at x 30 and Crab_2 at x 48 get the portal, so they can count toward opening it.
        // The boss at x 70 gets null.
        var enemies = new List<GameObject>
        {
            Crab("Crab_1", level, 30, false, goldCanvas, dieParticles, portal),
            Crab("Crab_2", level, 48, false, goldCanvas, dieParticles, portal),
            Crab("Crab_boss", level, 70, true, goldCanvas, dieParticles, null),
        };

        var boomerang = Add<TotemBoomerangScript>(At("Totem_boomerang", level, 55, 0, 6));
        // The totem at (55, 6) gets a size-8 sphere. Its spinning stick carries its own box and
        // TriggerKillScript.
        Sphere(boomerang.gameObject, 8);
        Anim(boomerang.gameObject);
        var stick = Go("Boomerang", boomerang.gameObject);
        boomerang.boomerangAnim = Anim(stick);
        Box(stick);
        Add<TriggerKillScript>(stick);
        // With false, Sleeping adds no DelayAnimatorScript and returns null, so the return value
        // is ignored.
        Sleeping(boomerang.gameObject, false);
        enemies.Add(boomerang.gameObject);

        var fall = Add<TotemFallScript>(At("Totem_fall", level, 60, 0, 0));
        Sphere(fall.gameObject, 6);
        var totem = Go("Totem", fall.gameObject);
        fall.TotemTransform = totem.transform;
        fall.myAnimator = Anim(totem);
        var hitbox = Go("Hitbox", fall.gameObject);
        // The hitbox collider starts disabled. Keeping it in myCollider lets TotemFallScript
        // switch it.
        fall.myCollider = Box(hitbox, 2);
        fall.myCollider.enabled = false;
        Add<TriggerKillScript>(hitbox);
        fall.groundParticles = Ps(fall.gameObject, "Ground_particles");
        enemies.Add(fall.gameObject);

        var spikes = Add<TrapSpikeScript>(At("Spikes", level, 64));
        Anim(spikes.gameObject, false);
        spikes.delay = 1;
        spikes.emptyGO = Go("Base", spikes.gameObject);
        Add<MeshRenderer>(spikes.emptyGO);
        var spikeHit = Go("Hitbox", spikes.gameObject);
        spikes.boxCollider = Box(spikeHit);
        Add<TriggerKillScript>(spikeHit);
        // This call needs true: with false, Sleeping returns null and setting .time would throw.
        Sleeping(spikes.gameObject, true).time = 0.5f;
        enemies.Add(spikes.gameObject);

        var canon = Add<CanonScript>(At("Canon", level, 66, 0, 5));
        Anim(canon.gameObject);
        // The canon at (66, 5) attacks with attackFrequency 4. Its bullet starts inactive with a
        // 0.5 sphere and a kill script.
        canon.attackFrequency = 4;
        var bullet = Go("Bullet", canon.gameObject, false);
        canon.bulletAnim = Anim(bullet);
        Sphere(bullet, 0.5f);
        Add<TriggerKillScript>(bullet);
        enemies.Add(canon.gameObject);

        // The kill zone sits at (52, −6) with size 4. The boat at (57, −6) plays its animator at
        // speed 1.2.
        Add<TriggerKillScript>(Trigger("Kill_zone", level, 52, -6, 4));
        Anim(Add<TrapBoatScript>(At("Boat", level, 57, 0, -6)).gameObject).speed = 1.2f;
        return enemies;
    }

    // the sleep boost greys these out (SleepScript), their animation starts a little late (DelayAnimatorScript)
    static DelayAnimatorScript Sleeping(GameObject enemy, bool delayed)
    {
        // myAnim is read with GetComponent, so the enemy needs its Animator before this call, or
        // myAnim is null. The boomerang and the spikes both add theirs first.
        var sleep = Add<SleepScript>(enemy);
        sleep.particlesSleep = Ps(enemy, "Sleep_particles");
        sleep.myAnim = enemy.GetComponent<Animator>();
        sleep.currShader = SleepScript.type.outline;
        // allRend holds one renderer, a new "Mesh" child, which the outline shader type applies
        // to.
        sleep.allRend = new Renderer[] { Add<MeshRenderer>("Mesh", enemy) };
        return delayed ? Add<DelayAnimatorScript>(enemy) : null;
    }

    static GameObject Crab(string name, GameObject level, float x, bool boss, GameObject goldCanvas, ParticleSystem dieParticles, EventLevelScript portal)
    {
        var go = At(name, level, x);
        // The trigger box is 3 × 3 × 3 for the boss and 1 × 1 × 1 for the others. Unlike gold, the
        // body is not kinematic; only gravity is turned off.
        go.layer = 15;
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = boss ? new Vector3(3, 3, 3) : Vector3.one;
        var body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        var crab = Add<CrabeScript>(go);
        crab.boss = boss;
        var model = Go("Model", go);
        crab.animator = Anim(model);
        crab.rend = Add<SkinnedMeshRenderer>(model);
        crab.shaderGrey = shaderGrey;
        crab.normalShader = shaderOutline;
        // The crab starts with the outline shader; shaderGrey is kept as the other shader.
        crab.rend.material.shader = crab.normalShader;
        crab.sleep_particles = Ps(go, "Sleep_particles");
        crab.die_particles = dieParticles;
        crab.move_particles = Ps(go, "Move_particles", false);
        crab.particleHit = Ps(go, "Hit_particles", false);
        crab.goldCanvas = goldCanvas;
        crab.aggro = Go("Aggro", go);
        Add<CameraFacingBillboard>(crab.aggro);
        crab.eventLevel = portal;
        // Two death sources are created: Die_sound_0 plays crab_die_0 and Die_sound_1 plays
        // crab_die_1.
        crab.clipDie = Arr(2, i => Snd(go, "Die_sound_" + i, "crab_die_" + i));
        crab.surpriseSounds = Snd(go, "Surprise_sound", "crab_surprise");
        crab.emptyGO = Go("Empty", go);
        // The magnet sits 2 above the crab, with speed 6 and a sphere of size 1.5.
        crab.magnet = At("Magnet", go, 0, 2, 0);
        Add<MagnetScript>(crab.magnet).speed = 6;
        Sphere(crab.magnet, 1.5f);
        return go;
    }

    static EventLevelScript Mechanics(GameObject level, LevelDataScript levelData, GameObject goldCanvas5)
    {
        // portal: opens after three actions (the pole, the child trigger, a crab)
        var portal = Add<EventLevelScript>(At("Portal", level, 74, 0, 6));
        // The portal plays "portalOpen" with delai 1. Its reward holder starts inactive and holds
        // one coin worth 5.
        portal.myAnim = Anim(portal.gameObject);
        portal.playAnim = "portalOpen";
        portal.clipPortal = Clip("portal");
        portal.delai = 1;
        portal.actionRequired = 3;
        portal.rewards = Go("Reward", portal.gameObject, false);
        Gold("Portal_gold", portal.rewards, 0, 5, goldCanvas5);
        // The pole at (72, 6) links to the portal through eventLevel. The child trigger at (73, 6)
        // holds the portal's object and the name "ActionEvent".
        var pole = Add<PoleScript>(Trigger("Pole", level, 72, 6));
        pole.myAnimator = Anim(pole.gameObject);
        pole.eventLevel = portal;
        var child = Add<OnTriggerChildScript>(Trigger("Child_trigger", level, 73, 6));
        child.parentGo = portal.gameObject;
        child.nameFonction = "ActionEvent";

        var canonPlatform = At("Canon_jump_platform", level, 42, 0, -8);
        // The two canon triggers share one platform animator. The one at x 42 names canonLevel1,
        // and the one at x 47 sets stopForceJump.
        var platformAnim = Anim(canonPlatform, false);
        var canonJump = Add<CanonJumpScript>(Trigger("Canon_jump", level, 42, -8));
        canonJump.animatorPlatform = platformAnim;
        canonJump.animName = "canonLevel1";
        var canonEnd = Add<CanonJumpScript>(Trigger("Canon_jump_end", level, 47, -8));
        canonEnd.animatorPlatform = platformAnim;
        canonEnd.stopForceJump = true;

        var speed = Add<SpeedGroundScript>(Trigger("Speed_ground", level, 8, 0, 2));
        speed.clipSpeed = Snd(speed.gameObject, "speed_ground");
        // The speed strip at x 8, size 2, has two arrow animators, Arrow_0 and Arrow_1.
        speed.animGround = Arr(2, i => Anim(speed.gameObject, "Arrow_" + i));

        var teleport = Add<TeleportDarknessScript>(Trigger("Teleport", level, 36, 8));
        // The trigger at (36, 8) exits at (39, 12), with a camera point at (39, 9, 1). Light_day
        // starts active, and Light_dark and Dark_particles start inactive.
        teleport.destination = At("Teleport_exit", level, 39, 0, 12).transform;
        teleport.destination_camera = At("Teleport_camera", level, 39, 9, 1).transform;
        teleport.currLight = Go("Light_day", level);
        teleport.newLight = Go("Light_dark", level, false);
        teleport.particles = Go("Dark_particles", level, false);
        teleport.particlesTeleport = Ps(teleport.gameObject, "Particles");
        teleport.active = true;

        Add<MagnetWallScript>(Trigger("Magnet_wall", level, 44, 3, 2)).speed = 4;
        var projectile = Add<ProjectilScript>(At("Projectile", level, 62, 0, -2));
        // The projectile has a kinematic Rigidbody with a 0.4 sphere.
        projectile.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        Sphere(projectile.gameObject, 0.4f);
        Add<DetectFireScript>(Trigger("Fire", level, 58, 3));

        // The stop platform sits at (76, −4) with its Platform animator disabled and a first
        // animation named idleBase7.
        var stopPlatform = Add<StopPlatformScript>(Trigger("Stop_platform", level, 76, -4, 2));
        stopPlatform.platformAnim = Anim(stopPlatform.gameObject, "Platform");
        stopPlatform.platformAnim.enabled = false;
        stopPlatform.levelData = levelData;
        stopPlatform.nameFirstAnim = "idleBase7";
        for (int i = 1; i <= 3; i++)
        {
            // The three poles sit at x 75, 76 and 77 with z −6. Their values are 1 to 3, and each
            // links to the same platform and level data.
            var p = Add<PoleSevenScript>(Trigger("Pole_seven_" + i, level, 74 + i, -6));
            p.value = i;
            p.myAnimator = Anim(p.gameObject);
            p.platformReady = stopPlatform;
            p.levelData = levelData;
            p.rewards = Go("Reward", p.gameObject, false);
        }

        var door = Add<BossDoorScript>(Trigger("Boss_door", level, 68, 0, 3));
        Anim(door.gameObject);
        // The bridge animator is stored in levelData.endAnim.
        levelData.endAnim = Anim(At("Boss_bridge", level, 72), false);
        var palm = Add<ShakeDecorScript>(Trigger("Palm", level, 12, 3));
        Anim(palm.gameObject);
        palm.leaf = Ps(palm.gameObject, "Leaves");
        Add<WaterScript>(At("Water", level, 40, -1, -12)).gameObject.AddComponent<MeshRenderer>().material = Mat("water");
        // Between the side-camera trigger at x 50 and the cancel trigger at x 60, the camera uses
        // the side modifier.
        Add<CameraModifierScript>(Trigger("Cam_side", level, 50, 0, 3)).curr_mod = CameraFollowScript.cam_modifier.side;
        Add<CancelModCamScript>(Trigger("Cam_cancel", level, 60, 0, 3));
        // Helpers later finds this particle system by the name "Boost_particles".
        Ps(level, "Boost_particles");
        return portal;
    }

    // small helpers of the scene and the developer's collider check
    static void Helpers(GameObject level, GameObject ui, GameObject voulpy)
    {
        // transform.Find returns null if "Boost" or "Boost_particles" is missing or renamed, and
        // the GetComponent call on that null then throws.
        var boost = ui.transform.Find("Boost").GetComponent<BoostScript>();
        boost.particleActivateBoost = level.transform.Find("Boost_particles").GetComponent<ParticleSystem>();

        // The hint starts inactive, and LateActivateScript holds it with time 2.
        var hint = Txt(ui, "Hint_jump", "Tap to jump", false);
        var late = Add<LateActivateScript>(Ui("Hint_timer", ui));
        late.go = hint.gameObject;
        late.time = 2;
        var tap = Img(ui, "Tap_hint");
        var loop = Add<LoopSpriteScript>(tap.gameObject);
        loop.reference = tap;
        // LoopSpriteScript gets tap_0 to tap_2 with delai 0.3 and the hint image as its reference.
        loop.allSprite = Arr(3, i => Sprite("tap_" + i));
        loop.delai = 0.3f;
        Add<ForceUppercaseScript>(Txt(ui, "Level_title", "level").gameObject);
        // Each OS button gets an OSHiderScript set to its own platform.
        Add<OSHiderScript>(Ui("Button_android", ui)).OS = OSHiderScript.visible.Android;
        Add<OSHiderScript>(Ui("Button_ios", ui)).OS = OSHiderScript.visible.iOS;

        // The flag sits at (79, 2), next to the stop button at x 80, with LateAnimatorScript
        // offTime 1.
        var flag = At("Flag", level, 79, 0, 2);
        Anim(flag, false);
        Add<LateAnimatorScript>(flag).offTime = 1;
        Add<DetectPlayerScript>(Trigger("Detect", level, 5));
        var scene = Add<EnableSceneScript>(Go("Scene_switch", level));
        // One Island element is given, with an empty prefab array rather than null.
        scene.element = new[] { Go("Island", scene.gameObject) };
        scene.prefab = new GameObject[0];
        var decor = Add<ExtractMeshScript>(Go("Decor", level));
        decor.target = Go("Decor_static", level);
        // Three Rock renderers sit under Decor, and Decor_static is the target.
        for (int i = 0; i < 3; i++) Add<MeshRenderer>("Rock_" + i, decor.gameObject);
        Add<GameCenterScript>(Go("GameCenter", level));
        // The test object at (30, 0.5, 0) holds Voulpy's transform and a size-1 sphere.
        var test = Add<TestScript>(At("Test", level, 30, 0.5f, 0));
        test.test = voulpy.transform;
        test.my_collider = Sphere(test.gameObject, 1);
    }

    static void Tutorial(GameObject ui, GameObject level, ETCJoystick joystick, ETCTouchPad jump, AudioSource music)
    {
        var area = Go("TutoArea");
        // One area is made per posTuto value, in declaration order. The post-increment places them
        // at x = 6 + 8i: 6, 14, 22 and so on, each with size 3.
        var places = System.Enum.GetValues(typeof(TutorialAreaScript.posTuto));
        int i = 0;
        foreach (TutorialAreaScript.posTuto place in places)
            Add<TutorialAreaScript>(Trigger("Area_" + place, area, 6 + 8 * i++, 0, 3)).currPos = place;

        var panel = Add<PanelTutoScript>(Ui("Panel_tuto", ui));
        panel.mainGO = Ui("Main", panel.gameObject);
        Anim(panel.mainGO);
        panel.valueText = Txt(panel.mainGO, "Text");
        // value holds the two hand hints in the order joystick, then jump, both inactive.
        panel.value = new[] { Ui("Hand_joystick", panel.mainGO, false), Ui("Hand_jump", panel.mainGO, false) };
        panel.joystick = joystick;
        panel.jump = jump;
        panel.musicGame = music;
        // This path only resolves because BoostUi has already built Boost/Buttons under this same
        // ui object.
        panel.boostButton = ui.transform.Find("Boost/Buttons").gameObject;
        // Two Bernard markers sit at (6, 2) and (30, 2).
        panel.bernards = new[] { At("Bernard_1", level, 6, 0, 2), At("Bernard_2", level, 30, 0, 2) };
        var bd = Add<BDScript>(Ui("BD", ui, false));
        bd.panelTuto = panel;
        // The pages Page_1 to Page_3 show bd_1 to bd_3, and the "Next" button calls Close.
        for (int p = 1; p <= 3; p++) Img(bd.gameObject, "Page_" + p).sprite = Sprite("bd_" + p);
        Btn(bd.gameObject, "Next", bd.Close);
        // The panel and the BD object link both ways: bd.panelTuto points to the panel and
        // panel.BD to the BD object.
        panel.BD = bd.gameObject;
    }
}
