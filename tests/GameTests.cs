/*
 * Runs the real game frame by frame and checks states, trails and crashes by reading Game1's
 * private fields through reflection, with key presses injected through a non-public Keyboard
 * method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LightCycles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// Drives the real Game1 under xvfb-run: one RunOneFrame is one Update and one Draw.
// Riders start at (60,24) heading left, (20,24) heading right and (40,40) heading up.
public class GameTests : IDisposable
{
    static readonly MethodInfo SetKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>
    /// With a variable time step each RunOneFrame runs one Update, so the frame counts in the tests
    /// stay exact.
    /// </summary>
    readonly Game1 game = new Game1 { IsFixedTimeStep = false };

    public GameTests() => game.RunOneFrame();

    public void Dispose() => game.Dispose();

    T Field<T>(string name) => (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);

    string State => Field<object>("currentGameState").ToString();

    Player[] Players => Field<Player[]>("players");

    bool IsFree(int x, int y) => Field<Grid>("grid").IsFree(new Point(x, y));

    void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            game.RunOneFrame();
    }

    /// <summary>
    /// Holds the key for one frame and releases it the next, giving the game one press edge; it
    /// always costs two frames.
    /// </summary>
    void Release(Keys key)
    {
        SetKeys.Invoke(null, new object[] { new List<Keys> { key } });
        Step();
        SetKeys.Invoke(null, new object[] { new List<Keys>() });
        Step();
    }

    [Fact]
    public void SpaceOnTitleStartsRound()
    {
        Step(3);
        Assert.Equal("TitleScreen", State);
        Release(Keys.Space);
        Assert.Equal("Playing", State);
    }

    [Fact]
    public void RiderMovesOneCellTurnsOnKeyAndLeavesTrail()
    {
        Release(Keys.Space);
        Step();
        // By here rider 0 has made one move, so (60,24) and (59,24) are trail and (58,24) is still
        // free.
        Assert.False(IsFree(60, 24));
        Assert.False(IsFree(59, 24));
        Assert.True(IsFree(58, 24));
        // Up is rider 0's first key, so the press picks Turns[0], (0,-1), and the next move goes
        // to (59,23).
        SetKeys.Invoke(null, new object[] { new List<Keys> { Keys.Up } });
        Step();
        Assert.False(IsFree(59, 23));
        Assert.True(IsFree(58, 24));
    }

    [Fact]
    public void RiderStepsIntoTrailAndDies()
    {
        Release(Keys.Space);
        // After 19 moves rider 0 is at (41,24), rider 1 at (39,24) and rider 2 at (40,21), having
        // crossed row 24 on its 16th move.
        Step(19);
        Assert.All(Players, player => Assert.True(player.Alive));
        Step();// both riders on row 24 reach x=40, where the third rider's trail is
        Assert.False(Players[0].Alive);
        Assert.False(Players[1].Alive);
        Assert.True(Players[2].Alive);
    }

    [Fact]
    public void RoundLeftAloneEndsInGameOver()
    {
        Release(Keys.Space);
        // Rider 2 reaches (40,1) after 39 moves and hits the top wall on the 40th, long after the
        // other two crashed.
        Step(40);
        Assert.Equal("GameOver", State);
    }

    [Fact]
    public void PPausesAndResumes()
    {
        Release(Keys.Space);
        Release(Keys.P);
        Step(3);
        Assert.Equal("Paused", State);
        // (57,24) staying free over three paused frames shows that rider 0 does not move while
        // paused.
        Assert.True(IsFree(57, 24));
        Release(Keys.P);
        Step();
        Assert.Equal("Playing", State);
        Assert.False(IsFree(57, 24));
    }

    [Fact]
    public void SpaceAfterGameOverStartsCleanRound()
    {
        Release(Keys.Space);
        Step(40);
        Release(Keys.Space);
        Assert.Equal("Playing", State);
        Assert.All(Players, player => Assert.True(player.Alive));
        // Rider 0's and rider 2's trails covered these cells last round, so free cells here mean
        // the grid was rebuilt.
        Assert.True(IsFree(59, 24));
        Assert.True(IsFree(40, 30));
        Step();
        Assert.False(IsFree(59, 24));
    }
}
