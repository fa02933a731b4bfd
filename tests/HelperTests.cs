/*
 * Drives the menu's demo buttons and the game's helper scripts: text count, fades, dropdown, digit
 * field, title tweens and curve coins, and camera letterboxing when the screen size changes. In
 * play it checks the coin return point, order tag icons, the wrap reveal shader and dragging a
 * wrap over grill spots. Each step clicks, types or moves through the Play helpers and then waits
 * before checking the end state.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class HelperTests : Play
{
    /// <summary>
    /// Reads the TMP_Text text of the object with that name.
    /// </summary>
    static string Tmp(string name) => Named(name).GetComponent<TMP_Text>().text;

    [Fact]
    public void Menu_text_dropdown_and_digit_helpers_work_from_their_buttons()
    {
        Start();
        Click("Text_ChangeValue");
        Wait(1.1f);
        Assert.Equal("100", Tmp("CountText"));
        Click("FadeTextTo_InDisable");
        Wait(1.1f);
        Assert.Equal(0f, Named("FadeText").GetComponent<TMP_Text>().color.a);
        Click("FadeTextTo_InOnEnable_1");
        Wait(1.1f);
        Assert.Equal(1f, Named("FadeText").GetComponent<TMP_Text>().color.a);

        Click("DropdownButton");
        Assert.Equal("Error: Please make a selection", Tmp("DropdownText"));
        Run("slide DropdownPlaceholder 2");
        Run("slide Dropdown 1");
        Click("DropdownButton");
        Assert.Equal("Selected values:\n1 - 2", Tmp("DropdownText"));

        Run("type DigitField 4x2 7");
        // Typing 4x2 and then 7 leaves 427, so the letter never gets into the digit field.
        Assert.Equal("427", Named("DigitField").GetComponent<TMP_InputField>().text);
        Assert.Equal(new Vector3(-7, 0, 3), Named("TestScriptObj").transform.position);
    }

    [Fact]
    public void Title_moves_scales_shakes_and_sends_coins_along_the_curve()
    {
        Start();
        var title = Named("Title").transform;
        Click("Move_Around_Start");
        Wait(0.6f);
        Assert.Equal(new Vector3(2, 4), title.localPosition);
        Click("Scale_Up");
        Wait(0.6f);
        Assert.Equal(Vector3.one * 1.5f, title.localScale);
        Click("Shake");
        Wait(0.6f);
        Assert.Equal(new Vector3(0, 4), title.localPosition);
        Click("Move_Around_Start");
        // Resetting right after starting the move returns the title to (0, 4) with scale 1 by the
        // end.
        Click("Move_Aroun_Reset");
        Click("Scale_Reset");
        Wait(0.6f);
        Assert.Equal(new Vector3(0, 4), title.localPosition);
        Assert.Equal(Vector3.one, title.localScale);
        Click("Scale_ToTarget");
        Wait(0.6f);
        Assert.Equal(new Vector3(2, 2, 1), title.localScale);
        Click("Move_TargetPosition_ToTarget");
        Wait(0.25f);
        // Midway through the move, y lies strictly between 2 and 4; by 0.6 s the target object is
        // gone and the title sits at (0, 4).
        Assert.InRange(title.localPosition.y, 2.01f, 3.99f);
        Wait(0.35f);
        Assert.Null(Named("MoveTarget"));
        Assert.Equal(new Vector3(0, 4), title.localPosition);
        Click("Move_TargetPosition_ToCurrent");
        Wait(0.6f);
        Assert.Equal(new Vector3(0, 4), title.localPosition);

        Click("Move_Curve");
        Wait(0.3f);
        // Three curve coins are children of the title at 0.3 s, and none remain by 1 s.
        Assert.Equal(3, title.Cast<Transform>().Count(t => t.name == "CurveCoin(Clone)"));
        Wait(0.7f);
        Assert.DoesNotContain(title.Cast<Transform>(), t => t.name == "CurveCoin(Clone)");
    }

    [Fact]
    public void Target_screen_letterboxes_4_3_and_pillarboxes_21_9()
    {
        Start();
        // 800 × 600 is 4:3, narrower than the 16:9 that fills the view at 1920 × 1080. The view
        // therefore keeps full width and (4/3)/(16/9) = 0.75 of the height, centred at y = 0.125.
        Run("screen 800 600");
        Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), Camera.main.rect);
        // 2520 × 1080 is 21:9, which is wider, so the width is (16/9)/(21/9) ≈ 0.762 and x is half
        // the rest, about 0.119.
        Run("screen 2520 1080");
        var rect = Camera.main.rect;
        Assert.Equal(0.762f, rect.width, 3);
        Assert.Equal((1 - rect.width) / 2, rect.x, 5);
        Run("screen 1920 1080");
        Assert.Equal(new Rect(0, 0, 1, 1), Camera.main.rect);
    }

    [Fact]
    public void Game_helpers_set_the_coin_point_tag_icons_and_follow_the_grill()
    {
        Own((Equipment_Name.烤盘, 1));
        Start("game_play");
        Assert.Equal(Named("CoinText").transform.position, Find<Game_Manager>().coin_return_point);

        var icon = Find<Spawn_Manager>().spawn_Food_image(food_type.沙威玛, null, water_type.caco, creat_Item.玉米);
        var tag = icon.GetComponent<Shawema_tag>();
        Assert.True(tag.tag_root.activeSelf);
        // The icon made with corn shows only the corn tag, and set_tag then hides the whole tag
        // root.
        Assert.Equal(new[] { "Tag玉米" }, tag.tag_list.Where(t => t.activeSelf).Select(t => t.name));
        tag.set_tag();
        Assert.False(tag.tag_root.activeSelf);

        var wrap = MakeWrap();
        var mask = wrap.sprit_controll.GetComponent<SpriteRenderer>().material;
        Assert.Equal(0, Find<Equipment_cook_slot>().put_number);
        Wait(2);
        // The reveal value falls over about 4 s: near half at 2 s and almost 0 at 4.2 s.
        Assert.InRange(mask.GetFloat("_RevealAmount"), 0.4f, 0.6f);
        Wait(2.2f);
        Assert.InRange(mask.GetFloat("_RevealAmount"), 0f, 0.1f);

        Run("press " + P(wrap.transform.position));
        // Held near the table, the wrap lights no grill spot. Over GrillSpot1, put_number becomes
        // 1 and that spot's shader shows. Moving back off gives -1 and a TableSpot0 object, which
        // lasts until release.
        Run("move 0 -1");
        Run("move 0 -0.9");
        Assert.DoesNotContain(Find<Equipment_cook_slot>().shawema_shader, s => s.activeSelf);
        Run("move " + P(Named("GrillSpot1").transform.position));
        Assert.Equal(1, Find<Equipment_cook_slot>().put_number);
        Assert.True(Find<Equipment_cook_slot>().shawema_shader[1].activeSelf);
        Run("move 0 -0.9");
        Assert.Equal(-1, Find<Equipment_cook_slot>().put_number);
        Assert.NotNull(Named("TableSpot0"));
        Run("release");
        Assert.Null(Named("TableSpot0"));
    }
}
