// The host's part: loads SCENE_GAME, runs frames, and turns typed commands into clicks, drags and focus changes.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Boot();
        Console.WriteLine(Show());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Run(line));
        }
        Engine.Broadcast("OnApplicationFocus", false);
    }

    /// <summary>Registers and loads the scene, runs a frame, and sends focus on.</summary>
    public static void Boot()
    {
        SceneGame.RegisterAssets();
        SceneManager.Register(GameData.SCENE_GAME, SceneGame.Build);
        SceneManager.LoadSceneAsync(GameData.SCENE_GAME);
        Engine.RunFrame();
        Engine.Broadcast("OnApplicationFocus", true);
        Engine.RunFrame();
    }

    /// <summary>Runs one typed command and returns what the player sees after it.</summary>
    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                // The last match is the topmost; a path's tail tells same-named buttons apart.
                var button = Object.FindObjectsOfType<Button>().LastOrDefault(b => ("/" + PathOf(b.transform)).EndsWith("/" + words[1]));
                if (button == null) return "no active button " + words[1];
                button.onClick.Invoke();
                break;
            case "press":
            case "drag":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                Input.SetMouseButton(true);
                break;
            case "release":
                Input.SetMouseButton(false);
                break;
            case "wait":
                for (int i = (int) Math.Round(Number(words[1]) * 60); i > 1; i--) Engine.RunFrame();
                break;
            case "focus":
                Engine.Broadcast("OnApplicationFocus", words[1] == "on");
                break;
            default:
                return "commands: click NAME | press X Y | drag X Y | release | wait SECONDS | focus on|off | quit";
        }
        Engine.RunFrame();
        return Show();
    }

    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    private static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>The game state, the hook's depth, the balance, and every active Text with its path.</summary>
    public static string Show()
    {
        var hook = Object.FindObjectOfType<HookCtrl>();
        var view = new StringBuilder();
        view.AppendLine($"state {GameState.currentState} | hook x {hook.transform.position.x:F2} depth {-hook.transform.position.y:F1} | balance ${GameData.GetCoin():N0}");
        foreach (var text in Object.FindObjectsOfType<Text>())
        {
            view.AppendLine(PathOf(text.transform) + ": " + Regex.Replace(text.text, "<[^>]*>", "").Replace("\n", " "));
        }
        view.AppendLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b => b.name)));
        return view.ToString();
    }
}
