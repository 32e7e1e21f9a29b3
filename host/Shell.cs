/*
 * Run splits a line into a verb, a name and a rest, then carries it out. Taps, keys, slides and
 * selections each run inside one Engine.Frame, so the lookup happens after Start and before
 * Update. A wait runs empty frames, and show prints the screen without running a frame.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs one typed line: tap NAME, key NAME, slide NAME VALUE, select NAME ITEM, wait SECONDS, show.
/// Each input line is taken in one frame of its own.
/// </summary>
public static class Shell
{
    public static void Run(string line)
    {
        // The line is split into at most three parts, so the value of a slide or select keeps its
        // spaces.
        string[] _parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (_parts.Length == 0)
        {
            return;
        }
        // A verb given alone gets an empty name.
        string _name = _parts.Length > 1 ? _parts[1] : "";
        switch (_parts[0])
        {
            case "tap":
                Engine.Frame(() => { if (!Engine.Tap(_name)) Engine.Print("cannot tap " + _name); });
                break;
            case "key":
                KeyCode _key;
                // The key name must match a KeyCode member, such as Space. Otherwise nothing is
                // pressed.
                if (Enum.TryParse(_name, out _key)) Engine.Frame(() => Engine.Press(_key));
                else Engine.Print("no key " + _name);
                break;
            case "slide":
                // The invariant culture makes "0.5" parse the same on every system.
                Engine.Frame(() => { UISlider _slider = Get<UISlider>(_name); if (_slider != null) _slider.value = float.Parse(_parts[2], CultureInfo.InvariantCulture); });
                break;
            case "select":
                Engine.Frame(() => { UIPopupList _list = Get<UIPopupList>(_name); if (_list != null) _list.value = _parts[2]; });
                break;
            case "wait":
                Wait(float.Parse(_name, CultureInfo.InvariantCulture));
                break;
            case "show":
                Engine.Print(Engine.Show().TrimEnd());
                break;
            default:
                Engine.Print("unknown line: " + line);
                break;
        }
    }

    static T Get<T>(string name) where T : Component
    {
        GameObject _target = Engine.Find(name);
        T _component = _target == null ? null : _target.GetComponent<T>();
        // Reports both a missing object and an object that lacks the component.
        if (_component == null) Engine.Print("no " + typeof(T).Name + " " + name);
        return _component;
    }

    public static void Wait(float seconds)
    {
        // Counts frames of FRAME_TIME until the total reaches the given seconds: "wait 1" runs
        // about 30 frames, and "wait 0" runs none.
        for (float _time = 0; _time < seconds; _time += Engine.FRAME_TIME)
        {
            Engine.Frame();
        }
    }
}
