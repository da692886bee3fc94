/*
 * Serializable plain structs, one per configuration table, each holding a single row as public
 * fields with no logic. Several rows use int for yes/no flags and a single string for lists, so
 * readers convert those themselves; the id type also differs, being string in the bullet, item and
 * role rows and int elsewhere.
 */
using UnityEngine;

#pragma warning disable
/// <summary>
/// Activity row linking an activeValue score to a coin payout and a diamond payout.
/// </summary>
[System.Serializable]
public struct activeTabelProp
{
    public int id;//活跃度id[唯一]
    public string icon;//图标
    public int activeValue;//活跃点
    public int awardMoney;//金币奖励
    public int awardRMB;//钻石奖励
}
[System.Serializable]
public struct avatarTabelProp
{
    public int id;//ava
    public string name;
    public string res;
    public string url;
    public string attribute;
    public string image;
}
/// <summary>
/// All six values after id are float durations; the dur_player_spawn trio describes one respawn
/// delay by start, increment and upper limit.
/// </summary>
[System.Serializable]
public struct battleparamTabelProp
{
    public int id;//BP
    public float dur_heavy_stun;
    public float dur_light_stun;
    public float dur_second_touch;
    public float dur_player_spawn;//玩家初始重生时间
    public float dur_player_spawn_inc;//玩家重生增量时间
    public float dur_player_spawn_max;//玩家复生时间上限值
}
/// <summary>
/// Keyed by string id; LeadStunToDeath holds a yes/no choice as an int.
/// </summary>
[System.Serializable]
public struct bulletTabelProp
{
    public string id;
    public int LeadStunToDeath;//是否被带着造成硬直死亡
    public float LeadStunTime;//带着造成的硬直时间
    public float ImpactRatio;
    public float BoundRadius;
    public float Speed;
    public float Smooth;
    public float AngleSpeed;
    public float FlyTime;
    public int ObstacleCollision;
    public float DamageRange;
    public string FxHit;
}
[System.Serializable]
public struct gameitemsTabelProp
{
    public int id;//id
    public string name;//名字
    public string type;
}
/// <summary>
/// Hero row keyed by int id; Open is an int yes/no flag, and ExpNeed is a string, so any numeric
/// use requires parsing first.
/// </summary>
[System.Serializable]
public struct heroTabelProp
{
    public int id;//游戏角色ID
    public int Open;//初始化是否开放
    public float LeadStunTime;//带着造成的硬直时间
    public float ImpactRatio;
    public float BoundRadius;
    public float Speed;
    public string Name;//显示姓名
    public string icon;
    public string FixedIcon;//icon
    public string SuperIcon;//icon
    public string FixedSkill;
    public string PassiveSkill;
    public string SuperSkill;
    public string ExpNeed;//升级所需经验点
    public float OccupyTime;//占据罗盘所需时间
    public float StunResistance;//硬直时间抗性（长度百分比）
    public float SlowResistance;//减速效果抗性（比例百分比）
    public float ReburnSpeed;//再生速度
    public int ItemSlot;//可携带道具槽数
    public int ItemNumber;//可携带道具总数
    public string AvatarList;//皮肤动态包名字
    public string AttributeInfo;//属性介绍
    public string Story;//背景故事
    public string SuperName;//超级技能名称
    public string SuperInfo;//超级技能介绍
    public string PassiveName;//被动技能名称
    public string PassiveInfo;//被动技能介绍
    public string Sound;//语音动态包名字
    public string SayWords;
}
/// <summary>
/// Keyed by string id, unlike most rows here; auto_use and limit are ints.
/// </summary>
[System.Serializable]
public struct itemTabelProp
{
    public string id;//id
    public string name;//name
    public int auto_use;//auto_use
    public int limit;//limit
    public float dur_stop_after_using;//dur_stop_after_using
    public string res_name;//res_name
    public string sound;
}
/// <summary>
/// Mission row; each of arg1 to arg3 pairs with the matching _condition field.
/// </summary>
[System.Serializable]
public struct missionTabelProp
{
    public int id;//任务ID
    public string name;//显示名称
    public string info;//描述
    public string icon;//图标图集名字
    public int type;//类型
    public int progressType;//进度类型
    public string awardType;//奖励种类
    public int awardValue;//奖励值
    public int exp;//经验值
    public int active;//活跃度
    public int arg1;//参数1
    public int arg1_condition;//参数1取值条件
    public int arg2;//参数2
    public int arg2_condition;//参数2取值条件
    public int arg3;//参数3
    public int arg3_condition;//参数3取值条件
}
[System.Serializable]
public struct randomnameTabelProp
{
    public int id;//ID
    public string en;
    public string cn;
}
[System.Serializable]
public struct rankTabelProp
{
    public int id;//id
    public string name;//name
    public int level_count;//level_count
    public int star_count;//star_count
}
/// <summary>
/// res_type and buildway are plain ints; AssetType and BuildWay both start at 1, so a value of 0
/// matches no member of either when cast.
/// </summary>
[System.Serializable]
public struct resTabelProp
{
    public int id;//id[唯一]
    public string name;//名字[临时先不用]
    public string path;//资源路径
    public int res_type;//资源类型
    public int preload;//是否预加载
    public int buildway;//载入方式
    public string bundleName;//bundle名字
    public string bundleMD5;//bundle地址MD5
}
/// <summary>
/// Keyed by string id; its five float fields also appear in the bullet row, and all but Smooth in
/// the hero row.
/// </summary>
[System.Serializable]
public struct roleTabelProp
{
    public string id;
    public float LeadStunTime;//带着造成的硬直时间
    public float ImpactRatio;
    public float BoundRadius;
    public float Speed;
    public float Smooth;
}
/// <summary>
/// Price is an int amount in the currency named by the moneyType string.
/// </summary>
[System.Serializable]
public struct shopTabelProp
{
    public int id;//id
    public string type;//type
    public string image;//image
    public string atlas;//atlas
    public int goods_id;//goods_id
    public string name;//name
    public int volume;//volume
    public string moneyType;//unit_money_type
    public int price;//unit_money_price
}
/// <summary>
/// rewards holds a whole gift list in one string, so consumers must parse it.
/// </summary>
[System.Serializable]
public struct signTabelProp
{
    public int id;//id
    public string rewards;//礼品列表
}
#pragma warning restore
