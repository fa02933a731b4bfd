// The game_play scene. Customers stand above the counter strip (y 3), coins land on it (y 1.3),
// the equipment sits below (y -1.5 and -4.5); no two clickable colliders overlap.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public const float CounterY = 1.3f, CustomerY = 3f;

    static void GamePlay()
    {
        MainCamera();
        var canvas = Ui("Canvas", null).transform;
        var input = Add<Input_Manager>(Obj("Input_Manager"));
        var audio = AudioManager(false, false);
        var prefabs = Obj("Prefabs", null, 0, 0, null, false).transform;

        var spawn = Add<Spawn_Manager>(Obj("Spawn_Manager"));
        var shawemas = Add<Shawema_Manager>(Obj("Shawema_Manager"));
        var equipment = Add<Equipment_Manager>(Obj("Equipment_Manager"));
        var zombies = Add<Zombie_Manager>(Obj("Zombie_Manager"));
        var game = Add<Game_Manager>(Obj("Game_Manager"));
        var repoint = Add<UI_Repoint>(Obj("UI_Repoint"));

        // ---------- UI ----------
        game.day = Text("DayText", canvas, -9, 5.5f);
        game.time = Text("TimeText", canvas, 0, 5.5f);
        game.coin_text = Text("CoinText", canvas, -9, 4.8f);
        game.coin_text_an = Anim(game.coin_text.gameObject);
        game.fPS_TEXT = Text("FpsText", canvas, 9, 5.5f);
        game.clock_anim = Anim(Ui("Clock", canvas, 1, 5.5f));
        game.start_an = Anim(Ui("StartAnim", canvas, 0, 0, false));
        Button("Pause", canvas, Call(game, "pause_game"));
        game.pause_panel = Ui("PausePanel", canvas, 0, 0, false);
        var pause = game.pause_panel.transform;
        Button("Resume", pause, Call(game, "recover_game"));
        Button("Replay", pause, Call(game, "load_game_scene"));
        Button("Menu", pause, Call(game, "load_menu_scene"));
        game.bgm_slider = Slider("PauseBgm", pause, 1, Call(audio, "change_BGM_Volum"));
        game.vxf_slider = Slider("PauseSfx", pause, 1, Call(audio, "change_SXF_Volum"));
        game.end_panel = Ui("EndPanel", canvas, 0, 0, false);
        var end = game.end_panel.transform;
        game.end_coin_text = Text("EndCoins", end);
        game.end_sum_coin_text = Text("EndTotal", end);
        game.end_consumer_text = Text("EndCustomers", end);
        Button("NextDay", end, Call(game, "load_game_scene_next"));
        Button("Menu", end, Call(game, "load_menu_scene"));
        Button("Shop", end, Call(game, "load_shop_scene"));
        Button("Replay", end, Call(game, "load_game_scene"));
        game.wine_panel = Ui("WinPanel", canvas, 0, 0, false);
        var win = game.wine_panel.transform;
        game.wine_coin_text = Text("WinCoins", win);
        game.wine_sum_coin_text = Text("WinTotal", win);
        game.wine_day_text = Text("WinDay", win);
        Button("NextDay", win, Call(game, "load_game_scene_next"));
        Button("Menu", win, Call(game, "load_menu_scene"));
        repoint.day_ui = (RectTransform)game.day.transform;
        repoint.tinm_ui = (RectTransform)game.time.transform;
        repoint.coin_ui = (RectTransform)game.coin_text.transform;
        repoint.day_uipoint = Obj("DayPoint", null, -9, 5.5f);
        repoint.time_uipoint = Obj("TimePoint", null, 0, 5.5f);
        repoint.coin_uipoint = Obj("CoinPoint", null, -9, 4.8f);

        // ---------- prefabs ----------
        spawn.wandoi_bullet = Marker("PeaBullet", prefabs);
        spawn.yumi_bullet = Marker("CornBullet", prefabs);
        spawn.juanxcai_bullet = Marker("CabbageBullet", prefabs);
        spawn.Yumibin_bullet = Marker("ChipBullet", prefabs);
        spawn.camare_vxf_prefab = Sprite(Obj("ScreenSplat", prefabs));
        spawn.fire_vxf = Marker("Fire", prefabs);
        spawn.diadomd_prefab = Gem(prefabs);
        spawn.shawema_prefab = Wrap(prefabs);
        spawn.comd_shawema_prefab = DoneWrap(prefabs);
        spawn.coin_prefab = CoinPrefab(prefabs);
        spawn.shawema_target = Obj("WrapSpot", null, -2, TopRow).transform;
        spawn.shawema_food = Image("WrapIcon", prefabs);
        var tag = Add<Shawema_tag>(spawn.shawema_food.gameObject);
        tag.tag_root = Ui("TagRoot", spawn.shawema_food.transform);
        for (int i = 0; i <= (int)creat_Item.阳光菇; i++) tag.tag_list.Add(Ui("Tag" + (creat_Item)i, tag.tag_root.transform));
        spawn.dashuang_food = Image("GarlicIcon", prefabs);
        spawn.Coca_food = Image("ColaIcon", prefabs);
        spawn.coffe_food = Image("CoffeeIcon", prefabs);
        spawn.sumer_food = Image("MushroomIcon", prefabs);
        spawn.Dashuan = Food("GarlicFood", food_type.大蒜, prefabs);
        spawn.water = Food("Cup", food_type.饮料, prefabs);
        spawn.sumer = Food("Mushroom", food_type.阳光菇, prefabs);
        spawn.zombiecontain = Obj("ZombieDoor", null, -12, CustomerY).transform;
        spawn.spawn_zombie_list = new List<Zombie_Base>
        {
            Customer<Zombie_normal>("Zombie", zombie_type.普遍, prefabs),
            Customer<zombie_Reader>("Reader", zombie_type.读报, prefabs),
            Customer<Zombie_Snow>("Snow", zombie_type.雪人, prefabs),
            Customer<Zombie_Tank>("Tank", zombie_type.坦克, prefabs),
            Customer<Zombie_basketball>("Baller", zombie_type.篮球, prefabs),
        };

        // ---------- managers ----------
        shawemas.max_Create_Shawema = 1;
        shawemas.Max_Complite_Shawema = 3;
        shawemas.shawema_shaders = new[] { Marker("TableSpot0", null, -0.5f, TopRow, false), Marker("TableSpot1", null, -0.5f, -0.3f, false),
            Marker("TableSpot2", null, 0.7f, -0.3f, false) };

        equipment.normal_mate = Mat("normal");
        equipment.frezon_mate = Mat("frezon");

        zombies.spawn_rage = new Vector2(20, 40);
        zombies.up_rate_day = 10;
        zombies.zero_point = Obj("CounterZero", null, -6, CustomerY).transform;
        zombies.Gap = 3;
        zombies.one_food_rate = 4;
        zombies.two_food_rate = 3;
        zombies.three_food_rate = 2;
        zombies.four_food_rate = 1;
        zombies.thief_drop_coin = new Vector3(-4, 1.6f);
        zombies.zombie_sheet = ScriptableObject.CreateInstance<Zombie_Sheet>();
        foreach (var (kind, day) in new[] { (zombie_type.普遍, 1), (zombie_type.读报, 2), (zombie_type.雪人, 3), (zombie_type.坦克, 4), (zombie_type.篮球, 5) })
            zombies.zombie_sheet.zombie_Datas.Add(new zombie_data { zomb_type = kind, spawn_rate = 10, need_Days = day });
        zombies.thief_zombie_prefab = Thief(prefabs);
        zombies.fly_thief_prefab = Marker("FlyingThief", prefabs);
        zombies.basketball_prefab = Ball(prefabs);
        zombies.jump_zombie_prefab = Jumper(prefabs);

        // ---------- counter ----------
        var counterObj = Obj("Counter", null, -3, CounterY, "equip");
        var counter = Add<Counter_Control>(counterObj);
        counter.collect_rage = 1;
        counter.Counter_left = Obj("CounterLeft", null, -7, CounterY).transform;
        counter.Counter_right = Obj("CounterRight", null, 1, CounterY).transform;
        for (int i = -6; i <= 4; i++) Circle(counterObj, 0.55f, false, i, 0);
        counter.inpute = Input(counterObj, true, slider: Calls(Call(counter, "get_input_point")), up: Calls(Call(counter, "End_input")));

        // ---------- equipment ----------
        var dave = Dave();
        var slots = new List<Equipt_Item_Slot>();
        var has = new List<Equipment_Base>();
        has.Add(WrapMaker());
        slots.Add(Slot<Equipt_wandou_slot>("PeaSlot", Equipment_Name.豌豆槽, creat_Item.豌豆, -8, null));
        slots.Add(Slot<Equipt_Item_Slot>("CornSlot", Equipment_Name.玉米槽, creat_Item.玉米, -6, Call(dave, "auto_plant_yumi")));
        slots.Add(Slot<Equipt_Item_Slot>("CabbageSlot", Equipment_Name.卷心菜槽, creat_Item.卷心菜, -4, Call(dave, "auto_plant_juanxcai")));
        var board = Board(dave);
        slots.Add(Slot<Equipt_Item_Slot>("ChipSlot", Equipment_Name.玉米饼槽, creat_Item.玉米饼, -2, Call(board, "Check_slot_stat")));
        has.AddRange(slots);
        has.Add(board);
        has.Add(Sauce());
        has.Add(Grill());
        has.Add(Garlic(dave));
        has.Add(MushroomGrill(dave));
        has.Add(Drinks());
        has.Add(dave);
        equipment.Has_equipment = has;
        equipment.equip_slot = slots;
        Resources.Register("Plan/玉米", Plant("CornPlant", creat_Item.玉米, prefabs, null).gameObject);
        Resources.Register("Plan/卷心菜", Plant("CabbagePlant", creat_Item.卷心菜, prefabs, null).gameObject);
        Resources.Register("Plan/豌豆", Plant("PeaPlantPrefab", creat_Item.豌豆, prefabs, null).gameObject);

        PlanMenu(canvas, dave);
        zombies.King_zombie = King();
        zombies.wine_cup = Marker("WinCup", zombies.King_zombie.transform, 0, 2.5f, false);
    }

    // ---------- the plan menu ----------
    static void PlanMenu(Transform canvas, Equipt_Dave dave)
    {
        var g = Ui("PlanMenu", canvas, 6, 5);
        var menu = Add<Plan_Menu>(g);
        menu.an = Anim(g);
        menu.Dave_equip = dave;
        menu.panel_root = g.transform;
        menu.start_poimt = new Vector3(0, -1);
        menu.gap = 1.5f;
        Button("Plans", canvas, Call(menu, "show_panel"));
        Button("Pea", g.transform, Call(menu, "plan_Btn", "豌豆"));
        Button("Corn", g.transform, Call(menu, "plan_Btn", "玉米"));
        Button("Cabbage", g.transform, Call(menu, "plan_Btn", "卷心菜"));
        Button("Tortilla", g.transform, Call(menu, "Yumi_btn"));
        var garlic = Button("GarlicCard", g.transform, Call(dave, "fill_duanshuan"));
        Listen(garlic.onClick, Call(menu, "punch_anim", garlic.transform));
        garlic.gameObject.SetActive(false);
        var mushroom = Button("MushroomCard", g.transform, Call(menu, "plan_Btn", "阳光菇"));
        Listen(mushroom.onClick, Call(menu, "punch_anim", mushroom.transform));
        mushroom.gameObject.SetActive(false);
        menu.card_dashuan = garlic.gameObject;
        menu.card_sumer = mushroom.gameObject;
    }
}
