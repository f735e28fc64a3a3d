// One run of the game for a test: a fresh world (the engine and the game's static state), its own
// PlayerPrefs file, the start's commands, and what it printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Console.Out, LANG and the game's static fields are shared by the whole process, so parallel test
/// runs are turned off for the assembly.
/// </summary>
public sealed class Session : IDisposable
{
    /// <summary>
    /// Each session has its own prefs file, so tests never share saved data. Dispose deletes it.
    /// </summary>
    private readonly string prefs = Path.Combine(Path.GetTempPath(), "carrot-test-" + Guid.NewGuid() + ".txt");
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The console and LANG are kept so that Dispose can put them back.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly string lang = Environment.GetEnvironmentVariable("LANG");

    public Session(string language = "en_US.UTF-8")
    {
        // Set before Launch so the game sees the test's language when it starts.
        Environment.SetEnvironmentVariable("LANG", language);
        Console.SetOut(output);
        Launch();
    }

    private void Launch()
    {
        ResetStatics(typeof(Player).Assembly);
        Host.Start(prefs);
    }

    /// <summary>Quits and starts the game again on the same saved data.</summary>
    public void Restart(Action whileClosed = null)
    {
        Host.Quit();
        // Runs between quit and launch, so its changes to saved data are what the next start
        // reads.
        whileClosed?.Invoke();
        Launch();
    }

    /// <summary>Starts again with the comics seen and the saved progress set, then goes to the map.</summary>
    public string ToMap(Action progress = null)
    {
        Restart(() =>
        {
            // Marks the comics as seen, so Play goes straight to the map.
            UnityEngine.PlayerPrefs.SetInt("StartscreenManager.Comics.FirstTime", 1);
            progress?.Invoke();
        });
        return Run("click Play", "wait 0.5", "show");
    }

    /// <summary>Goes from the map into a level (1-based) as a player starts it, and closes its speech.</summary>
    public string ToLevel(int level, Action progress = null)
    {
        // Level 10 gives act 1 and index 4, so it clicks Act2 and then StartLevel 5.
        int act = (level - 1) / 5, index = (level - 1) % 5;
        ToMap(() =>
        {
            UnityEngine.PlayerPrefs.SetInt("Tasks.ListNumber", act);
            // Marks the earlier tasks of the act done, so the target task is the open one.
            for (int i = 0; i < index; i++) UnityEngine.PlayerPrefs.SetInt("Tasks." + (act + 1) + ".Complete." + i, 1);
            progress?.Invoke();
        });
        return Run("click Act" + (act + 1) + "/OpenTaskStartWindow", "click StartLevel " + (index + 1), "wait 0.5", "click SpeechPanel/Close", "wait 0.5");
    }

    /// <summary>Swipes each way in turn, letting the persons slide.</summary>
    public string Swipes(params string[] directions)
    {
        string printed = "";
        foreach (string direction in directions) printed += Run("swipe " + direction, "wait 3");
        return printed + Show();
    }

    /// <summary>
    /// The length of the output at the end of the last Run.
    /// </summary>
    private int mark;

    /// <summary>Runs the commands and returns what was printed since the last run.</summary>
    public string Run(params string[] commands)
    {
        StringBuilder sb = output.GetStringBuilder();
        foreach (string command in commands) Host.Run(command);
        // The builder keeps everything printed. Only the part after mark is returned.
        string printed = sb.ToString(mark, sb.Length - mark);
        mark = sb.Length;
        return printed;
    }

    public string Show()
    {
        return Run("show");
    }

    public void Dispose()
    {
        Host.Quit();
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("LANG", lang);
        File.Delete(prefs);
    }

    private static Dictionary<FieldInfo, object> initial;

    /// <summary>Puts every static field of the game back to its value at start (collections fresh).</summary>
    private static void ResetStatics(Assembly game)
    {
        // The snapshot is taken once, on the first launch, before any test has changed a static.
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type type in game.GetTypes())
            {
                // Static fields of open generic types cannot be read without type arguments.
                if (type.IsGenericTypeDefinition) continue;
                // Running the class constructor first means the snapshot holds the values it set.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initial)
        {
            object value = pair.Value;
            // Arrays are cloned so that writes during a test do not reach the snapshot.
            if (value is Array array) value = array.Clone();
            else if (value is ICollection && value.GetType().IsGenericType) value = Activator.CreateInstance(value.GetType(), value);
            pair.Key.SetValue(null, value);
        }
    }
}
