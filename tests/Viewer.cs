using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the viewer as the example does (a new run: the scripts' and plug-ins' static state as at
/// program start: static fields cleared and their initializers run again), then takes the README's commands and fails on any exception a script throws.
/// </summary>
public sealed unsafe class Viewer
{
    readonly StringWriter output = new StringWriter();
    public readonly Session Session;

    public Viewer(bool lite = false, bool loaded = true)
    {
        foreach (Type type in typeof(TouchControl).Assembly.GetTypes().Concat(typeof(UILabel).Assembly.GetTypes()))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
            if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
        }
        Console.SetOut(output);
        Session = new Session(lite);
        if (loaded) Run("wait 1.2");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Session.Run(command);
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        return output.ToString();
    }

    public static GameObject Find(string path) => Session.Find(path);

    public static T Get<T>(string path) where T : Component => Session.Find(path).GetComponent<T>();
}
