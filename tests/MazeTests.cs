/*
 * Builds levels through StartLevel and checks the scene against the maze's own text map, which Map
 * splits into rows of 'X' walls and '0' open cells. The tests cover the level table of sizes and
 * flag counts, the wall border, whether every open cell can be reached from the start, the save
 * and next-level load at the exit, the single music manager's day or night track, flag dropping
 * and the red balls' movement. Frames and input are driven through Run's typed commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MazeTests : GameTest
{
    /// <summary>
    /// Clip names that the music source should hold: the day track when the skybox is the day sky,
    /// the night track when it is the night sky.
    /// </summary>
    const string DayTrack = "Doctor_Turtle-Know_No_No-Nos_converted";
    const string NightTrack = "Three_Chain_Links_-_12_-_Bindings_converted";

    static string[] Map()
    {
        // RemoveEmptyEntries drops the empty piece after a trailing newline, so Length is the row
        // count that the border and exit checks use as n.
        return Scenes.maze.MazeString.Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void LevelIsBuiltWithAWallCubePerWallAndThePlayerAtTheStart()
    {
        StartLevel(1);
        MazeGenerator maze = Scenes.maze;
        // The start is cell (1,1), so the player's x equals one cell's width in world units; the
        // check below requires z to match it, with y at 2.
        float cell = maze.player.position.x;

        Assert.Equal((6, 6, 2), (maze.width, maze.height, Scenes.gameController.GetFlagNumber()));
        // Every 'X' in the map must become exactly one renderer with the brick material, so the
        // two counts are equal.
        Assert.Equal(Map().Sum(row => row.Count(c => c == 'X')), UnityEngine.Object.FindObjectsOfType<Renderer>().Count(r => r.sharedMaterial == maze.brick));
        Assert.Equal((cell, 2f), (maze.player.position.z, maze.player.position.y));
        Assert.NotNull(maze.brick.mainTexture);
        Assert.NotNull(maze.ground.GetComponent<Renderer>().sharedMaterial.mainTexture);
        bool night = RenderSettings.skybox == maze.nightSky;
        Assert.True(night || RenderSettings.skybox == maze.daySky);
        // Exactly one light source is active: the directional light by day, the torch by night.
        Assert.Equal((!night, night), (maze.directionalLight.gameObject.activeSelf, maze.torch.gameObject.activeSelf));
    }

    [Fact]
    public void LevelTableAtItsEdges()
    {
        // Pairs on each side of a step in the table: levels 5 and 6 share 18 cells and 5 flags,
        // while 93 to 94 goes from 54 to 57 cells and from 17 to 18 flags.
        foreach (var (level, size, flags) in new[] { (1, 6, 2), (5, 18, 5), (6, 18, 5), (93, 54, 17), (94, 57, 18) })
        {
            StartLevel(level);
            Assert.Equal((size, size, flags), (Scenes.maze.width, Scenes.maze.height, Scenes.gameController.GetFlagNumber()));
        }
    }

    [Fact]
    public void EveryMazeHasAWallBorderAndAnOpenStartThatReachesEveryOpenCellAndTheExit()
    {
        for (int level = 1; level <= 20; level++)
        {
            StartLevel(level);
            string[] map = Map();
            int n = map.Length;
            // Concatenates the top row, bottom row, left column and right column at index k, so
            // one check covers all four edges of a square map.
            Assert.All(Enumerable.Range(0, n), k => Assert.Equal("XXXX", "" + map[0][k] + map[n - 1][k] + map[k][0] + map[k][n - 1]));

            // Depth-first flood fill from the start over '0' cells. Because the border is all
            // wall, only interior cells are ever pushed, so a±1 and b±1 stay in range.
            var reached = new HashSet<(int, int)> { (1, 1) };
            var todo = new Stack<(int, int)>(reached);
            while (todo.Count > 0)
            {
                var (i, j) = todo.Pop();
                foreach (var (a, b) in new[] { (i + 1, j), (i - 1, j), (i, j + 1), (i, j - 1) })
                    if (map[a][b] == '0' && reached.Add((a, b)))
                        todo.Push((a, b));
            }
            Assert.Equal('0', map[1][1]);
            // Equal counts mean no open cell is cut off from the start.
            Assert.Equal(map.Sum(row => row.Count(c => c == '0')), reached.Count);

            float cell = Scenes.maze.player.position.x;
            Vector3 exit = Scenes.maze.finish.position;
            // The exit is expected in the second-to-last column, on the highest-numbered open row
            // there; world x is row times cell and z is column times cell.
            int exitRow = Enumerable.Range(0, n).Last(i => map[i][n - 2] == '0');
            Assert.Equal((exitRow * cell, (n - 2) * cell), (exit.x, exit.z));
        }
    }

    [Fact]
    public void ReachingTheExitSavesTheProgressAndLoadsTheNextLevel()
    {
        // A best of 5 must survive reaching level 2, so best is not lowered while last becomes 2;
        // level 2 is 9 cells wide.
        PlayerPrefs.SetInt("best", 5);
        OpenMenu();
        StartLevel(1);
        Vector3 exit = Scenes.maze.finish.position;
        Scenes.maze.player.position = new Vector3(exit.x, 2, exit.z);
        Run("frame");

        Assert.Equal((2, 9), (MazeInfo.level, Scenes.maze.width));
        Assert.Equal((2, 5), (PlayerPrefs.GetInt("last", 0), PlayerPrefs.GetInt("best", 0)));
    }

    [Fact]
    public void LevelEndsOnceWhileTheNextOneLoads()
    {
        StartLevel(1);
        Vector3 exit = Scenes.maze.finish.position;
        Scenes.maze.player.position = new Vector3(exit.x, 2, exit.z);
        // Update is private, so it is called through reflection twice in the same frame to stand
        // for the exit being reached twice before the load; the level must advance once, to 2, not
        // to 3.
        MethodInfo update = typeof(MazeGenerator).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        update.Invoke(Scenes.maze, null);
        update.Invoke(Scenes.maze, null);
        Run("frame");

        Assert.Equal((2, 2), (MazeInfo.level, SaveLoad.last));
    }

    [Fact]
    public void OneMusicManagerPlaysTheDayOrNightTrackOfEachLevel()
    {
        MusicManager music = MusicManager.Instance;
        AudioSource source = music.GetComponent<AudioSource>();
        var tracks = new HashSet<string>();
        // The sky is picked on each load, so level 1 is reloaded up to 40 times until both tracks
        // have been heard, each time checking that the same MusicManager survived and that it was
        // not duplicated.
        for (int k = 0; k < 40 && tracks.Count < 2; k++)
        {
            StartLevel(1);
            Assert.Same(music, MusicManager.Instance);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicManager>());
            Assert.Equal(RenderSettings.skybox == Scenes.maze.nightSky ? NightTrack : DayTrack, source.clip.name);
            Assert.True(source.isPlaying);
            tracks.Add(source.clip.name);
        }
        Assert.Equal(2, tracks.Count);
    }

    [Fact]
    public void MusicStaysSilentWhenItIsSwitchedOff()
    {
        // A music_song value of 0 is the off setting; the menu has to be reopened so that it reads
        // the value.
        PlayerPrefs.SetInt("music_song", 0);
        OpenMenu();
        Run("button play");
        Assert.False(MusicManager.Instance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void KeyFAndTheFlagButtonDropFlagsAtThePlayerWhileAnyAreLeft()
    {
        StartLevel(1);
        Vector3 player = Scenes.maze.player.position;
        Run("key F");
        Vector3 flag = GameObject.FindGameObjectWithTag("Flag").transform.position;
        Assert.Equal((player.x, -0.5f, player.z), (flag.x, flag.y, flag.z));

        // Level 1 has two flags: the key F above used one, this button uses the other, and the
        // later key F and button find none, so only two flag objects exist.
        Run("button flag", "key F", "button flag");
        Assert.Equal(0, Scenes.gameController.GetFlagNumber());
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Flag").Length);
    }

    [Fact]
    public void FlagButtonRefusesWhilePausedOrAfterTheLevelEnds()
    {
        StartLevel(1);
        // A time scale of 0 counts as paused. SetFlag is then called directly after the level is
        // marked complete.
        Time.timeScale = 0;
        Run("button flag");
        Time.timeScale = 1;
        Scenes.gameController.SetLevelCompleted(true);
        Scenes.playerFlag.SetFlag();

        Assert.Equal(2, Scenes.gameController.GetFlagNumber());
        Assert.Empty(GameObject.FindGameObjectsWithTag("Flag"));
    }

    [Fact]
    public void RedBallsWanderStandStillWhilePausedAndBounceOffWalls()
    {
        // Level 25 is used because the test takes the first RedBallMove in the scene, and that
        // call needs at least one to exist.
        StartLevel(25);
        Run("frame");
        Transform ball = UnityEngine.Object.FindObjectsOfType<RedBallMove>()[0].transform;
        Vector3 start = ball.position;
        Run("frame");
        float step = ball.position.x - start.x;
        float stepZ = ball.position.z - start.z;
        Assert.NotEqual(0, step);

        Time.timeScale = 0;
        Vector3 paused = ball.position;
        Run("frame");
        Assert.Equal(paused, ball.position);
        Time.timeScale = 1;

        // Moving the ball to the origin puts it in the corner wall cell; after the bounce, the
        // next frame's x step is the first step reversed.
        ball.position = new Vector3(0, 1, 0);
        Run("frame");
        float before = ball.position.x;
        Run("frame");
        Assert.Equal(-step, ball.position.x - before, 0.0001f);

        Run("wait 50");
        Vector3 last = ball.position;
        Run("frame");
        // A new direction, not the first one reversed by a bounce.
        Assert.True(Math.Abs(Math.Abs(ball.position.x - last.x) - Math.Abs(step)) > 0.0001f
            || Math.Abs(Math.Abs(ball.position.z - last.z) - Math.Abs(stepZ)) > 0.0001f);
    }
}
