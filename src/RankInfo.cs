/*
 * Plain data record of a rank level name with star and level counts.
 */
using UnityEngine;
using LitJson;
public class RankInfo
{
    public string rank_level;
    public int star_count;
    public int level_count;
}
