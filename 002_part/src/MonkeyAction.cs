/// <summary>
/// Three monkey actions, Ready, RoleJump and Swap, numbered from zero.
/// </summary>
public enum MonkeyAction
{
    Ready,
    RoleJump,
    Swap
}
