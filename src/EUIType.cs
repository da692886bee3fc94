/// <summary>
/// Window identifiers numbered upward from zero, so inserting a member shifts every later value.
/// </summary>
public enum EUIType
{
    UILogin = 0,
    UIMainMenu,
    UIFinish,
    UIResultWindow,
    UIWaitToStart,
    UICountdownToStart,
    UIMatching,
    UIGame,
    UIRank,
    UICharacter,
    UIShop,
    UIChooseHero,
    UIMission,
    UIChatUnit,
    UITalkWindow,
    UIFeedback,
    UISignWeek
}
