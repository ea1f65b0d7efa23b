/// <summary>
/// Controller lifecycle calls, plus a check on whether a next behaviour value is allowed.
/// </summary>
public interface IRoleController
{
    void Init();

    void Update(float deltaTime);

    void Exit();

    bool CheckBehaviourRestrict(int next);
}
