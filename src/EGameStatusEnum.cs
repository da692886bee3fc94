/*
 * Game status phases numbered from zero, starting with initialisation.
 */
using UnityEngine;

public enum EGameStatusEnum
{
    Init,                       //初始化阶段
    MainMenu,                   //游戏主页面
    Game,
    Game02,
}
