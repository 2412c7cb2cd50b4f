/*
 * Each test feeds typed commands through Program.Run, with Console.Out pointed at a StringWriter,
 * and checks what show and the scripts' logs print. Run clears the scene, input and quit flag
 * before building, so every Play starts fresh. The helpers pick an object's lines by their leading
 * name, then read its on or off word, its last word or its x. Frame counts are the only clock:
 * each frame is 0.02 s, and Run adds one frame before the first command.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// One test a job of shared/JOBS.md, then the rules the jobs rest on; each plays the start (example/) from typed
// commands and reads what it prints. One class, so they run one at a time: the scene and the console are shared.
public class JobTests
{
    /// <summary>
    /// Run returns when the commands run out. Console.Out is left on this writer until the next
    /// Play sets another.
    /// </summary>
    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    // The object's line in each `show`, in order.
    static string[] Shown(string output, string name) => output.Split('\n').Where(line => line.StartsWith(name + " ")).ToArray();

    /// <summary>
    /// The second word is on or off, from activeInHierarchy.
    /// </summary>
    static string[] States(string output, string name) => Shown(output, name).Select(line => line.Split(' ')[1]).ToArray();

    /// <summary>
    /// This is the last component's part, such as "size=3", "Open=True" or "sprite=frame2", or the
    /// end of the position when nothing follows it.
    /// </summary>
    static string[] LastWords(string output, string name) => Shown(output, name).Select(line => line.Split(' ').Last()).ToArray();

    /// <summary>
    /// Splitting "Body on (0.80, 0.00, 0.00)" at '(' and ',' gives "Body on ", then "0.80", so x is
    /// 0.8.
    /// </summary>
    static float X(string line) => float.Parse(line.Split('(', ',')[1], CultureInfo.InvariantCulture);

    /// <summary>
    /// With no commands only the first frame runs. Its first line is the transport component's
    /// ToString: its object's name, then its full type name.
    /// </summary>
    [Fact]
    public void StartUpLogsTheTransport() => Assert.StartsWith("NetworkManager (Unity.Netcode.NetworkTransport)\n", Play());

    [Fact]
    public void MultiplayerOpensTheMenuAndEscapeGoesBack()
    {
        // Clicks act between frames, while the Escape press is seen only on the frame that "run 1"
        // runs.
        var output = Play("click Multiplayer", "show", "press Escape", "run 1", "show");
        foreach (var name in new[] { "Server", "Host", "Client", "Help", "BackgroundVisual" })
        {
            Assert.Equal(new[] { "on", "off" }, States(output, name));
        }
        Assert.Equal(new[] { "off", "on" }, States(output, "Quit"));
        Assert.Equal(new[] { "off", "on" }, States(output, "Multiplayer"));
    }

    [Fact]
    public void HelpShowsAndHidesTheTip() =>
        Assert.Equal(new[] { "on", "off" }, States(Play("click Multiplayer", "click Help", "show", "click Help", "show"), "Tip"));

    [Fact]
    public void ServerStartsWithoutAPlayer()
    {
        var output = Play("click Multiplayer", "click Server", "run 1", "show");
        Assert.EndsWith("mode=server", Shown(output, "NetworkManager").Last());
        foreach (var name in new[] { "Player", "Server", "Host", "Client", "Help", "Quit", "Slider" })
        {
            Assert.Equal("off", States(output, name)[0]);
        }
    }

    [Theory]
    [InlineData("Host", "host", "0")]
    [InlineData("Client", "client", "1")]
    public void StartSpawnsTheLocalPlayerWithItsCamera(string button, string mode, string clientId)
    {
        var output = Play("click Multiplayer", "click " + button, "run 1", "show");
        // The log prints the owner id on the next line: 0 for the host and 1 for a client, as
        // NetworkManager's Spawn gives them.
        Assert.Contains("Successfull Set Camera Owner\n" + clientId + "\n", output);
        Assert.EndsWith("mode=" + mode, Shown(output, "NetworkManager").Last());
        Assert.Equal(new[] { "on", "on", "on", "off", "off" },
            new[] { "Player", "CameraHolder", "Slider", "MenuCamera", "Server" }.Select(name => States(output, name)[0]));
    }

    [Theory]
    [InlineData("Host", "off on")]
    [InlineData("Server", "off off")]
    public void EscapeInGameShowsAndHidesDisconnect(string button, string slider)
    {
        var output = Play("click Multiplayer", "click " + button, "press Escape", "run 1", "show", "press Escape", "run 1", "show");
        Assert.Equal(new[] { "on", "off" }, States(output, "Disconnect"));
        Assert.Equal(slider, string.Join(" ", States(output, "Slider")));
    }

    [Fact]
    public void DisconnectGoesBackToTheMainMenu()
    {
        var output = Play("click Multiplayer", "click Host", "press Escape", "run 1", "click Disconnect", "run 1", "show");
        Assert.EndsWith("mode=off", Shown(output, "NetworkManager").Last());
        Assert.Equal(new[] { "off", "off", "off", "on", "on", "on" },
            new[] { "Player", "Disconnect", "Slider", "MenuCamera", "Quit", "Multiplayer" }.Select(name => States(output, name)[0]));
    }

    [Fact]
    public void QuitEndsTheProgram() => Assert.Empty(Shown(Play("click Quit", "show"), "Quit"));

    [Fact]
    public void BackgroundStepsThroughItsSixFrames()
    {
        // At the first show 39 frames have run, then 64, 89, 114, 139 and 164. So the test expects
        // one sprite step every 25 frames, or half a second, wrapping from frame6 to frame1;
        // Substring(7) drops "sprite=".
        var output = Play(new[] { "click Multiplayer", "run 38", "show" }.Concat(Enumerable.Repeat(new[] { "run 25", "show" }, 5).SelectMany(c => c)).ToArray());
        Assert.Equal(new[] { "frame2", "frame3", "frame4", "frame5", "frame6", "frame1" }, LastWords(output, "BackgroundVisual").Select(w => w.Substring(7)));
    }

    [Fact]
    public void BackgroundsScrollAndJumpPastTheConstraint()
    {
        // After 50 frames, one second, Background2 (started at x 720) is expected 50 lower.
        // Background1 (started at -780) is expected at 5171, past the last tile.
        var output = Play("run 49", "show");
        Assert.StartsWith("Background2 on (670.00, -10550.00, ", Shown(output, "Background2")[0]);
        Assert.StartsWith("Background1 on (5171.00, -10550.00, ", Shown(output, "Background1")[0]);
    }

    [Fact]
    public void AxesMoveAndTurnThePlayer()
    {
        // Clicking Host runs no frame, so movement starts with the first run. Eleven frames of
        // Horizontal 1 reach x 0.80; the sprite faces right at -90 degrees about z and down at
        // 180.
        var output = Play("click Multiplayer", "click Host", "axis Horizontal 1", "run 11", "show", "axis Horizontal 0", "axis Vertical -1", "run 11", "show");
        Assert.Equal(new[] { "Body on (0.80, 0.00, 0.00)", "Body on (0.88, -0.80, 0.00)" }, Shown(output, "Body"));
        Assert.Equal(new[] { "rot=-90", "rot=180" }, LastWords(output, "Sprite"));
    }

    [Fact]
    public void ShiftSprintsAtTheSliderValue()
    {
        // With the slider at 2 and shift held, 11 frames cover 1.52; after release, 10 frames
        // cover 0.96.
        var output = Play("click Multiplayer", "click Host", "slider 2", "axis Horizontal 1", "press LeftShift", "run 11", "show", "release LeftShift", "run 10", "show");
        Assert.Equal(new[] { "Body on (1.52, 0.00, 0.00)", "Body on (2.48, 0.00, 0.00)" }, Shown(output, "Body"));
    }

    [Fact]
    public void SprintEndsWhenStaminaRunsOutAndStaminaComesBack()
    {
        var output = Play("click Multiplayer", "click Host", "slider 5", "axis Horizontal 1", "press LeftShift", "run 110", "show", "run 10", "show",
            "release LeftShift", "run 50", "press LeftShift", "run 2", "show", "run 10", "show");
        var body = Shown(output, "Body");
        Assert.True(X(body[0]) > 30);
        // After sprinting past 30 units, 10 more frames cover only 0.8. After 50 frames of rest
        // and a 2-frame start, 10 frames cover 4.0, 0.4 a frame at slider 5.
        Assert.Equal(0.8, X(body[1]) - X(body[0]), 3);
        Assert.Equal(4.0, X(body[3]) - X(body[2]), 3);
    }

    [Fact]
    public void CameraFollowsAndZoomsWithinOneToTen()
    {
        var output = Play("click Multiplayer", "click Host", "axis Horizontal 1", "axis Mouse ScrollWheel 0.1", "run 2", "show",
            "run 10", "show", "axis Mouse ScrollWheel -0.1", "run 20", "show");
        // After 2 frames the holder is at x 0.08 and the size has gone from 5 to 3. Scrolling on
        // stops at 1, and scrolling back stops at 10.
        Assert.Equal("CameraHolder on (0.08, 0.00, -11.00) size=3", Shown(output, "CameraHolder")[0]);
        Assert.Equal(new[] { "size=3", "size=1", "size=10" }, LastWords(output, "CameraHolder"));
    }

    [Fact]
    public void DoorsStayShutForTheFirstSecondThenFollowThePlayer()
    {
        var output = Play("click Multiplayer", "click Host", "axis Vertical 1", "run 40", "axis Vertical 0", "show", "run 30", "show",
            "axis Vertical -1", "run 40", "show");
        // Both leaves are read; Open is the animator bool show prints for each.
        Assert.Equal(new[] { "Open=False", "Open=True", "Open=False" }, LastWords(output, "DoorA1"));
        Assert.Equal(new[] { "Open=False", "Open=True", "Open=False" }, LastWords(output, "DoorA2"));
    }

    [Fact]
    public void VentPowersWhileThePlayerIsNear()
    {
        var output = Play("click Multiplayer", "click Host", "axis Horizontal -1", "run 70", "axis Horizontal 0", "show", "axis Horizontal 1", "run 70", "show");
        Assert.Equal(new[] { "PoweredAnimation=True", "PoweredAnimation=False" }, LastWords(output, "Vent"));
    }

    [Fact]
    public void AirlockHoldsTheDoorsShutForTheCycle()
    {
        var output = Play("click Multiplayer", "click Host", "axis Vertical 1", "run 40", "axis Vertical 0", "run 30", "show",
            "press F", "run 50", "show", "run 1", "show", "run 60", "show");
        // Four shows: open after reaching the door, shut 50 frames after F, still shut one frame
        // later, and open again after 60 more.
        Assert.Equal(new[] { "Open=True", "Open=False", "Open=False", "Open=True" }, LastWords(output, "DoorA1"));
    }

    [Fact]
    public void FieldOfViewFansRaysThatStopAtTheWall()
    {
        string mesh = Shown(Play("show"), "FieldOfView")[0].Split("mesh=")[1];
        // 52 brackets are the origin and 51 ray ends. (49.98, -1.57) is 50 units at -1.8 degrees,
        // so each ray turns 1.8 degrees clockwise, and 50 steps end at -90 degrees, (-0.00,
        // -50.00).
        Assert.Equal(52, mesh.Count(c => c == '('));
        Assert.StartsWith("(0.00, 0.00, 0.00) (50.00, 0.00, 0.00) (49.98, -1.57, 0.00) ", mesh);
        // The wall spans x 6 to 10 and y -10 to -6. The ray at -30.6 degrees passes above its
        // corner and reaches 50. The next, at -32.4 degrees, stops on the top face at y -6, x
        // 9.45, since 6 / tan 32.4° ≈ 9.45.
        Assert.Contains(" (43.04, -25.45, 0.00) (9.45, -6.00, 0.00) ", mesh);
        // Mirrored about -45 degrees: the ray at -57.6 degrees stops on the left face at x 6, and
        // the one at -59.4 degrees passes below the corner.
        Assert.Contains(" (6.00, -9.45, 0.00) (25.45, -43.04, 0.00) ", mesh);
        Assert.EndsWith(" (-0.00, -50.00, 0.00)", mesh);
    }

    /// <summary>
    /// The log names the other object, Body, by its ToString; the detector at (6, 6) is reached by
    /// moving up and right at once.
    /// </summary>
    [Fact]
    public void DetectorLogsWhatEntersIt() =>
        Assert.Contains("\nTriggered with: Body (UnityEngine.GameObject)\n", Play("click Multiplayer", "click Host", "axis Horizontal 1", "axis Vertical 1", "run 70"));
}
