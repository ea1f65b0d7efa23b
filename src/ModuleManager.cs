/*
 * Keeps a list of modules and forwards the three per-frame calls to each module that implements
 * the matching lifecycle interface, in the order the modules were added.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModuleManager : SingletonMono<ModuleManager>
{
    // list of all active modules
    List<IModule> modules = new List<IModule>();

    /// <summary>
    /// Setup runs before the module joins the list; adding a module that is already present does
    /// nothing.
    /// </summary>
    public void Add(IModule module)
    {
        if (modules.IndexOf(module) == -1)
        {
            module.Setup();

            modules.Add(module);
        }
    }

    /// <summary>
    /// The module leaves the list before Uninstall runs; a module not in the list is ignored.
    /// </summary>
    public void Remove(IModule module)
    {
        if (modules.IndexOf(module) != -1)
        {
            modules.Remove(module);

            module.Uninstall();
        }
    }
   
     public void DataUpdate(float deltaTime)
     {
        for (int i = 0; i < modules.Count; i++)
        {
            if (modules[i] is ILifeUpdate)
            {
                ((ILifeUpdate)modules[i]).DataUpdate(deltaTime);
            }
        }
     }

    //FixedUpdate执行所有继承了IFixedUpdate的模块
    public void DataFixedUpdate(float deltaTime)
    {
        for (int i = 0; i < modules.Count; i++)
        {
            if (modules[i] is ILifeFixedUpdate)
            {
                ((ILifeFixedUpdate)modules[i]).FixedUpdate(deltaTime);
            }
        }        
    }

    //LateUpdate执行所有继承了ILateUpdate的模块
    public void DataLateUpdate(float deltaTime)
    {
        for (int i = 0; i < modules.Count; i++)
        {
            if (modules[i] is ILifeLateUpdate)
            {
                ((ILifeLateUpdate)modules[i]).LateUpdate(deltaTime);
            }
        }
    }
}
