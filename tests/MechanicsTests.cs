/*
 * Drives level scenes with scripted commands (touches, stick moves, jumps, waits and method calls)
 * and checks the resulting positions, animator states, particle and audio playback, UI text and
 * materials. Each test loads its scene first and then runs its steps in a fixed order, because
 * later checks depend on where Voulpy or the camera ended up after earlier steps. The path helpers
 * read a transform position, an animator state or a particle system's playing flag. Near compares
 * vectors by distance within a tolerance, so small drift in movement does not fail a check.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MechanicsTests : GameTest
{
    static Vector3 Pos(string path) => Host.Find(path).transform.position;
    static string State(string path) => Get<Animator>(path).state;
    static bool Playing(string path) => Get<ParticleSystem>(path).isPlaying;

    /// <summary>
    /// Compares by Euclidean distance, not axis by axis. With the default 0.05, an actual of (39,
    /// 0.04, 12.03) against (39, 0, 12) is at sqrt(0.0016 + 0.0009) = 0.05 and passes. The failure
    /// message prints both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
        => Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + " got " + actual);

    [Fact]
    public void LevelMechanics_teleport_speed_ground_canon_jump_and_magnets_move_Voulpy()
    {
        Load("level_2");
        Do("touch Level/Teleport");
        Near(new Vector3(39, 0, 12), Pos("Voulpy"));
        Near(new Vector3(39, 9, 1), Pos("Main Camera"));
        Assert.True(Active("Level/Light_dark") && !Active("Level/Light_day") && Active("Level/Dark_particles"));
        Assert.True(Playing("Level/Teleport/Particles"));

        // Jump and release come before the wall touch so Voulpy is airborne when the pull starts.
        // His z must fall from about 12 to below 10 within 0.3 s.
        Do("jump");
        Do("release");
        Do("touch Level/Magnet_wall");
        Do("wait 0.3");
        Assert.True(Pos("Voulpy").z < 10, "the magnet wall pulls Voulpy while in the air");

        Do("touch Level/Speed_ground");
        Assert.Equal("activateBoost", State("Level/Speed_ground/Arrow_1"));
        // Reading x before moving turns the check into a distance. One second of full right input
        // on boost ground must cover 8.5 to 9.5 units.
        float x = Pos("Voulpy").x;
        Do("move 1 0");
        Do("wait 1");
        Assert.InRange(Pos("Voulpy").x - x, 8.5f, 9.5f);
        // The stick is zeroed so the canon step starts from rest.
        Do("move 0 0");

        Do("touch Level/Canon_jump");
        Assert.Equal("canonLevel1", State("Level/Canon_jump_platform"));
        Assert.True(Get<Animator>("Level/Canon_jump_platform").enabled);
        // Even with right input held, Voulpy is expected near (42, 0, -8) after half a second, so
        // the canon sets his position while it is active.
        Do("move 1 0");
        Do("wait 0.5");
        Near(new Vector3(42, 0, -8), Pos("Voulpy"));
        // Only after the end trigger does the same held input carry him past x 44.
        Do("touch Level/Canon_jump_end");
        Do("wait 0.5");
        Assert.True(Pos("Voulpy").x > 44, "Voulpy runs again once the canon lets him go");
        Do("move 0 0");

        Do("jump");
        Do("release");
        // The 0.4 s wait after release places the magnet touch late in the jump, while Voulpy is
        // falling.
        Do("wait 0.4");
        Do("touch Level/Crab_1/Magnet");
        Do("wait 0.2");
        Assert.True(Pos("Voulpy").x < 38, "the crab's magnet pulls Voulpy while he falls");
    }

    [Fact]
    public void LevelMechanics_projectile_fire_and_child_trigger()
    {
        Load("level_2");
        Do("touch Level/Projectile");
        // Touching the pickup parents the projectile under Voulpy at the Projectile_pos anchor.
        // Firing must detach it (null parent) and carry it past z 5 within half a second.
        Assert.Same(Host.Find("Voulpy").transform, Host.Find("Voulpy/Projectile").transform.parent);
        Near(Pos("Voulpy/Projectile_pos"), Pos("Voulpy/Projectile"));
        Do("call Voulpy FireProjectile");
        Do("wait 0.5");
        var projectile = Host.Find("Projectile");
        Assert.Null(projectile.transform.parent);
        Assert.True(projectile.transform.position.z > 5, "the fired projectile flies forward");

        // Fire lasts about three seconds. At 3.1 s it has stopped and smoke has started, and four
        // seconds later the smoke has stopped too.
        Do("touch Level/Fire");
        Assert.True(Playing("Voulpy/Fire"));
        Do("wait 3.1");
        Assert.False(Playing("Voulpy/Fire"));
        Assert.True(Playing("Voulpy/Smoke"));
        Do("wait 4");
        Assert.False(Playing("Voulpy/Smoke"));

        // The pole is touched before the child trigger, and the trigger is touched twice. After
        // 1.1 s the portal reports portalOpen and shows its reward.
        Do("touch Level/Pole");
        Do("touch Level/Child_trigger");
        Do("touch Level/Child_trigger");
        Do("wait 1.1");
        Assert.Equal("portalOpen", State("Level/Portal"));
        Assert.True(Active("Level/Portal/Reward"));
    }

    [Fact]
    public void LevelMechanics_stop_platform_poles_boss_door_and_shaking_decor()
    {
        Load("level_2");
        // A second touch before the pole leaves the platform at firstBase7, so repeated touches
        // alone do not advance it.
        Do("touch Level/Stop_platform");
        Assert.Equal("firstBase7", State("Level/Stop_platform/Platform"));
        Do("touch Level/Stop_platform");
        Assert.Equal("firstBase7", State("Level/Stop_platform/Platform"));
        Do("touch Level/Pole_seven_1");
        Assert.Equal("pole_down", State("Level/Pole_seven_1"));
        Assert.True(Active("Level/Pole_seven_1/Reward"));
        // Only after Pole_seven_1 is down does the next touch move the platform to secondBase7.
        Do("touch Level/Stop_platform");
        Assert.Equal("secondBase7", State("Level/Stop_platform/Platform"));

        Do("touch Level/Boss_door");
        Assert.Equal("BossDoorOpen", State("Level/Boss_door"));
        Do("touch Level/Palm");
        Assert.Equal("ShakeElement", State("Level/Palm"));
        Assert.True(Playing("Level/Palm/Leaves"));
    }

    [Fact]
    public void Camera_follows_Voulpy_takes_the_side_modifier_cancels_it_shakes_and_turns_billboards()
    {
        Load("level_2");
        // One second of movement followed by two idle seconds lets the follow settle at offset (0,
        // 9, -11) from Voulpy, within 0.1.
        Do("move 1 0");
        Do("wait 1");
        Do("move 0 0");
        Do("wait 2");
        var voulpy = Pos("Voulpy");
        Near(voulpy + new Vector3(0, 9, -11), Pos("Main Camera"), 0.1f);

        // The side modifier brings the camera to z about -10 with a pitch near 46 degrees. The
        // crab's aggro billboard must point along the camera's back vector, which means it faces
        // the camera.
        Do("touch Level/Cam_side");
        Do("wait 3");
        var cam = Host.Find("Main Camera").transform;
        Assert.InRange(cam.position.z, -10.1f, -9.9f);
        Assert.InRange(cam.eulerAngles.x, 45f, 47f);
        Near(cam.rotation * Vector3.back, Host.Find("Level/Crab_1/Aggro").transform.forward, 0.01f);

        // Cancelling returns the camera to z about -11 and a pitch near 30 degrees. The
        // eight-second wait covers the transition.
        Do("touch Level/Cam_cancel");
        Do("wait 8");
        Assert.InRange(cam.position.z, -11.1f, -10.9f);
        Assert.InRange(cam.eulerAngles.x, 29f, 31f);

        // Rest is recorded before the call. The shake must displace the camera at once and return
        // it to rest, within 0.01, after 0.2 s.
        var rest = cam.position;
        Do("call Main Camera ShakeCamera");
        Assert.True(Vector3.Distance(rest, cam.position) > 0.01f, "the shake moves the camera");
        Do("wait 0.2");
        Near(rest, cam.position, 0.01f);
        Do("wait 3");
        // After the cancel, the follow offset checked here is (0, 8, -11).
        Near(Pos("Voulpy") + new Vector3(0, 8, -11), cam.position);
    }

    [Fact]
    public void Tutorial_comic_then_joystick_and_jump_steps_and_areas_logged_once()
    {
        // With tutoFinish at 1, level_1 loads with none of the tutorial panel, comic, tutorial
        // areas or Level/Bernard_1 active.
        PlayerPrefs.SetInt("tutoFinish", 1);
        Load("level_1");
        Assert.False(Active("UI/Panel_tuto") || Active("UI/BD") || Active("TutoArea") || Active("Level/Bernard_1"));

        // Clearing the flag and reloading starts the tutorial. The start is logged to analytics,
        // the comic plays and the boost buttons stay hidden.
        PlayerPrefs.SetInt("tutoFinish", 0);
        Load("level_1");
        Assert.Contains("[analytics] LaunchTuto tuto=start", Log);
        Assert.True(Active("UI/BD") && BDScript.isPlaying);
        Assert.False(Active("UI/Boost/Buttons"));
        Assert.Equal("Welcome to Kraken Land!", TextOf("UI/Panel_tuto/Main/Text"));

        // Closing the comic stops it and starts the music. Three seconds later the panel has moved
        // to the joystick step and shows the hand pointer.
        Do("call UI/BD Close");
        Assert.False(BDScript.isPlaying);
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Do("wait 3");
        Assert.Equal("Move Voulpy with the joystick.", TextOf("UI/Panel_tuto/Main/Text"));
        Assert.True(Active("UI/Panel_tuto/Main/Hand_joystick"));

        // Moving right, then up, then releasing completes the joystick step, and the panel
        // switches to the jump hint.
        Do("move 1 0");
        Do("move 0 1");
        Do("move 0 0");
        Do("wait 3");
        Assert.Equal("Tap the screen to jump.", TextOf("UI/Panel_tuto/Main/Text"));
        Assert.True(Active("UI/Panel_tuto/Main/Hand_jump") && !Active("UI/Panel_tuto/Main/Hand_joystick"));
        // Waiting three more seconds leaves currSteps at jump, so time alone does not pass this
        // step. The joystick must still respond during it.
        Do("wait 3");
        Assert.Equal(PanelTutoScript.steps.jump, Get<PanelTutoScript>("UI/Panel_tuto").currSteps);
        float stick = Get<RectTransform>("Canvas_controller/Joystick").position.x;
        Do("move 1 0");
        Do("wait 0.5");
        Do("move 0 0");
        Assert.True(Get<RectTransform>("Canvas_controller/Joystick").position.x > stick);

        // Two jump and release pairs finish the jump step. The panel then plays popUpPanelUpgrade
        // and reaches moveTop 6.3 s later.
        Do("jump");
        Do("release");
        Do("jump");
        Do("release");
        Do("wait 3");
        Assert.Equal("Well done!", TextOf("UI/Panel_tuto/Main/Text"));
        Assert.Equal("popUpPanelUpgrade", State("UI/Panel_tuto/Main"));
        Do("wait 6.3");
        Assert.Equal("moveTop", State("UI/Panel_tuto/Main"));

        // The barrel area is touched twice, but its analytics line must appear exactly once.
        Do("touch TutoArea/Area_barril");
        Do("touch TutoArea/Area_barril");
        Assert.Single(Log, l => l == "[analytics] barril tuto=once");
    }

    [Fact]
    public void Sounds_play_effects_and_loops_unless_the_sound_setting_is_off()
    {
        Load("level_2");
        // The setting is changed after Load, so the manager is expected to read it on each call,
        // not only at start-up.
        PlayerPrefs.SetInt("soundEffect", 1);
        Do("call SoundsManager PLayButton 3");
        Do("call SoundsManager PlayLong 0");
        Assert.Contains("[sound] coin", Log);
        Assert.True(Get<AudioSource>("SoundsManager/Loop_0").isPlaying);
        Do("call SoundsManager StopAllLong");
        Assert.False(Get<AudioSource>("SoundsManager/Loop_0").isPlaying);

        // The log is cleared so the check below only sees output produced after sound is turned
        // off.
        Log.Clear();
        PlayerPrefs.SetInt("soundEffect", 0);
        Do("call SoundsManager PLayButton 3");
        Do("call SoundsManager PlayLong 1");
        Assert.DoesNotContain(Log, l => l.StartsWith("[sound]"));
        Assert.False(Get<AudioSource>("SoundsManager/Loop_1").isPlaying);
        // PlayerPrefs carry over between tests, so the setting is restored to 1.
        PlayerPrefs.SetInt("soundEffect", 1);
    }

    [Fact]
    public void TouchControls_joystick_size_for_the_screen_and_show_hide()
    {
        Load("level_2");
        // The log reports the detected screen size, and for that size the joystick is expected at
        // 100 by 100.
        Assert.Contains("Getting device inches: 5.245017", Log);
        Assert.Equal(new Vector2(100, 100), Get<RectTransform>("Canvas_controller/Joystick").sizeDelta);
        Do("move 1 0");
        Do("wait 0.5");
        Do("move 0 0");
        // After release, the joystick stays moved to the right but both its images are hidden. New
        // input shows them again.
        Assert.True(Get<RectTransform>("Canvas_controller/Joystick").position.x > 0);
        Assert.False(Get<Image>("Canvas_controller/Joystick").enabled || Get<Image>("Canvas_controller/Joystick/Thumb").enabled);
        Do("move 1 0");
        Assert.True(Get<Image>("Canvas_controller/Joystick").enabled && Get<Image>("Canvas_controller/Joystick/Thumb").enabled);
    }

    [Fact]
    public void SmallSceneHelpers_late_activation_sprites_color_uppercase_and_OS()
    {
        Load("level_2");
        // The timings chain up: tap_0 at load, tap_1 by 0.35 s, tap_0 again by 0.95 s, Flag
        // animator enabled by 1.05 s and Hint_jump active by 2.05 s.
        Assert.False(Active("UI/Hint_jump"));
        Assert.False(Get<Animator>("Level/Flag").enabled);
        // The level title is expected in upper case. The Android button is shown rather than the
        // iOS one, and the jump image starts fully transparent.
        Assert.Equal("LEVEL", TextOf("UI/Level_title"));
        Assert.True(Active("UI/Button_android") && !Active("UI/Button_ios"));
        Assert.Equal(0f, Get<Image>("Canvas_controller/jump").color.a);
        Assert.Equal("tap_0", SpriteOf("UI/Tap_hint"));
        Do("wait 0.35");
        Assert.Equal("tap_1", SpriteOf("UI/Tap_hint"));
        Do("wait 0.6");
        Assert.Equal("tap_0", SpriteOf("UI/Tap_hint"));
        Do("wait 0.1");
        Assert.True(Get<Animator>("Level/Flag").enabled);
        Do("wait 1");
        Assert.True(Active("UI/Hint_jump"));
    }

    [Fact]
    public void SmallSceneHelpers_shadow_copies_Voulpy_materials_meshes_and_shaders()
    {
        Load("level_2");
        // The shadow's animator mirrors Voulpy's own state, with walk while moving and jump after
        // a jump.
        Do("move 1 0");
        Assert.Equal("walk", State("Voulpy/Shadow"));
        Do("move 0 0");
        Do("jump");
        Do("release");
        Assert.Equal("jump", State("Voulpy/Shadow"));

        var shadow = Get<SkinnedMeshRenderer>("Voulpy/Shadow");
        Do("call Voulpy/Shadow Invisible");
        Assert.Equal("shape_invisible", shadow.material.name);
        Do("call Voulpy/Shadow Steel");
        Assert.Equal("shape_steel", shadow.material.name);
        // Visible after Steel keeps the steel material. Steel wins until RemoveSteel, which then
        // restores the visible material.
        Do("call Voulpy/Shadow Visible");
        Assert.Equal("shape_steel", shadow.material.name);
        Do("call Voulpy/Shadow RemoveSteel");
        Assert.Equal("shape_visible", shadow.material.name);

        // ExtractMesh must leave exactly three children under Level/Decor_static.
        Do("call Level/Decor ExtractMesh");
        Assert.Equal(3, Host.Find("Level/Decor_static").transform.childCount);

        // Disabling an enemy swaps its mesh shader to Toon/Grey, and enabling it restores
        // Toon/Basic Outline.
        Do("call Level/Spikes DisableEnemy");
        Assert.Equal("Toon/Grey", Get<MeshRenderer>("Level/Spikes/Mesh").material.shader.name);
        Do("call Level/Spikes EnableEnemy");
        Assert.Equal("Toon/Basic Outline", Get<MeshRenderer>("Level/Spikes/Mesh").material.shader.name);
    }
}
