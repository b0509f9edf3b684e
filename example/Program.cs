/*
 * Builds the scene, then runs each line of standard input as a command until input ends or a line
 * reads quit. Run first handles the engine commands (frames, key, pause), and otherwise treats the
 * first word as a dotted path that starts at a type. The path walks through fields or properties
 * to a final field, property or method, which is read, assigned or invoked with the remaining
 * words converted by Parse. Target supplies the starting object: a scene component, else a static
 * Instance field, else a GetInstance method. After every non-empty line, whether it failed or not,
 * the current menu screen is printed.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The scene host: builds the scene, then reads commands from standard input, one a line, and
/// runs frames as the engine would.
/// </summary>
public static class Program
{
    /// <summary>
    /// Only public members are reachable, so a command can never name a private field or method.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    public static void Main()
    {
        Scene.Build();
        Console.WriteLine("screen: " + MenuFlow.Instance.GetCurrentScreen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A # starts a comment.
            line = line.Split('#')[0];
            if (line.Trim().Length == 0)
            {
                continue;
            }
            try
            {
                // The pattern treats a double-quoted run as one word and strips its quotes, so a
                // value containing spaces can be passed as a single argument.
                Run(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray());
            }
            catch (Exception e)
            {
                // Methods called through reflection wrap what they throw in
                // TargetInvocationException, so the inner exception's message is printed instead
                // of the wrapper's.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            Console.WriteLine("screen: " + MenuFlow.Instance.GetCurrentScreen());
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                EngineHost.Step(int.Parse(words[1]));
                return;
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(words[1]));
                return;
            case "pause":
                EngineHost.SendApplicationPause(bool.Parse(words[1]));
                return;
        }

        // For example, MenuFlow.Instance.GetCurrentScreen splits into the type MenuFlow, the step
        // Instance and the final name GetCurrentScreen.
        string[] path = words[0].Split('.');
        if (path.Length < 2)
        {
            throw new ArgumentException("unknown command " + words[0]);
        }
        Type type = FindType(path[0]);
        object target = Target(type);
        // Each middle segment is tried as a field first, then as a property. The type then becomes
        // the value's runtime type, so the next lookup sees the actual class; a null value at a
        // step throws here.
        for (int i = 1; i < path.Length - 1; i++)
        {
            FieldInfo step = type.GetField(path[i], Members);
            target = step != null ? step.GetValue(target) : type.GetProperty(path[i], Members).GetValue(target);
            type = target.GetType();
        }
        string name = path[path.Length - 1];
        FieldInfo field = type.GetField(name, Members);
        PropertyInfo property = type.GetProperty(name, Members);
        // Instance members need a scene object, but static ones can run with a null target.
        if (target == null && (field != null ? !field.IsStatic : property != null && !property.GetMethod.IsStatic))
        {
            throw new ArgumentException("no " + type.Name + " in the scene");
        }
        // With X.f = 5 the field is set, and the next check then prints its new value. With only
        // X.f = and no value, nothing is set and the field is just printed.
        if (field != null && words.Length == 3 && words[1] == "=")
        {
            field.SetValue(target, Parse(words[2], field.FieldType));
        }
        if (field != null && (words.Length == 1 || words[1] == "="))
        {
            Print(field.GetValue(target));
            return;
        }
        // Properties are only read; a property name followed by arguments goes on to the method
        // lookup and fails unless a method has that name.
        if (property != null && words.Length == 1)
        {
            Print(property.GetValue(target));
            return;
        }
        // Methods are matched only by name and parameter count, and the first match that
        // GetMethods returns is used among overloads of equal count.
        MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == words.Length - 1);
        if (method == null)
        {
            throw new ArgumentException(type.Name + " has no " + name + " taking " + (words.Length - 1) + " arguments");
        }
        if (target == null && !method.IsStatic)
        {
            throw new ArgumentException("no " + type.Name + " in the scene");
        }
        object[] args = method.GetParameters().Select((p, i) => Parse(words[i + 1], p.ParameterType)).ToArray();
        object result = method.Invoke(method.IsStatic ? null : target, args);
        // A returned IEnumerator is run to the end, with one engine frame between MoveNext calls;
        // yielded values are ignored. If MoveNext returns true three times and then false, this
        // reports 3 frames.
        if (result is IEnumerator routine)
        {
            int frames = 0;
            for (; routine.MoveNext(); frames++)
            {
                EngineHost.Step();
            }
            Console.WriteLine("coroutine done after " + frames + " frames");
        }
        else if (method.ReturnType != typeof(void))
        {
            Print(result);
        }
    }

    static Type FindType(string name)
    {
        // The three assemblies are searched in order, and the first type whose simple or full name
        // matches wins.
        Type type = new[] { typeof(MenuFlow).Assembly, typeof(GameObject).Assembly, typeof(Program).Assembly }
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name);
        if (type == null)
        {
            throw new ArgumentException("unknown type " + name);
        }
        return type;
    }

    /// <summary>
    /// The scene's component of the type, else the class's singleton; null for static members.
    /// </summary>
    static object Target(Type type)
    {
        if (typeof(Component).IsAssignableFrom(type))
        {
            // For a component type this picks the first object in Scene.objects, in creation
            // order, that carries it.
            GameObject owner = Scene.objects.Find(o => o.GetComponent(type) != null);
            if (owner != null)
            {
                return owner.GetComponent(type);
            }
        }
        FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
        if (instance != null)
        {
            return instance.GetValue(null);
        }
        MethodInfo getInstance = type.GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static);
        return getInstance == null ? null : getInstance.Invoke(null, null);
    }

    static object Parse(string word, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, word);
        }
        // Enums parse by member name; other types go through Convert.ChangeType with the invariant
        // culture, so 1.5 reads as one and a half whatever the machine's locale.
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    static void Print(object value)
    {
        // Collections other than strings print as [a, b, c], and null prints as null.
        if (value is IEnumerable items && !(value is string))
        {
            value = "[" + string.Join(", ", items.Cast<object>()) + "]";
        }
        Console.WriteLine(value ?? "null");
    }
}
