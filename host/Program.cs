using System;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads the Loading scene and runs the typed lines of standard
/// input (tap, key, slide, select, wait, show) until its end, or until the game quits.
/// </summary>
static class Program
{
    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.Setup();
        SceneManager.LoadScene("Loading");
        string _line;
        while (!Engine.HasQuit && (_line = Console.ReadLine()) != null)
        {
            Shell.Run(_line);
        }
    }
}
