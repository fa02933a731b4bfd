// The parts of game_play: equipment (inactive until Equipment_Manager activates it), prefabs under
// the inactive Prefabs root, and the King.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    const float TopRow = -1.5f, BottomRow = -4.5f;

    static T Equip<T>(string name, Equipment_Name kind, float x, float y, string layer, bool hazards, string[] clips, params string[] lists)
        where T : Equipment_Base
    {
        var g = Obj(name, null, x, y, layer, false);
        var e = Add<T>(g);
        e.equip_name = kind;
        e.audio_player = Player(g, clips, lists);
        e.effect_sprite.Add(Sprite(g));
        e.Can_fire = e.Can_Frezon = hazards;
        e.Burst_time = 3;
        return e;
    }

    static Equipt_Dave Dave()
    {
        var dave = Equip<Equipt_Dave>("Dave", Equipment_Name.戴夫, 9, -5, null, false, new[] { "talk", "eat" });
        var t = dave.transform;
        dave.wandou = Marker("DavePea", t, 0, 0, false);
        dave.yumi = Marker("DaveCorn", t, 0, 0, false);
        dave.juanxcai = Marker("DaveCabbage", t, 0, 0, false);
        dave.Yumi_ban = Marker("DaveTortilla", t, 0, 0, false);
        dave.dave_an = Anim(dave.gameObject);
        Circle(dave.gameObject, 0.8f, true);
        return dave;
    }

    static Tacoo_Equipt WrapMaker()
    {
        var e = Equip<Tacoo_Equipt>("WrapMaker", Equipment_Name.饼铛, -8, TopRow, "equip", false, new string[0]);
        e.an = Anim(Marker("WrapArm", e.transform, 0, 0.5f, false));
        Circle(e.gameObject, 0.6f);
        Input(e.gameObject, false, down: Calls(Call(e, "equipt_Action")));
        return e;
    }

    static Equipt_Item_Slot Slot<T>(string name, Equipment_Name kind, creat_Item item, float x, (Object, string, object)? autoFill)
        where T : Equipt_Item_Slot
    {
        var slot = Equip<T>(name, kind, x, BottomRow, "equip", true, new[] { "click", "plan" });
        slot.fill_Object = item;
        slot.Max_Count = 9;
        slot.plant_point = Obj(name + "PlantPoint", slot.transform, 0, -1.6f).transform;
        slot.stack_point = new Vector3(-0.6f, 0.5f);
        slot.gap_size = new Vector2(0.25f, 0.2f);
        slot.row_offset = 0.05f;
        slot.slot_image = Marker(name + "Image", slot.transform).transform;
        Circle(slot.gameObject, 0.7f);
        Input(slot.gameObject, false, down: Calls(Call(slot, "equipt_Action"), Call(slot, "Unlock_damage_state")));
        if (autoFill.HasValue) Listen(slot.auto_fill, autoFill.Value);
        if (kind == Equipment_Name.豌豆槽)
        {
            slot.Plan = Plant("PeaPlant", item, slot.plant_point, slot);
            slot.Plan.self_inite = true;
        }
        return slot;
    }

    static Plan_shoot Plant(string name, creat_Item item, Transform parent, Equipt_Item_Slot slot)
    {
        var g = Obj(name, parent, 0, 0, "equip");
        var plant = Add<Plan_shoot>(g);
        plant.an = Anim(g);
        plant.an.AddClip("shoot", 0.6f, true, false, (0.3f, "shoot_item"));
        plant.an.AddClip("solo_shoot", 0.4f, false, false, (0.2f, "solo_shoot"));
        plant.item = item;
        plant.parent_slot = slot;
        plant.shoot_point = new Vector3(0, 0.5f);
        for (int i = 1; i <= 3; i++) plant.lv_modle.Add(Marker(name + "Lv" + i, g.transform, 0, 0, false));
        plant.effect_image.Add(Sprite(g));
        plant.audio_play = Player(g, new[] { "shoot" });
        Circle(g, 0.45f);
        Input(g, false, down: Calls(Call(plant, "solo_shoot_anim")));
        return plant;
    }

    static Equip_Cuttable Board(Equipt_Dave dave)
    {
        var board = Equip<Equip_Cuttable>("Board", Equipment_Name.菜板, 1, BottomRow, "equip", false, new string[0]);
        var t = board.transform;
        board.an = Anim(board.gameObject);
        board.Cut_time = 2;
        board.slider_part = Marker("CutBar", t, 0, 0.9f, false);
        board.Cut_Slider = Image("CutSlider", board.slider_part.transform);
        board.yumi_image = Marker("BoardTortilla", t, 0, 0, false);
        board.Cut_image = Marker("BoardKnife", t);
        board.Flowe_image = Marker("BoardAuto", t, 0, 0, false);
        board.complite_part = Marker("BoardChips", t, 0, 0, false);
        Circle(board.gameObject, 0.7f);
        Input(board.gameObject, false, down: Calls(Call(board, "equipt_Action")), up: Calls(Call(board, "Stop_Cut")));
        Listen(board.auto_fill, Call(dave, "auto_fill_yumi"));
        return board;
    }

    static Equip_Lajiao_shas Sauce()
    {
        var sauce = Equip<Equip_Lajiao_shas>("Sauce", Equipment_Name.辣椒, -4.5f, TopRow, "equip", false, new string[0]);
        sauce.an = Anim(sauce.gameObject);
        sauce.an.AddClip("play", 1f, false, false, (1f, "Spaw_lajiao"));
        Circle(sauce.gameObject, 0.4f);
        sauce.input_c = Input(sauce.gameObject, true, up: Calls(Call(sauce, "equipt_Action")), dragging: Calls(Call(sauce, "Drag_Moth")));
        return sauce;
    }

    static Equipment_cook_slot Grill()
    {
        var grill = Equip<Equipment_cook_slot>("Grill", Equipment_Name.烤盘, 3, TopRow, "cook", true, new[] { "burst" });
        for (int i = 0; i < 3; i++)
        {
            var marker = Marker("GrillSpot" + i, grill.transform, i - 1, 0);
            Add<shader_trigger>(marker, s => { s.cook_slot = grill; s.number = i; });
            Circle(marker, 0.3f, true);
            grill.shawema_shader.Add(Marker("GrillGlow" + i, marker.transform, 0, 0, false));
        }
        Circle(grill.gameObject, 1.3f, true);
        Input(grill.gameObject, false, down: Calls(Call(grill, "Unlock_damage_state")));
        return grill;
    }

    static Dashuan_Contain Garlic(Equipt_Dave dave)
    {
        var garlic = Equip<Dashuan_Contain>("Garlic", Equipment_Name.大蒜, 6, TopRow, null, true, new string[0]);
        garlic.max_count = 6;
        garlic.weith_gap = 0.6f;
        garlic.height_gap = 0.6f;
        garlic.effect_obj = Marker("GarlicIce", garlic.transform, 0, 0, false);
        Circle(garlic.gameObject, 0.3f, false, -0.6f, 0);
        Input(garlic.gameObject, false, down: Calls(Call(garlic, "Unlock_damage_state")));
        Listen(garlic.auto_fill, Call(dave, "auto_fill_duanshuan"));
        return garlic;
    }

    static Equipt_Sume_Cook MushroomGrill(Equipt_Dave dave)
    {
        var grill = Equip<Equipt_Sume_Cook>("MushroomGrill", Equipment_Name.阳光菇烤架, 6, BottomRow, null, true, new string[0], "plan");
        grill.max_count = 3;
        grill.gap = 0.7f;
        grill.lv_1_image = Marker("MushroomGrillLv1", grill.transform, 0, 0, false);
        grill.lv_2_image = Marker("MushroomGrillLv2", grill.transform, 0, 0, false);
        Circle(grill.gameObject, 0.3f, false, -1.3f, 0);
        Input(grill.gameObject, false, down: Calls(Call(grill, "Unlock_damage_state")));
        Listen(grill.auto_fill, Call(dave, "auto_fill_Sumer"));
        return grill;
    }

    static Equip_Water_match Drinks()
    {
        var drinks = Equip<Equip_Water_match>("Drinks", Equipment_Name.饮料机, 9, TopRow, "equip", true, new[] { "fill" });
        var t = drinks.transform;
        drinks.an = Anim(drinks.gameObject);
        drinks.fill_time = 1.5f;
        var stack = Marker("CupStack", t, 1.5f, -0.2f);
        stack.layer = LayerMask.NameToLayer("equip");
        Circle(stack, 0.35f);
        Input(stack, false, down: Calls(Call(drinks, "Fill_Cup_caco")));
        drinks.cup_stack = stack.transform;
        drinks.cup_fill_left_point = Obj("CupLeft", t, -0.5f, -1.2f).transform;
        drinks.cup_fill_right_point = Obj("CupRight", t, 0.5f, -1.2f).transform;
        drinks.coca_anim = Marker("ColaTap", t, -0.5f, -0.5f).transform;
        drinks.coffe_anim = Marker("CoffeeTap", t, 0.5f, -0.5f).transform;
        drinks.lv1_image = Marker("DrinksLv1", t, 0, 0, false);
        drinks.lv2_image = Marker("DrinksLv2", t, 0, 0, false);
        drinks.coffe_cup_stack = Marker("CoffeeCupStack", t, 1.5f, 0.5f, false);
        Circle(drinks.gameObject, 0.5f);
        drinks.input_cont = Input(drinks.gameObject, false, down: Calls(Call(drinks, "enbale_machi"), Call(drinks, "Unlock_damage_state")),
            up: Calls(Call(drinks, "Stop_put_water")));
        return drinks;
    }

    // ---------- prefabs ----------
    static Food_Info Food(string name, food_type type, Transform prefabs)
    {
        var g = Obj(name, prefabs, 0, 0, "equip");
        var food = Add<Food_Info>(g);
        food.type = type;
        food.dont_fill_part = Marker(name + "Left", g.transform, 0, 0, false);
        food.effect_item = Sprite(g);
        Circle(g, 0.25f);
        Object dragTarget = food;
        string drag = "Drag_moth";
        if (type == food_type.饮料)
        {
            food.water_obj = Add<Wate_food>(g, w =>
            {
                w.fill_mask = Marker("CupMask", g.transform);
                w.water_value = 0.5f;
                w.coca_water = Marker("ColaWater", g.transform);
                w.coffe_water = Marker("CoffeeWater", g.transform);
                w.coca_cup = Sprite(Obj("ColaCup", g.transform));
                w.coffe_cup = Sprite(Obj("CoffeeCup", g.transform));
                w.audio_player = Player(g, new[] { "water_1", "water_2" });
            });
        }
        if (type == food_type.阳光菇)
        {
            food.Sumer_obj = Add<Sumer_food>(g, s =>
            {
                s.an = Anim(g);
                s.audio_play = Player(g, new[] { "big" });
            });
            dragTarget = food.Sumer_obj;
            drag = "Move_moth";
        }
        food.inpute = Input(g, true, up: Calls(Call(food, "Find_Zombie")), dragging: Calls(Call(dragTarget, drag)));
        return food;
    }

    static shawema Wrap(Transform prefabs)
    {
        var g = Obj("Wrap", prefabs, 0, 0, "equip");
        g.tag = "shawema";
        var wrap = Add<shawema>(g);
        var t = g.transform;
        wrap.fill_Part = Marker("WrapBase", t);
        for (int i = 0; i < 3; i++) wrap.wandous.Add(Sprite(Obj("WrapPea" + i, t)));
        for (int i = 0; i < 2; i++) wrap.juanxcais.Add(Sprite(Obj("WrapCabbage" + i, t)));
        for (int i = 0; i < 2; i++) wrap.Yumis.Add(Sprite(Obj("WrapChip" + i, t)));
        wrap.yumis = Sprite(Obj("WrapCorn", t));
        wrap.lajiao_shas = Marker("WrapSauce", t, 0, 0, false);
        wrap.tip = Marker("WrapTip", t, 0, 0.8f, false);
        wrap.fire_anim = Anim(Obj("WrapSmoke", t));
        wrap.audio_play = Player(g, new[] { "放置", "add", "黄油", "辣椒", "complite" });
        Circle(g, 0.6f);
        Input(g, false, down: Calls(Call(wrap, "Complte_Shaweima")));
        return wrap;
    }

    static com_shawema DoneWrap(Transform prefabs)
    {
        var g = Obj("DoneWrap", prefabs, 0, 0, "equip");
        var done = Add<com_shawema>(g);
        done.model = Sprite(g);
        done.Hit_Time = 2;
        var reveal = Obj("Reveal", g.transform);
        Sprite(reveal).sharedMaterial = Mat("reveal");
        done.sprit_controll = Add<SpriteRevealController>(reveal);
        done.food_info = Add<Food_Info>(g, f =>
        {
            f.type = food_type.沙威玛;
            f.dont_fill_part = Marker("DoneWrapLeft", g.transform, 0, 0, false);
            for (int i = 0; i <= (int)creat_Item.阳光菇; i++) f.item_icom.Add(Marker("Left" + (creat_Item)i, f.dont_fill_part.transform));
        });
        done.auido_play = Player(g, new[] { "drop" });
        var off = Obj("DoneWrapOff", g.transform, 0, 0, "shawe");
        off.tag = "shawema_off";
        Circle(off, 0.3f, true);
        Circle(g, 0.4f);
        done.inpute = done.food_info.inpute = Input(g, true, up: Calls(Call(done, "Up_Trigger")), dragging: Calls(Call(done, "Drag_Moth")));
        return done;
    }

    static Coin CoinPrefab(Transform prefabs)
    {
        var g = Obj("Coin", prefabs, 0, 0, "coin");
        return Add<Coin>(g, c =>
        {
            c.sprite = Sprite(g);
            c.gold = new Sprite { name = "gold" };
            c.Ying = new Sprite { name = "ying" };
            c.an = Anim(g);
            c.colider = Circle(g, 0.3f);
            c.audio_play = Player(g, new[] { "pay", "coin" });
            c.botton_value = 3;
            c.speed = 2;
        });
    }

    static GameObject Gem(Transform prefabs)
    {
        var g = Obj("Gem", prefabs);
        Add<diadomd>(g, d =>
        {
            d.cure = AnimationCurve.Linear(0, 0, 1, 1);
            d.modle = Marker("GemModel", g.transform).transform;
            d.show_point = new Vector3(0, 1);
            d.audio_play = Player(g, new[] { "show" });
        });
        return g;
    }

    static T Customer<T>(string name, zombie_type kind, Transform prefabs) where T : Zombie_Base
    {
        var g = Obj(name, prefabs, 0, 0, "zombie");
        var z = Add<T>(g);
        var t = g.transform;
        z.type = kind;
        z.max_arue_time = 30;
        z.Max_argue_Value = 100;
        z.event_argue_value = 60;
        z.Argue_pers = 1;
        z.complite_color = new Color(0.5f, 0.5f, 0.5f);
        if (z is Zombie_normal normal)
            for (int i = 0; i < 2; i++)
            {
                var model = Obj(name + "Model" + i, t);
                Sprite(model);
                normal.modle_list.Add(Anim(model));
            }
        else
        {
            var model = Obj(name + "Model", t);
            z.zombie_sprite = Sprite(model);
            // Tank and baller clips call their own methods, so their Animator sits on the root.
            z.an = Anim(z is Zombie_Tank || z is Zombie_basketball ? g : model);
        }
        if (z is Zombie_Tank tank)
        {
            z.an.AddClip("spawn", 1f, false, false, (0.5f, "spawn_thief"));
            tank.drop_thief_point = new Vector3(1.5f, 0);
        }
        if (z is Zombie_basketball baller)
        {
            z.an.AddClip("atk", 1f, false, false, (0.5f, "shoot_basketball"));
            baller.shoot_point = new Vector3(0, 1.2f);
        }
        var order = Ui(name + "Order", t, 0, 1.5f, false);
        z.UI_cavans = order;
        z.slider = Ui(name + "Patience", order.transform, -1, 0).transform;
        z.argue_slider = Add<Image>(z.slider.gameObject, i => i.fillAmount = 0);
        z.need_panel = Ui(name + "Needs", order.transform).transform;
        z.shawema_pool = Ui(name + "Wraps", z.need_panel).transform;
        z.dashuan_pool = Ui(name + "Garlics", z.need_panel).transform;
        z.Summugu_pool = Ui(name + "Mushrooms", z.need_panel).transform;
        z.water_pool = Ui(name + "Drinks", z.need_panel).transform;
        z.audio_play = Player(g, new[] { "water", "exit", "hit", "ball" }, "eat", "zombie", "argue");
        Circle(g, 1f);
        if (z is Zombie_Snow) Input(g, false, down: Calls(Call(z, "Take_zombie")));
        return z;
    }

    static Zombie_Thief Thief(Transform prefabs)
    {
        var g = Obj("Thief", prefabs, 0, 0, "equip");
        return Add<Zombie_Thief>(g, th =>
        {
            th.speed = 2;
            th.offset = new Vector2(0, -0.3f);
            th.collect_rage = 0.5f;
            th.an = Anim(g);
            th.an.AddClip("walk", 0.5f, false, false, (0f, "start_walk"));
            th.max_health = 3;
            th.modle = Marker("ThiefModel", g.transform);
            th.audio_play = Player(g, new[] { "thief", "hit", "dead", "exit" });
            Circle(g, 0.4f);
            Input(g, false, down: Calls(Call(th, "On_Hit")));
        });
    }

    static Basketball Ball(Transform prefabs)
    {
        var g = Obj("Ball", prefabs, 0, 0, "equip");
        return Add<Basketball>(g, b =>
        {
            b.an = Anim(g);
            b.an.AddClip("shoot", 2f, false, false, (1.5f, "hit_on_screen"), (2f, "return_Basketball"));
            b.an.AddClip("stop", 0.1f);
            b.an_ball = Marker("BallFlying", g.transform);
            b.drop_ball = Marker("BallDropping", g.transform, 0, 0, false);
            b.curve = AnimationCurve.Linear(0, 1, 1, 0.6f);
            Circle(g, 0.5f);
            Input(g, false, down: Calls(Call(b, "hit_ball")));
        });
    }

    static Zombie_Jump Jumper(Transform prefabs)
    {
        var g = Obj("Jumper", prefabs);
        return Add<Zombie_Jump>(g, j =>
        {
            j.an = Anim(g);
            j.an.AddClip("full", 1f, false, false, (1f, "On_wait"));
            j.an.AddClip("take", 1f, false, false, (0.5f, "Take_item"), (1f, "Return_jump_zombie"));
            j.max_health = 3;
            j.wait_time = 4;
            j.take_parent = Obj("JumperHands", g.transform, 0, 1f).transform;
            Circle(j.take_parent.gameObject, 0.45f);
            Input(j.take_parent.gameObject, false, down: Calls(Call(j, "on_hit")));
            j.audio_play = Player(g, new[] { "hit" });
        });
    }

    // ---------- the King ----------
    static zombie_king King()
    {
        var g = Obj("King", null, 4.5f, CustomerY, null, false);
        var king = Add<zombie_king>(g);
        king.Max_Zombie = 4;
        king.stage_zombe = 2;
        king.argue_time = 40;
        king.zombie_hand = Obj("KingHand", g.transform).transform;
        king.pation_slider = Image("KingPatience", g.transform, 0, 2);
        king.audio_play = Player(g, new[] { "king" });

        king.foot_part = Obj("KingFoot", g.transform);
        king.foot_anim = Anim(king.foot_part);
        Add<king_foot_anim_trigger>(king.foot_part, f => f.zombie_parent = king);
        king.foot_anim.AddClip("appear", 1f, false, true, (1f, "appear_action"));
        king.foot_anim.AddClip("put_zombie", 1f, false, false, (0.5f, "put_zombie"), (1f, "back_idle"));
        king.foot_anim.AddClip("put_jump", 1f, false, false, (1f, "exit_jump_state"));
        king.foot_anim.AddClip("put_car", 1.5f, false, false, (0.7f, "car_hit_table"), (1.5f, "exit_Car_state"));
        king.foot_anim.AddClip("exit", 1f, false, false, (1f, "complite_exit_state"));

        king.head_part = Obj("KingHead", g.transform, 0, 0, "zombie", false);
        king.Head_anim = Anim(king.head_part);
        Circle(king.head_part, 1.2f);
        king.head_control = Add<king_head_anim_trigger>(king.head_part, h =>
        {
            h.zombie_parent = king;
            h.food_cavans = Ui("KingOrder", king.head_part.transform, 0, 2, false);
            h.shawema_pool = Ui("KingWraps", h.food_cavans.transform).transform;
            h.dashuan_pool = Ui("KingGarlics", h.food_cavans.transform).transform;
            h.Summugu_pool = Ui("KingMushrooms", h.food_cavans.transform).transform;
            h.water_pool = Ui("KingDrinks", h.food_cavans.transform).transform;
            h.complite_color = new Color(0.5f, 0.5f, 0.5f);
            h.audio_play = Player(king.head_part, new[] { "eat", "wine" });
        });
        king.Head_anim.AddClip("appear", 0.5f, false, true, (0.5f, "inite_head"));
        king.Head_anim.AddClip("frezon", 1.5f, false, false, (0.1f, "enter_skill_state"), (0.7f, "ice_trigger"), (1.5f, "exit_skill_state"));
        king.Head_anim.AddClip("fire", 1.5f, false, false, (0.1f, "enter_skill_state"), (0.7f, "fire_trigger"), (1.5f, "exit_skill_state"));
        king.Head_anim.AddClip("exit", 1f, false, false, (1f, "complite_exit_state"));
        return king;
    }
}
