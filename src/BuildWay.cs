//打包方式
public enum BuildWay
{
    //集合打包
    collection = 1,
    //单独打包
    single,
}
