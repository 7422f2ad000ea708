/// <summary>
/// A contract with one method, FlyIntoScreen, which takes and returns nothing.
/// </summary>
public interface IBossController
{
    void FlyIntoScreen();
}
