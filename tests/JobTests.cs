/*
 * Plays the example program command by command and checks what its screen prints. Each test
 * restarts through Program.Start, which rebuilds scene 0 and resets the static time, quit and axis
 * state. Run keeps the last screen in a field that Line searches, while Field and Numbers pull
 * values out of reports. Level, Answer and EmptyTank chain commands into the level's common moves.
 * Parallel runs are off because the engine, input and console are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game, played through the example's scenes and commands.
public class JobTests
{
    /// <summary>
    /// Only the last command's screen is kept, so Line sees the state after the most recent Run.
    /// </summary>
    string screen;

    string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            screen = Program.Run(command);
        }
        return screen;
    }

    // The screen line of that object, or null while it is not shown.
    string Line(string name) => screen.Split('\n').FirstOrDefault(l => l == name || l.StartsWith(name + " "));

    /// <summary>
    /// The lookbehind skips digits glued to a word character, such as the 1 in coin1. 'questionText
    /// "Fuel cost : 7 x 6 ="' gives [7, 6].
    /// </summary>
    static float[] Numbers(string text) => Regex.Matches(text, @"(?<!\w)-?\d+(\.\d+)?").Select(m => float.Parse(m.Value)).ToArray();

    /// <summary>
    /// The "show" command also advances a frame, so reading a field moves the game on by 0.02 s.
    /// </summary>
    float Field(string name, string field) => Numbers(Run("show " + name).Split('\n').First(l => l.Contains($".{field} =")))[0];

    void Level()
    {
        // Scene 2 is loaded straight from the menu, skipping the quiz.
        Program.Start();
        Run("click menu loadlevel 2", "click car ok");
    }

    void Answer(object answer) => Run("type answer " + answer, "click car containue");

    // Drives until the fuel question is up, then lets go; returns its two factors.
    float[] EmptyTank()
    {
        // Twenty seconds at full throttle is 1000 frames. Releasing the axis afterwards stops
        // further fuel use.
        Run("axis Vertical 1", "wait 20", "axis Vertical 0");
        return Numbers(Line("questionText"));
    }

    [Fact]
    public void EscapeQuitsFromTheMenuAndTheLevel()
    {
        Console.SetIn(new StringReader("key Escape\nclick menu loadlevel 1\n"));
        // After Escape, Main must stop before reading, leaving the second line in the reader.
        Program.Main();
        Assert.Equal("click menu loadlevel 1\n", Console.In.ReadToEnd());
        Level();
        Run("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuButtonLoadsTheSceneOfItsIndex()
    {
        Assert.StartsWith("play", Program.Start());
        Run("click menu loadlevel 1");
        // The menu's Canvas is gone because Engine.Frame clears every object before building the
        // new scene.
        Assert.Null(Line("play"));
        Assert.NotNull(Line("product"));
    }

    [Fact]
    public void QuizLoadsTheLevelOnlyWhenBothAnswersAreRight()
    {
        Program.Start();
        Run("click menu loadlevel 1");
        float[] product = Numbers(Line("product")), sum = Numbers(Line("sum"));
        Assert.All(product, f => Assert.InRange(f, 5, 9));
        Assert.All(sum, a => Assert.InRange(a, 11, 24));
        // A right product with a sum one too high opens the fail panel. Only after the sum is
        // corrected does the same click load the level.
        Run($"type productAnswer {product[0] * product[1]}", $"type sumAnswer {sum[0] + sum[1] + 1}", "click quiz loadlevel 2");
        Assert.NotNull(Line("fail"));
        Run($"type sumAnswer {sum[0] + sum[1]}", "click quiz loadlevel 2");
        Assert.NotNull(Line("fuel"));
    }

    [Fact]
    public void QuizTimerOpensTheFailPanelAndRetryDrawsNewQuestions()
    {
        Program.Start();
        // The fail panel must still be hidden after 24 s of quiz time and shown after 25 s.
        Run("click menu loadlevel 1", "wait 24");
        string questions = Line("product") + Line("sum");
        Assert.Null(Line("fail"));
        Run("wait 1");
        Assert.NotNull(Line("fail"));
        // Retry draws random questions that can repeat the old ones, so it is clicked up to three
        // times until the text changes.
        for (int i = 0; i < 3 && Line("product") + Line("sum") == questions; i++)
        {
            Run("click quiz mpanel2");
        }
        Assert.Null(Line("fail"));
        Assert.NotEqual(questions, Line("product") + Line("sum"));
        // Retry also refills the timer bar, which reads above 99 of 100.
        Assert.True(Numbers(Line("time"))[0] > 99);
    }

    [Fact]
    public void AxesDriveTheRearWheelsAndSteerTheFrontOnesAndOnlyDrivingUsesFuel()
    {
        Level();
        Run("axis Vertical 1", "axis Horizontal -1");
        // Throttle reaches only the rear wheels, at the speed of 1000, and steering reaches only
        // the front ones, at -30 degrees.
        Assert.Equal(1000, Field("wheelRR", "motorTorque"));
        Assert.Equal(0, Field("wheelFL", "motorTorque"));
        Assert.Equal(-30, Field("wheelFR", "steerAngle"));
        Assert.Equal(0, Field("wheelRL", "steerAngle"));
        Run("axis Vertical 0");
        string fuel = Line("fuel");
        Assert.NotEqual("fuel 100/100", fuel);
        // With the axis at 0, a further second leaves the bar exactly as it was.
        Run("wait 1");
        Assert.Equal(fuel, Line("fuel"));
    }

    [Fact]
    public void EmptyTankBrakesAndAsksAProductThatRefuelsTheCar()
    {
        Level();
        float[] factors = EmptyTank();
        Assert.Matches(@"^questionText ""Fuel cost : \d x \d =""$", Line("questionText"));
        Assert.Equal(1000, Field("wheelRL", "brakeTorque"));
        // An empty tank turns the Fill red, and refuelling turns it yellow again.
        Assert.Contains("\nFill RGBA(1, 0, 0, 1)\n", screen);
        Answer(factors[0] * factors[1]);
        Assert.Null(Line("question"));
        Assert.Equal("fuel 100/100", Line("fuel"));
        Assert.Contains("\nFill RGBA(1, 0.92, 0.016, 1)\n", screen);
        Assert.Equal(0, Field("wheelRL", "brakeTorque"));
        // Neither 0 nor a missed crash's sum passes, unless it is the product.
        EmptyTank();
        Answer(0);
        Assert.Equal("lives \"x 2\"", Line("lives"));
        Run("hit car");
        float sum = Numbers(Line("questionText")).Sum();
        Answer(-1);
        factors = EmptyTank();
        Answer(sum);
        // The crash's sum counts only if it happens to equal the product, and the expected lives
        // cover both cases.
        Assert.Equal($"lives \"x {(factors[0] * factors[1] == sum ? 2 : 1)}\"", Line("lives"));
    }

    [Theory]
    [InlineData("click car containue")]
    [InlineData("wait 12.5")]
    public void WrongOrLateProductCostsALifeAndShowsTheAnswerForTwoSeconds(string miss)
    {
        Level();
        float[] f = EmptyTank();
        // A wrong answer and 12.5 s without answering count the same way.
        Run("type answer -1", miss);
        Assert.Equal("lives \"x 2\"", Line("lives"));
        // The expected text is built from the parsed factors, so 7 and 6 give "the answer of 7 x 6
        // is 42".
        Assert.Equal($"answerMessage(Clone) \"the answer of {f[0]} x {f[1]} is {f[0] * f[1]}\"", Line("answerMessage(Clone)"));
        Assert.Equal("fuel 100/100", Line("fuel"));
        Assert.Contains("\nFill RGBA(1, 0.92, 0.016, 1)\n", screen);
        // The copy is gone two seconds later.
        Run("wait 2");
        Assert.Null(Line("answerMessage(Clone)"));
    }

    [Fact]
    public void ContactBrakesAndAsksASumThatFreesTheCar()
    {
        Level();
        Run("hit car");
        Assert.Matches(@"^questionText ""Damage cost : \d+ \+ \d+ =""$", Line("questionText"));
        float sum = Numbers(Line("questionText")).Sum();
        Assert.InRange(sum, 12, 26);
        Assert.Equal(1000, Field("wheelFR", "brakeTorque"));
        Answer(sum);
        Assert.Null(Line("question"));
        // A right sum leaves the coins at 30.
        Assert.Equal("coins \"x 30\"", Line("coins"));
        Assert.Equal(0, Field("wheelFR", "brakeTorque"));
        // Neither 0 nor a missed fuel question's product passes, unless it is the sum.
        Run("hit car");
        float first = Numbers(Line("questionText")).Sum();
        Answer(0);
        // A wrong sum costs exactly that many coins.
        Assert.Equal($"coins \"x {30 - first}\"", Line("coins"));
        float[] factors = EmptyTank();
        Answer(-1);
        Run("hit car");
        sum = Numbers(Line("questionText")).Sum();
        Answer(factors[0] * factors[1]);
        Assert.Equal($"coins \"x {30 - first - (sum == factors[0] * factors[1] ? 0 : sum)}\"", Line("coins"));
    }

    [Theory]
    [InlineData("click car containue")]
    [InlineData("wait 12.5")]
    public void WrongOrLateSumCostsItsCoinsAndShowsTheAnswer(string miss)
    {
        Level();
        Run("hit car");
        float[] a = Numbers(Line("questionText"));
        Run("type answer -1", miss);
        Assert.Equal($"coins \"x {30 - a[0] - a[1]}\"", Line("coins"));
        Assert.Equal($"answerMessage(Clone) \"the answer of {a[0]} + {a[1]} is {a[0] + a[1]}\"", Line("answerMessage(Clone)"));
        Assert.Null(Line("question"));
    }

    [Fact]
    public void CoinSpinsAndPickingItUpAddsThreeCoinsAndHidesIt()
    {
        Level();
        // Each "show" advances a frame, so two consecutive reports differ while the coin turns.
        Assert.NotEqual(Run("show coin1").Split('\n')[0], Run("show coin1").Split('\n')[0]);
        Run("enter coin1");
        Assert.Equal("coins \"x 33\"", Line("coins"));
        // After pickup, Find no longer reaches the coin, so "show" reports "cannot do".
        Assert.StartsWith("cannot do", Run("show coin1"));
    }

    [Fact]
    public void GameOverShowsOnceCoinsOrLivesFallBelowOne()
    {
        Level();
        // Each sum is at least 12, so three wrong sums cost at least 36 of the 30 coins.
        for (int i = 0; i < 3; i++)
        {
            Run("hit car");
            Answer(-1);
        }
        Assert.NotNull(Line("gameOver"));
        Level();
        // The screen is checked before each miss: gameOver stays hidden through two misses and
        // shows after the third.
        for (int lives = 2; lives >= 0; lives--)
        {
            Assert.Null(Line("gameOver"));
            EmptyTank();
            Answer(-1);
        }
        Assert.NotNull(Line("gameOver"));
    }

    [Fact]
    public void PauseStopsTimeAndTheToggleShowsOrHidesTheButtons()
    {
        Level();
        // pause1 freezes time, so a second of throttle uses no fuel. The ok click then lets it
        // drain.
        Run("click car pause1", "axis Vertical 1", "wait 1");
        Assert.NotNull(Line("pause"));
        Assert.Equal("fuel 100/100", Line("fuel"));
        Run("click car ok", "wait 1");
        Assert.NotEqual("fuel 100/100", Line("fuel"));
        Run("toggle toggle");
        Assert.Null(Line("buttons"));
        Run("toggle toggle");
        Assert.NotNull(Line("buttons"));
    }

    [Fact]
    public void CameraFollowsTheCarAtItsOffset()
    {
        Level();
        Run("move car 3 0 10");
        // The camera keeps its offset (0, 7.28, -6.66), so a car at (3, 0, 10) puts it at (3,
        // 7.28, 3.34).
        Assert.StartsWith("camera position (3, 7.28, 3.34)", Run("show camera"));
    }

    [Fact]
    public void DistanceBarShrinksAsTheCarNearsTheGoal()
    {
        Level();
        Run("move car 0 0 60");
        // With the goal at z 100 and the car at z 60, the bar shows 40.
        Assert.Equal("distance 40/100", Line("distance"));
    }

    [Fact]
    public void GoalOpensTheWinPanelAndFreezesTime()
    {
        Level();
        Run("enter goal");
        Assert.NotNull(Line("win"));
        // Program.Start resets timeScale for the next test.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WheelMeshesTakeThePoseOfTheirColliders()
    {
        Level();
        Run("axis Horizontal 1", "move car 0 0 5");
        // Steering +30 turns the front mesh about y: sin 15° ≈ 0.259 and cos 15° ≈ 0.966.
        // Positions are the wheel offsets plus the car's z of 5.
        Assert.StartsWith("wheelFLMesh position (-0.8, 0.3, 6.3) rotation (0, 0.259, 0, 0.966)", Run("show wheelFLMesh"));
        Assert.StartsWith("wheelRLMesh position (-0.8, 0.3, 3.7) rotation (0, 0, 0, 1)", Run("show wheelRLMesh"));
    }

    [Fact]
    public void SuspensionOfEveryWheelIsTunedFromItsSprungMass()
    {
        Level();
        foreach (string wheel in new[] { "wheelFL", "wheelFR", "wheelRL", "wheelRR" })
        {
            // The expected text runs across several report lines, so the fields must come in
            // WheelCollider's declaration order.
            Assert.Contains("spring 37500, damper 6000, targetPosition 0.5\n  WheelCollider.sprungMass = 375\n  WheelCollider.forceAppPointDistance = 0.17\n  WheelCollider.suspensionDistance = 0.196\n", Run("show " + wheel));
        }
    }

    [Fact]
    public void TestSceneCubeMovesWithTheAxisAndTheCameraFollowsItSmoothly()
    {
        Program.Start();
        Run("click menu loadlevel 3", "axis Vertical 1", "wait 1");
        float[] camera = Numbers(Run("show camera")), cube = Numbers(Run("show cube"));
        // The first three numbers of each report are the position.
        Assert.Equal(new float[] { 0, 0, 10.4f }, cube[..3]);
        Assert.Equal(new float[] { 0, 0 }, camera[..2]);
        // The camera has moved at least one unit from z -7 yet stays at least 8 units behind the
        // cube.
        Assert.InRange(camera[2], -6, cube[2] - 8);
    }
}
