/*
 * Drives the game as a player would, through Host.Start, Host.Command and Host.Show, and checks
 * what each scene then shows. Open rebuilds MainMenu and clicks one button, so a test that calls
 * it again begins from a freshly loaded scene. Shown and Face read the printed lines, and Script
 * reaches into the live components to learn the random indices a scene picked.
 */
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the engine stand-in is static.
public class JobTests
{
    /// <summary>
    /// Capitalised to match the renderer object names that the host derives from its lower-case
    /// part names.
    /// </summary>
    static readonly string[] parts = { "Hair", "Eyes", "Nose", "Mouth" };

    /// <summary>What the host shows for the named object, or null when it is hidden.</summary>
    static string Shown(string name) =>
        Host.Show().FirstOrDefault(l => l.StartsWith($"  {name}: "))?[(name.Length + 4)..];

    /// <summary>
    /// Takes the first component of type T across all objects; First throws when the scene holds
    /// none.
    /// </summary>
    static T Script<T>() where T : Component =>
        Engine.objects.Select(o => o.GetComponent<T>()).First(s => s != null);

    static void Open(string button, bool server = true)
    {
        Host.Start(server);
        // Command returns null only when the button was shown and clicked.
        Assert.Null(Host.Command(button));
    }

    static string Face() => string.Join(",", parts.Select(Shown));

    [Fact]
    public void MainMenuOpensScenesSwapsCreditsAndExits()
    {
        // Each Open restarts at MainMenu, so the three button checks are independent.
        Open("player1");
        Assert.Equal("FaceCreator", Engine.scene);
        Open("player2");
        Assert.Equal("FaceSelector", Engine.scene);
        Open("credits");
        Assert.NotNull(Shown("creditsText"));
        Assert.NotNull(Shown("back"));
        Assert.All(new[] { "player1", "player2", "credits", "instructions" }, n => Assert.Null(Shown(n)));
        Host.Command("back");
        Assert.Null(Shown("creditsText"));
        Assert.Null(Shown("back"));
        Assert.All(new[] { "player1", "player2", "credits", "instructions", "exit" }, n => Assert.NotNull(Shown(n)));
        Assert.False(Engine.quit);
        Host.Command("exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BriefingShowsNextTextEachPressAndFifthHidesPanel()
    {
        Open("player1");
        var texts = new List<string> { Shown("p1instruct") };
        for (int i = 0; i < 4; i++)
        {
            Host.Command("P1");
            texts.Add(Shown("p1instruct"));
        }
        Assert.StartsWith("Welcome", texts[0]);
        Assert.StartsWith("Good luck", texts[4]);
        Assert.Equal(5, texts.Distinct().Count());
        Host.Command("P1");
        Assert.Null(Shown("p1instruct"));
        Assert.Null(Shown("P1"));
    }

    [Fact]
    public void HostShowsPlayerOnesNextAndClientPlayerTwos()
    {
        Open("player1");
        Assert.NotNull(Shown("P1"));
        Assert.Null(Shown("P2"));
        Open("player2", server: false);
        Assert.Null(Shown("P1"));
        Host.Command("P2");
        Assert.StartsWith("Your friend up in the office", Shown("p1instruct"));
    }

    /// <summary>
    /// Frames are stepped by hand here, not through Command, so the faces shown mid-generation can
    /// be sampled while the coroutine still runs.
    /// </summary>
    [Fact]
    public void SpaceRollsAFaceThenShowsVerify()
    {
        Open("player1");
        Assert.Null(Shown("verify"));
        Engine.Press("space");
        Engine.Frame();
        Assert.Equal("Generating...", Shown("Text"));
        var faces = new HashSet<string>();
        while (Engine.Busy)
        {
            faces.Add(Face());
            Engine.Frame();
        }
        // More than one distinct face proves the parts change during generation, not just once at
        // the end.
        Assert.True(faces.Count > 1);
        Assert.Equal("Generation complete!", Shown("Text"));
        Assert.Equal("button Verify", Shown("verify"));
    }

    [Fact]
    public void SpaceIsIgnoredUntilTheRoundEnds()
    {
        Open("player1");
        // Command runs frames until nothing is busy, so this space already completes a whole
        // generation.
        Host.Command("space");
        var face = Face();
        Host.Command("space");
        Host.Command("verify");
        Host.Command("space");
        Assert.Equal(face, Face());
        // After the second verify the button relabels itself, and the space presses in between
        // left the face untouched.
        Assert.Equal("button Next Face!", Shown("verify"));
        Host.Command("verify");
        Host.Command("space");
        Assert.Equal("Generation complete!", Shown("Text"));
    }

    /// <summary>
    /// Toggles stay hidden until the first verify reveals the numbers; the second verify scores the
    /// toggled parts, here hair and nose for 6.
    /// </summary>
    [Fact]
    public void VerifyShowsNumbersThenScoresToggledPartsAndStartsNewRound()
    {
        Open("player1");
        Host.Command("space");
        Assert.Null(Shown("hairToggle"));
        Host.Command("verify");
        var s = Script<FaceSelector>();
        Assert.Equal($"Hair: {s.hi} / Eyes: {s.ei} / Nose: {s.ni} / Mouth: {s.mi}", Shown("Answers"));
        Assert.Equal($"hair {s.hi}", Shown("Hair"));
        Host.Command("hairToggle");
        Host.Command("noseToggle");
        Host.Command("verify");
        Assert.Equal("Current Score: 6", Shown("Score"));
        Assert.Equal("Press Space to Begin!", Shown("Text"));
        Assert.All(new[] { "verify", "Answers", "hairToggle" }, n => Assert.Null(Shown(n)));
    }

    [Fact]
    public void ScoreAddsPartValuesAndAllFourBonusThenClearsToggles()
    {
        Open("player1");
        // Two rounds, the first with eyes and mouth toggled, the second with all four; the score
        // accumulates across rounds to 20.
        foreach (var toggled in new[] { new[] { "eyes", "mouth" }, new[] { "hair", "eyes", "nose", "mouth" } })
        {
            Host.Command("space");
            Host.Command("verify");
            foreach (var part in toggled) Host.Command(part + "Toggle");
            Host.Command("verify");
        }
        Assert.Equal("Current Score: 20", Shown("Score"));
        Host.Command("space");
        Host.Command("verify");
        // A fresh round's verify shows the toggles again, all cleared by the previous scoring.
        Assert.All(parts, p => Assert.Equal("[ ]", Shown(p.ToLower() + "Toggle")));
    }

    [Fact]
    public void FloorStartsWithRandomFaceAndERollsAnother()
    {
        Open("player2");
        var g = Script<FaceGenerator>();
        Assert.Equal($"hair {g.hi},eyes {g.ei},nose {g.ni},mouth {g.mi}", Face());
        var start = Face();
        // Up to 50 presses, because a random roll can repeat the current face.
        for (int i = 0; i < 50 && Face() == start; i++) Host.Command("e");
        Assert.NotEqual(start, Face());
    }

    [Fact]
    public void ArrowsStepTheShownPartAndWrapBothWays()
    {
        Open("player2");
        var g = Script<FaceGenerator>();
        // The host builds 5, 4, 3 and 6 sprites for hair, eyes, nose and mouth.
        var counts = new[] { g.hairs.Length, g.eyes.Length, g.noses.Length, g.mouths.Length };
        for (int p = 0; p < 4; p++)
        {
            var part = parts[p].ToLower();
            int n = counts[p], start = int.Parse(Shown(parts[p]).Split(' ')[1]);
            for (int step = 1; step <= n; step++)
            {
                Host.Command(part + "Up");
                Assert.Equal($"{part} {(start + step) % n}", Shown(parts[p]));
            }
            for (int step = 1; step <= n; step++)
            {
                Host.Command(part + "Down");
                // C# % keeps the dividend's sign, so adding n and taking % again keeps the index
                // in range: start 3, n 5, step 4 gives (-1 + 5) % 5 = 4.
                Assert.Equal($"{part} {((start - step) % n + n) % n}", Shown(parts[p]));
            }
        }
    }

    [Fact]
    public void VerifyRevealsNumbersHidesArrowsAndAgainUndoes()
    {
        Open("player2");
        Host.Command("hairUp");
        Host.Command("verify");
        var g = Script<FaceGenerator>();
        Assert.Equal($"Hair: {g.hi} / Eyes: {g.ei} / Nose: {g.ni} / Mouth: {g.mi}", Shown("Answers"));
        Assert.Equal("button Next Face!", Shown("verify"));
        Assert.Null(Shown("hairUp"));
        Assert.Null(Shown("mouthDown"));
        Host.Command("verify");
        Assert.Null(Shown("Answers"));
        Assert.Equal("button Verify", Shown("verify"));
        Assert.NotNull(Shown("hairUp"));
        Assert.NotNull(Shown("mouthDown"));
    }

    [Fact]
    public void MenuReturnsToMainMenuFromBothPlayerScenes()
    {
        foreach (var player in new[] { "player1", "player2" })
        {
            Open(player);
            Host.Command("menu");
            Assert.Equal("MainMenu", Engine.scene);
            Assert.NotNull(Shown("player1"));
        }
    }

    [Fact]
    public void ScoreScriptShowsZeroAndClearsGeneratedFace()
    {
        Open("player1");
        Assert.Equal("Score: 0", Shown("scoreText"));
        var score = Script<ScoreScript>();
        Assert.Equal(4, score.generatedFace.Length);
        // The host filled all four entries with renderers, so null here means ScoreScript cleared
        // them itself.
        Assert.All(score.generatedFace, Assert.Null);
    }
}
