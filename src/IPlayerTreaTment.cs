/// <summary>
/// Anything that a heal zone can heal.
/// </summary>
public interface IPlayerTreaTment
{
    void AddHp(float HP);
}
