using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Opens Menu, then reads one command a line and prints the screen after each.
/// Arguments: --prefs FILE (the PlayerPrefs file), --host HOST and --port PORT (the game server),
/// --seed N (the random numbers, for a game that plays the same each time).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string host = "localhost";
        int port = 9933;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") PlayerPrefs.path = args[i + 1];
            if (args[i] == "--host") host = args[i + 1];
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        Scenes.Register(host, port);
        Engine.Open("Menu");
        Console.Write(Do("wait 0"));
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            Console.WriteLine("> " + line);
            Console.Write(Do(line));
        }
        // Unity saves PlayerPrefs when the application quits.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs one command, then frames until no scene load is pending, and returns the screen.
    /// </summary>
    public static string Do(string command)
    {
        string[] words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Engine.Screen();
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "press" when target?.GetComponent<Button>() is Button button:
                if (button.interactable) button.onClick.Invoke();
                break;
            case "press" when target?.GetComponent<Toggle>() is Toggle toggle:
                toggle.isOn = !toggle.isOn;
                break;
            case "type" when target?.GetComponent<InputField>() is InputField field:
                field.text = words.Length > 2 ? words[2] : "";
                break;
            case "slide" when target?.GetComponent<Slider>() is Slider slider && words.Length > 2:
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "tap" when words.Length > 2:
                if (!Engine.Tap(int.Parse(words[1]), int.Parse(words[2].Split(' ')[0]))) return "nothing to tap there\n";
                break;
            case "back":
                Engine.PressBack();
                break;
            case "focus":
                Engine.Focus(words.Length > 1 && words[1] == "on");
                break;
            case "ad" when words.Length > 1 && words[1] == "banner":
                AMEvents.Ad.Banner.RaiseClick();
                break;
            case "ad" when words.Length > 1 && words[1] == "interstitial":
                AMEvents.Ad.Interstitial.RaiseImpression();
                break;
            case "wait" when words.Length > 1:
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                return "unknown command or no such control on the screen: " + command + "\n";
        }
        while (Engine.Frame()) { }
        return "--- " + Engine.sceneName + "\n" + Engine.Screen();
    }
}
