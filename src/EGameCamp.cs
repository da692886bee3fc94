/// <summary>
/// 游戏阵营
/// </summary>
public enum EGameCamp
{
    //无阵营
    None = 0,

    //阵营A
    A = 1,

    //阵营B
    B = 1 << 1,

    //AB均可
    AB = A | B,
}
