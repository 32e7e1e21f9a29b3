using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs one typed line: tap NAME, key NAME, slide NAME VALUE, select NAME ITEM, wait SECONDS, show.
/// Every line but show and wait runs one frame after its input.
/// </summary>
public static class Shell
{
    public static void Run(string line)
    {
        string[] _parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (_parts.Length == 0)
        {
            return;
        }
        string _name = _parts.Length > 1 ? _parts[1] : "";
        GameObject _target = Engine.Find(_name);
        switch (_parts[0])
        {
            case "tap":
                if (!Engine.Tap(_name)) Engine.Print("cannot tap " + _name);
                break;
            case "key":
                KeyCode _key;
                if (Enum.TryParse(_name, out _key)) Engine.Press(_key);
                else Engine.Print("no key " + _name);
                break;
            case "slide":
                if (_target == null || _target.GetComponent<UISlider>() == null) Engine.Print("no slider " + _name);
                else _target.GetComponent<UISlider>().value = float.Parse(_parts[2], CultureInfo.InvariantCulture);
                break;
            case "select":
                if (_target == null || _target.GetComponent<UIPopupList>() == null) Engine.Print("no list " + _name);
                else _target.GetComponent<UIPopupList>().value = _parts[2];
                break;
            case "wait":
                Wait(float.Parse(_name, CultureInfo.InvariantCulture));
                return;
            case "show":
                Engine.Print(Engine.Show().TrimEnd());
                return;
            default:
                Engine.Print("unknown line: " + line);
                return;
        }
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        for (float _time = 0; _time < seconds; _time += Engine.FRAME_TIME)
        {
            Engine.Frame();
        }
    }
}
