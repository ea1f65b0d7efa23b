/*
 * Base scene that holds a name and has empty Setup, DataUpdate and Uninstall hooks for subclasses.
 * GetSceneName returns the constructor's name unless it is overridden.
 */
using UnityEngine;

public class AbsScene : ILifeUpdate, IModule
{
    protected string m_SceneName;
    public AbsScene(string sceneName)
    {
        m_SceneName = sceneName;
    }

    public virtual string GetSceneName()
    {
        return m_SceneName;
    }

    public virtual void Setup()
    {

    }

    public virtual void DataUpdate(float deltaTime)
    {

    }

    public virtual void Uninstall()
    {

    }
}
