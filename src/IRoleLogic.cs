/// <summary>
/// Optional per-frame hooks taking elapsed time, and IRoleLogic, the Init/DataUpdate/Exit unit that
/// IRole.AddLogic accepts.
/// </summary>
public interface ILifeUpdate
{
    void DataUpdate(float deltaTime);
}

public interface ILifeLateUpdate
{
    void LateUpdate(float deltaTime);
}

public interface ILifeFixedUpdate
{
    void FixedUpdate(float deltaTime);
}

public interface IRoleLogic
{
    void Init();

    void DataUpdate(float deltaTime);

    void Exit();
}
