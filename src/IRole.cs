/// <summary>
/// Role contract: a uint state made of StateType bit flags, an int behaviour from BehaviourType,
/// attachable IRoleLogic objects, bool-returning actions for idling, moving, attacking, skills,
/// taking hits and dying, plus pause and resume. Each StateType value is a distinct single bit, so
/// flags combine, e.g. FREEZE | SLOW = 0x21.
/// </summary>
public static class StateType
{
    public const uint FREEZE = 0x01;
    public const uint TAUNT = 0x02;
    public const uint SHIELD = 0x04;
    public const uint GOD = 0x08;
    public const uint FAST = 0x10;
    public const uint SLOW = 0x20;
}

public static class BehaviourType
{
    public const int IDLE = 0;
    public const int MOVING = 1;
    public const int ATTACK = 2;
    public const int SKILL = 3;
    public const int STRAKE = 4;
    public const int DEATH = 5;
}

public interface IRole
{
    uint state { get; set; }

    int behaviour { get; set; }

    void AddLogic(IRoleLogic logic);

    void RemoveLogic(IRoleLogic logic);

    bool GetState(uint stateType);

    void SetState(uint stateType, bool value);

    bool Idle();

    bool Move();

    bool Attack();

    bool UseSkill(int id);

    bool Strike(int hp, int strikeType, int atkDir, bool isNormalAtk);

    bool Dead();

    void Pause();

    void Resume();
}
