using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's root object: owns the game modules and the state machine, ticks both every frame and
/// runs the coroutines of plain classes.
/// </summary>
public class ClientDaemon : SingletonMonoBehaviour<ClientDaemon>, IGameModuleManager
{
    public FSMStateMachine stateMachine;
    private List<IGameModule> modules = new List<IGameModule>();

    /// <summary>
    /// UIModule loads the boot objects and the rig first: the states look them up when built or entered.
    /// </summary>
    public override void Initialize()
    {
        AddModule(new UIModule());
        AddModule(new TimerModule());

        stateMachine = new FSMStateMachine();
        stateMachine.registerState(new UpdatingState());
        stateMachine.registerState(new MainPageState());
        stateMachine.registerState(new VideoState());
        stateMachine.start();
    }

    void Update()
    {
        for (int i = 0; i < modules.Count; i++)
        {
            modules[i].Update(Time.deltaTime);
        }
        stateMachine.Update(Time.deltaTime);
    }

    #region IGameModuleManager Interface
    public bool AddModule(IGameModule module)
    {
        modules.Add(module);
        return module.Initialize(this);
    }

    public void RemoveModule(string name)
    {
        IGameModule module = FindModule(name);
        if (module != null)
        {
            module.Release();
            modules.Remove(module);
        }
    }

    public void RemoveAll()
    {
        for (int i = 0; i < modules.Count; i++)
        {
            modules[i].Release();
        }
        modules.Clear();
    }

    public IGameModule FindModule(string name)
    {
        for (int i = 0; i < modules.Count; i++)
        {
            if (modules[i].Name == name)
            {
                return modules[i];
            }
        }
        return null;
    }

    public bool HasModule(string name)
    {
        return FindModule(name) != null;
    }

    public IGameModule GetModuleByIndex(int index)
    {
        return modules[index];
    }

    public int ModuleCount
    {
        get { return modules.Count; }
    }
    #endregion
}
