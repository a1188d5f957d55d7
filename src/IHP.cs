/// <summary>
/// Contract for damageable objects: current and maximum HP, life strip, damage, destruction,
/// enabled and frozen flags.
/// </summary>
public interface IHP {
    bool IsEnabled { get; set; }

    int HP { get; set; }

    int MaxHP { get; set; }

    LifeStripScript LSS { get; set; }

    void OnHPChange();

    void DestroyObject();

    void TakeDamage(int hp);

    bool IsMainContentOfPlatform { get; set; }

    bool IsFrozen { get; set; }
}
