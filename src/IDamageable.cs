/// <summary>
/// Anything that hitboxes, bullets, casts, javelins and hazards can hurt.
/// </summary>
public interface IDamageable
{
    void GetHit(float damage);
}
