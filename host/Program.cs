// The host: does the Unity player's part for src/ and no more. It builds each scene as the
// editor's inspector would have wired it, reads one command a line (a shown button or toggle by
// name, or the keys space and e), runs frames until no coroutine runs and prints what is shown.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Host.Start(!args.Contains("--client"));
Console.WriteLine(string.Join("\n", Host.Show()));
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
    Console.WriteLine(Host.Command(line.Trim()) ?? string.Join("\n", Host.Show()));

public static class Host
{
    static readonly string[] parts = { "hair", "eyes", "nose", "mouth" };

    /// <summary>Blank placeholder art ("hair 0", ...), built once so that both player scenes hold
    /// the same sprites in the same order: the players compare indices aloud.</summary>
    static readonly Sprite[][] art = parts.Select((part, i) => Enumerable.Range(0, new[] { 5, 4, 3, 6 }[i])
        .Select(n => new Sprite { name = part + " " + n }).ToArray()).ToArray();

    /// <summary>Opens MainMenu as the network host (server) or as a client.</summary>
    public static void Start(bool server)
    {
        Engine.isServer = server;
        Engine.quit = false;
        Engine.build = Build;
        Engine.Load("MainMenu");
        Run();
    }

    /// <summary>Clicks a shown button, flips a shown toggle or presses a key, then runs frames;
    /// returns what went wrong, or null.</summary>
    public static string Command(string line)
    {
        var shown = Engine.objects.FirstOrDefault(o => o.name == line && o.activeInHierarchy);
        if (line == "space" || line == "e") Engine.Press(line);
        else if (shown?.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = !toggle.isOn;
        else if (shown?.GetComponent<Button>() is Button button) button.onClick.Invoke();
        else return $"No button or toggle named '{line}' is shown.";
        Run();
        return null;
    }

    static void Run()
    {
        do Engine.Frame(); while (Engine.Busy);
    }

    /// <summary>The scene's name, then each shown object with its text, sprite, toggle state or
    /// button label.</summary>
    public static List<string> Show()
    {
        var lines = new List<string> { "== " + Engine.scene };
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && o.parent?.GetComponent<Button>() == null))
        {
            var shown = o.GetComponent<Text>()?.text.Replace("\n", " / ") ?? o.GetComponent<SpriteRenderer>()?.sprite?.name
                ?? (o.GetComponent<Toggle>() is Toggle t ? (t.isOn ? "[x]" : "[ ]") : null)
                ?? (o.GetComponent<Button>() != null ? "button " + o.GetComponentInChildren<Text>().text : null);
            if (shown != null) lines.Add($"  {o.name}: {shown}");
        }
        return lines;
    }

    static void Build(string scene)
    {
        if (scene == "MainMenu")
        {
            var menu = Add<MainMenu>("MainMenu");
            (menu.player1, menu.player2, menu.credits, menu.exit, menu.back) =
                (Btn("player1", "Player 1"), Btn("player2", "Player 2"), Btn("credits", "Credits"), Btn("exit", "Exit"), Btn("back", "Back"));
            menu.creditsText = Txt("creditsText", "Credits: this game's developers.").gameObject;
            menu.instructions = Txt("instructions", "Player 1 sits in the office, Player 2 on the factory floor.").gameObject;
            return;
        }
        // FaceCreator is Player 1's (FaceSelector rolls the face), FaceSelector Player 2's (FaceGenerator rebuilds it).
        MonoBehaviour face = scene == "FaceCreator" ? Add<FaceSelector>("FaceSelector") : Add<FaceGenerator>("FaceGenerator");
        var renderers = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            Set(face, new[] { "hairs", "eyes", "noses", "mouths" }[i], art[i]);
            renderers[i] = Add<SpriteRenderer>(char.ToUpper(parts[i][0]) + parts[i][1..]);
            Set(face, renderers[i].gameObject.name, renderers[i].gameObject);
        }
        Set(face, "verify", Btn("verify", "Verify"));
        Set(face, "Answers", Txt("Answers", ""));
        Set(face, "menu", Btn("menu", "Menu"));
        if (face is FaceSelector selector)
        {
            selector.Text = Txt("Text", "");
            selector.Score = Txt("Score", "");
            foreach (var part in parts) Set(face, part + "Toggle", Add<Toggle>(part + "Toggle"));
            var score = Add<ScoreScript>("ScoreScript");
            score.scoreText = Txt("scoreText", "");
            score.generatedFace = renderers;
        }
        else
        {
            foreach (var part in parts)
            {
                Set(face, part + "Up", Btn(part + "Up", "^"));
                Set(face, part + "Down", Btn(part + "Down", "v"));
            }
        }
        // The briefing: BossScript on a panel with two Next buttons, of which AssignPlayers shows one.
        var panel = new GameObject("panel");
        var boss = panel.AddComponent<BossScript>();
        Set(boss, "panel", panel);
        Set(boss, "p1instruct", Txt("p1instruct", "", panel));
        var p1 = Btn("P1", "Next", panel);
        p1.onClick.AddListener(boss.P1Instruction);
        var p2 = Btn("P2", "Next", panel);
        p2.onClick.AddListener(boss.P2Instruction);
        var assign = panel.AddComponent<AssignPlayers>();
        Set(assign, "P1", p1.gameObject);
        Set(assign, "P2", p2.gameObject);
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() =>
        new GameObject(name) { parent = parent }.AddComponent<T>();

    static Text Txt(string name, string text, GameObject parent = null)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, string label, GameObject parent = null)
    {
        var button = Add<Button>(name, parent);
        Txt(name + " label", label, button.gameObject);
        return button;
    }

    /// <summary>Sets a field as Unity's serializer does, private [SerializeField] ones too.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}
