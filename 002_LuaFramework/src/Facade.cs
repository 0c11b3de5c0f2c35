using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the commands (by message name) and the managers (by key) of the framework.
/// The constructor calls InitFramework, where subclasses register their commands.
/// </summary>
public class Facade
{
    private readonly Dictionary<string, Type> m_commands = new Dictionary<string, Type>();
    private readonly Dictionary<string, object> m_managers = new Dictionary<string, object>();

    protected Facade()
    {
        InitFramework();
    }

    protected virtual void InitFramework()
    {
    }

    /// <summary>
    /// Maps a message name to a command type (an ICommand with a public parameterless constructor).
    /// </summary>
    public void RegisterCommand(string commandName, Type commandType)
    {
        m_commands[commandName] = commandType;
    }

    public void RemoveMultiCommand(params string[] commandNames)
    {
        foreach (string name in commandNames)
        {
            m_commands.Remove(name);
        }
    }

    /// <summary>
    /// Creates the command mapped to the name and runs it at once; an unknown name does nothing.
    /// </summary>
    public void SendMessageCommand(string message, object body = null)
    {
        Type commandType;
        if (message == null || !m_commands.TryGetValue(message, out commandType))
        {
            return;
        }
        ICommand command = (ICommand)Activator.CreateInstance(commandType);
        command.Execute(new Message(message, body));
    }

    /// <summary>
    /// Adds T to the scene object "GameManager" and keeps it under the key.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component
    {
        GameObject go = GameObject.Find("GameManager");
        if (go == null)
        {
            Debug.LogError("AddManager " + typeName + ": no GameManager object in the scene");
            return null;
        }
        T manager = go.AddComponent<T>();
        m_managers[typeName] = manager;
        return manager;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        object manager;
        if (!m_managers.TryGetValue(typeName, out manager))
        {
            return null;
        }
        return manager as T;
    }
}
