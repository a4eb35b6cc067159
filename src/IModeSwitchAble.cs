//可以在 战斗模式 与 空闲模式 之间切换
public interface IModeSwitchAble
{
    void switchToBattleMode();
    void switchToIdleMode();
}
