using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the host's part: registers the game's scenes, loads scene 0 and runs typed commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            switch (w[0])
            {
                case "axis": Input.SetAxis(w[1], float.Parse(w[2])); break;
                case "key": Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
                case "touch": Touch(w); break;
                case "send": Send(w[1]); break;
                case "wait": Engine.Step(float.Parse(w[1])); Console.WriteLine(Status()); break;
                case "quit": return;
                default: Console.WriteLine("commands: axis NAME VALUE | key NAME down|up | touch OBJECT down|up [X Y] | send METHOD | wait SECONDS | quit"); break;
            }
        }
    }

    static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    // Pointer events on the named object, as the event system sends them.
    static void Touch(string[] w)
    {
        GameObject target = Find(w[1]);
        if (target == null)
        {
            Console.WriteLine("no active object " + w[1]);
            return;
        }
        var data = new PointerEventData { position = w.Length > 4 ? new Vector2(float.Parse(w[3]), float.Parse(w[4])) : new Vector2(0, 0) };
        if (w[2] == "down") target.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
        else target.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
    }

    // A button click or an animation event: the method on every active object that has it.
    static void Send(string method)
    {
        foreach (var g in Engine.SceneObjects.Where(g => g.activeInHierarchy)) g.SendMessage(method);
    }

    static string Status()
    {
        var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
        var timer = UnityEngine.Object.FindObjectOfType<TimeLeftScript>();
        var panels = Engine.SceneObjects.Where(g => g.activeInHierarchy && new[] { "PausePanel", "GameOver", "EndLevel01", "PanelDieRespawn" }.Contains(g.name));
        return $"scene {SceneManager.GetActiveScene().buildIndex}" + (player == null ? "" : $" | player {player.transform.position}") +
            $" | score {GameManager.Score} | hi {GameManager.HiScore} | gold {GameManager.GoldScore} | lives {GameManager.LifePlayer}" +
            (GameManager.instance == null ? "" : $" | health {GameManager.instance.Health}") +
            (timer == null ? "" : $" | time {timer.GetComponent<UnityEngine.UI.Text>().text}") +
            $" | timeScale {Time.timeScale} | panels [{string.Join(", ", panels.Select(g => g.name))}]";
    }
}
