/// <summary>
/// 顾客点的菜
/// </summary>
public enum food_type { 沙威玛, 大蒜, 阳光菇, 饮料, NUll }

/// <summary>
/// 函饼的填充物；Food_Info.item_icom 与 Shawema_tag.tag_list 按这个顺序索引
/// </summary>
public enum creat_Item { 豌豆, 玉米, 卷心菜, 玉米饼, 番茄酱, 阳光菇, Null }

/// <summary>
/// 饮料种类；可乐就是 caco
/// </summary>
public enum water_type { caco, coffe, 可乐 = caco }

public enum Equipment_Name { 大蒜, 阳光菇烤架, 饮料机, 辣椒, 烤盘, 戴夫, 豌豆槽, 玉米槽, 卷心菜槽, 玉米饼槽, 菜板, 饼铛, 圆饼, 采集机, 灌肠器 }

/// <summary>
/// 顾客种类，每种都能生成
/// </summary>
public enum zombie_type { 普遍, 读报, 雪人, 坦克, 篮球 }

public enum zombie_state { spawn_zombie, spawn_jump, spawn_car, shoot_ice, shoot_fire }

/// <summary>
/// 柜台位置；整条替换
/// </summary>
public struct counter_point
{
    public int number;
    public bool is_emopty;
}
