// The three scenes, set up in code as the engine's scene files would hold them. Art is blank.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The names are the strings scenes are loaded by, such as the host's default "menu_scene";
    /// each maps to the method that builds that scene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("menu_scene", Menu);
        Engine.RegisterScene("Store", Store);
        Engine.RegisterScene("game_play", GamePlay);
    }

    /// <summary>
    /// Tagged MainCamera and placed at z -10, in front of objects at z 0; Target_screen rides on
    /// the same object.
    /// </summary>
    static Camera MainCamera()
    {
        var g = Obj("Main Camera", null, 0, 0);
        g.tag = "MainCamera";
        g.transform.position = new Vector3(0, 0, -10);
        var cam = Add<Camera>(g);
        Add<Target_screen>(g);
        return cam;
    }

    /// <summary>
    /// Bgm and Vxf are child objects whose AudioSources fill Bgm_aduio and Vxf_audio; shop and menu
    /// go straight into the flags, true, true for the menu and true, false for the store.
    /// </summary>
    static Audio_Manager AudioManager(bool shop, bool menu)
    {
        var g = Obj("Audio_Manager");
        var bgm = Add<AudioSource>(Obj("Bgm", g.transform));
        var vxf = Add<AudioSource>(Obj("Vxf", g.transform));
        return Add<Audio_Manager>(g, a =>
        {
            a.Bgm_aduio = bgm;
            a.Vxf_audio = vxf;
            a.is_shop_scene = shop;
            a.is_menu_scene = menu;
            // Each item's name is the string its clip is made from.
            foreach (var n in new[] { "bgm", "商店Bgm", "正常Bgm", "僵王Bgm", "first", "boss_wine", "time_end", "defend", "wine" })
                a.audio_items.Add(new audio_Item { auido_name = n, auidoclip = Clip(n) });
        });
    }

    /// <summary>
    /// Each button is bound by method name to menu_control, so "click King" in the host runs
    /// load_scene_zombieking.
    /// </summary>
    static void Menu()
    {
        MainCamera();
        var canvas = Ui("Canvas", null).transform;
        var menu = Add<menu_control>(Obj("Menu"));
        menu.title_rect = (RectTransform)Ui("Title", canvas, 0, 4).transform;
        menu.title_rect.rect = new Rect(0, 0, 600, 200);
        // NewGame and Continue run the same method; their GameObjects are kept in menu_control's
        // fields.
        menu.newgame_btn = Button("NewGame", canvas, Call(menu, "load_scene_normal")).gameObject;
        menu.continue_btn = Button("Continue", canvas, Call(menu, "load_scene_normal")).gameObject;
        Button("King", canvas, Call(menu, "load_scene_zombieking"));
        Button("Store", canvas, Call(menu, "load_scene_store"));
        Button("Clear", canvas, Call(menu, "clear_archivedata"));
        Button("Settings", canvas, Call(menu, "updeta_audio_slider"));
        Button("Exit", canvas, Call(menu, "exit_game"));
        menu.day_text = Text("DayText", canvas);
        menu.time_text = Text("TimeText", canvas);
        menu.coin_text = Text("CoinText", canvas);
        // Both sliders call their save method on change, so "slide BgmSlider 0.5" in the host
        // reaches save_bgm_value.
        menu.bgm_slider = Slider("BgmSlider", canvas, 1, Call(menu, "save_bgm_value"));
        menu.sxf_slider = Slider("SfxSlider", canvas, 1, Call(menu, "save_sfx_value"));
        AudioManager(true, true);
        Add<ArchiveData_manager>(Obj("ArchiveData_manager"));

        // The reward panel, hidden until RewardOpen.
        var mask = Ui("RewardMask", canvas, 0, 0, false);
        var panelObj = Ui("RewardPanel", canvas, 0, 0, false);
        var panel = Add<sanlian_panel>(panelObj);
        panel.an = Anim(panelObj);
        // One 1-second clip, neither looping nor started on enable; its event at 1 s calls
        // complite_anim on the panel object's scripts, so it runs only after isclick is triggered.
        panel.an.AddClip("isclick", 1f, false, false, (1f, "complite_anim"));
        panel.parent = panelObj;
        panel.mask = mask;
        // Both result texts start hidden under the panel.
        panel.complite_sanlian_text = Text("RewardDone", panelObj.transform, 0, 0, "+300", false).gameObject;
        panel.had_sanlian_text = Text("RewardHad", panelObj.transform, 0, -1, "already had", false).gameObject;
        Button("RewardClaim", panelObj.transform, Call(panel, "trigger_sanlian"));
        Button("RewardClose", panelObj.transform, Call(panel, "hide_panel"));
        // One button makes two calls, showing the mask and then the panel.
        Button("RewardOpen", canvas, Call(mask, "SetActive", true), Call(panelObj, "SetActive", true));

        // Helper components the code names no scene for.
        var anim = Add<UI_Animation_Other>(menu.title_rect.gameObject);
        Set(anim, "duration", 0.5f);
        Set(anim, "distance", 2f);
        Set(anim, "value_ScaleMultiplier", 1.5f);
        Set(anim, "position_MoveToTarget", new Vector3(0, 2, 0));
        // The move target, curve ends and middle point are UI objects of their own: start (-4,
        // -4), middle (0, 2), end (4, 4).
        Set(anim, "object_MoveToTarget", Ui("MoveTarget", canvas, 0, 2));
        Set(anim, "startPoint_Curve", (RectTransform)Ui("CurveStart", canvas, -4, -4).transform);
        Set(anim, "endPoint_Curve", (RectTransform)Ui("CurveEnd", canvas, 4, 4).transform);
        Set(anim, "middelPosit_Curve", new[] { (RectTransform)Ui("CurveMiddle", canvas, 0, 2).transform });
        Set(anim, "isMove_Curve_PrescribedRoute", true);
        Set(anim, "objectNumber_Curve", 3);
        Set(anim, "object_Curve", Image("CurveCoin", canvas, -4, -4).gameObject);
        Set(anim, "value_TargetScale", new Vector3(2, 2, 1));
        // One button per method, named after it: "click Scale_Up" in the host calls Scale_Up.
        foreach (var m in new[] { "Move_TargetPosition_ToCurrent", "Move_TargetPosition_ToTarget", "Move_Curve", "Move_Around_Start",
                     "Move_Aroun_Reset", "Scale_Up", "Scale_Reset", "Scale_ToTarget", "Shake" })
            Button(m, canvas, Call(anim, m));

        var textAnim = Add<UI_Animation_Text>(Obj("TextAnimation"));
        Set(textAnim, "duration", 1f);
        Set(textAnim, "text_ChangeValue", Add<TextMeshProUGUI>(Ui("CountText", canvas)));
        Set(textAnim, "changeValue_Start", 0f);
        Set(textAnim, "changeValue_End", 100f);
        Set(textAnim, "text_Fade", Add<TextMeshProUGUI>(Ui("FadeText", canvas), t => t.text = "fade"));
        // Same pattern for the text animation's methods.
        foreach (var m in new[] { "Text_ChangeValue", "FadeTextTo_InOnEnable", "FadeTextTo_InDisable", "FadeTextTo_InOnEnable_1", "FadeTextTo_InDisable_1" })
            Button(m, canvas, Call(textAnim, m));

        var dropdowns = Add<DropdownSample>(Obj("DropdownSample"));
        Set(dropdowns, "text", Add<TextMeshProUGUI>(Ui("DropdownText", canvas)));
        Set(dropdowns, "dropdownWithoutPlaceholder", Add<TMP_Dropdown>(Ui("Dropdown", canvas)));
        var placeholder = Add<TMP_Dropdown>(Ui("DropdownPlaceholder", canvas));
        // The second dropdown's value starts at -1, so it begins with no option chosen, unlike the
        // other.
        Set(placeholder, "m_Value", -1);
        Set(dropdowns, "dropdownWithPlaceholder", placeholder);
        Button("DropdownButton", canvas, Call(dropdowns, "OnButtonClick"));

        // Characters typed into DigitField pass through a digit validator.
        Add<TMP_InputField>(Ui("DigitField", canvas), f => f.inputValidator = ScriptableObject.CreateInstance<TMP_DigitValidator>());

        // TestScript sits at x 3 and is given a separate object as its obj.
        var test = Add<test_script>(Obj("TestScript", null, 3, 0));
        test.obj = Obj("TestScriptObj");
    }

    /// <summary>
    /// A smaller scene: camera, canvas, an audio manager flagged for the shop but not the menu, and
    /// Store_control with its panel.
    /// </summary>
    static void Store()
    {
        MainCamera();
        var canvas = Ui("Canvas", null).transform;
        AudioManager(true, false);
        var store = Add<Store_control>(Obj("Store_control"));
        store.pause_panel = Ui("StorePanel", canvas);
        Button("Back", canvas, Call(store, "load_menu_scene"));
        // ClosePanel is a child of the panel, not of the canvas.
        Button("ClosePanel", store.pause_panel.transform, Call(store, "hide_panel"));
    }
}
