// The start: does the engine's part for the game in src/Assets. It builds the scenes in code,
// feeds keys from standard input, runs frames and shows each screen as a line of text.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Layer numbers for walls and the portal; Level turns them into the masks 1 &lt;&lt; 8 = 256
    /// and 1 &lt;&lt; 9 = 512, which OverlapCircle tests bit by bit against each collider's layer.
    /// </summary>
    const int Wall = 8, Portal = 9;
    /// <summary>
    /// Seconds handed to every Engine.Frame, which multiplies them by Time.timeScale, so a time
    /// scale of 0 makes each frame's deltaTime 0.
    /// </summary>
    const float Frame = 0.001f;

    // '#' wall, '.' ice, 'P' the player's start on ice, 'O' the portal.
    static readonly string[] Level1 =
    {
        "#############",
        "#P...########",
        "####....#####",
        "#######....O#",
        "#############",
    };
    static readonly string[] Level2 =
    {
        "###################",
        "#P....#############",
        "#####.....#########",
        "#########.....#####",
        "#############....O#",
        "###################",
    };

    /// <summary>
    /// Prints the title screen, then one screen per accepted key; Console.Read returns -1 at end of
    /// input, which ends the loop, and characters outside "wasdcr", such as newlines, run no frame.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        for (int k; (k = Console.Read()) >= 0;)
            if ("wasdcr".Contains((char)k)) Console.WriteLine(Key((char)k));
    }

    public static void Start()
    {
        SceneManager.scenes["Title"] = Title;
        // On Level 1 the ice lies one row above the player's row, as BreakingIce reads it.
        SceneManager.scenes["Level1"] = () => Level(Level1, 1f, 1, "Level 1", "0/12");
        // The counters match the count of '.' and 'P' cells: 4 + 4 + 4 = 12 in Level1 and 5 + 5 +
        // 5 + 4 = 19 in Level2.
        SceneManager.scenes["Level2"] = () => Level(Level2, 1.021f, 0, "Level 2", "0/19");
        // LoadScene only marks the scene as pending; the next Engine.Frame drops the old objects
        // and runs the builder, which Settle waits for.
        SceneManager.LoadScene("Title");
        Settle();
    }

    // w, a, s, d raise an axis for one frame; c clicks Play; r presses Restart.
    public static string Key(char key)
    {
        if (key == 'c') foreach (var p in Object.FindObjectsOfType<Play>()) p.OnPointerClick(new());
        if (key == 'r') foreach (var gm in Object.FindObjectsOfType<GameManager>()) gm.Restart();
        if (key is 'w' or 's') Input.axes["Vertical"] = key == 'w' ? 1 : -1;
        if (key is 'a' or 'd') Input.axes["Horizontal"] = key == 'd' ? 1 : -1;
        // Exactly one frame sees the axis, since the axes are cleared right after it, so a key
        // moves the player at most once; Settle then runs the frames that finish the move.
        Engine.Frame(Frame);
        Input.axes.Clear();
        Settle();
        return Screen();
    }

    // Runs frames until nothing moves and no scene is waiting to load.
    static void Settle()
    {
        string Where() => string.Join(" ", Object.FindObjectsOfType<Transform>().Select(t => t.position));
        // was starts as null, so at least one frame always runs; the loop ends only when two
        // position samples in a row match and no load is pending, so it does not return while
        // anything keeps moving.
        for (string was = null, now = Where(); now != was || SceneManager.pending != null; was = now, now = Where())
            Engine.Frame(Frame);
    }

    public static string Screen()
    {
        // Only enabled texts, in the order their objects were created, so the hidden Game Over and
        // win texts stay off the screen until enabled.
        var shown = Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => t.text);
        foreach (var ice in Object.FindObjectsOfType<BreakingIce>())
        {
            // The cell is the position divided by the cell size and floored: the Level 1 start at
            // (1.5 × 1.021, 3.5 × 1) gives cell 1,3.
            var cell = ice.grid.WorldToCell(ice.Player_pos.position);
            shown = shown.Append($"cell {cell.x},{cell.y}");
        }
        var playing = Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name);
        return string.Join(" | ", shown.Prepend(SceneManager.active).Append("playing: " + string.Join(", ", playing)));
    }

    static void Title()
    {
        var m = Add<AudioSource>("music");
        m.Play();
        m.gameObject.AddComponent<music>();
        Add<Play>("Play");
    }

    static void Level(string[] rows, float height, int iceRow, string level, string counter)
    {
        var grid = Add<GridLayout>("Grid");
        var ice = Add<Tilemap>("thin ice");
        // Grid and tilemap share one cell size, so a cell from the grid's WorldToCell addresses
        // the same tile in the tilemap.
        var size = grid.cellSize = ice.cellSize = new Vector3(1.021f, height, 1);
        var tile = new TileBase { name = "ice" };
        var player = Add<Player>("Player");
        player.icon = new GameObject("icon").transform;
        player.hpivot = new GameObject("hpivot").transform;
        for (var r = 0; r < rows.Length; r++)
            for (var x = 0; x < rows[r].Length; x++)
            {
                // Rows are flipped so the first string has the highest y: of Level1's five rows,
                // row 1 becomes y = 3.
                var (c, y) = (rows[r][x], rows.Length - 1 - r);
                // Objects sit at cell centres, so flooring position by cell size gives back (x,
                // y).
                var at = new Vector3((x + .5f) * size.x, (y + .5f) * size.y, 0);
                if (c is '#' or 'O')
                {
                    var g = Add<Collider2D>(c == '#' ? "wall" : "portal");
                    g.gameObject.layer = c == '#' ? Wall : Portal;
                    g.transform.position = at;
                }
                // Ice is placed iceRow cells higher: in Level1 the P at y = 3 gets its tile at y =
                // 4.
                if (c is '.' or 'P') ice.SetTile(new Vector3Int(x, y + iceRow, 0), tile);
                if (c == 'P') player.transform.position = player.icon.position = player.hpivot.position = at;
            }
        player.speed = 1000;
        player.block = 1 << Wall;
        player.portal = 1 << Portal;
        var breaker = Add<IceBreaker>("ice breaker");
        breaker.transform.position = player.transform.position;
        // Both fields hold the player's own transform.
        breaker.Player = player.breaker = player.transform;
        var gm = player.gameManager = Add<GameManager>("GameManager");
        // The creation order here fixes the order Screen lists the texts: points, counter, Game
        // Over, win, level.
        gm.scoreText = Text("Points:0");
        gm.level_points = Text(counter);
        gm.gameOverText = Text("Game Over", false);
        gm.winner = Text("You win!", false);
        // One Text object serves as gm.Level, player.currentlvl and melt.currentlvl.
        gm.Level = player.currentlvl = Text(level);
        gm.moving = Add<AudioSource>("moving");
        gm.death = Add<AudioSource>("death");
        gm.backgroundmusic = Add<AudioSource>("background music");
        gm.backgroundmusic.Play();
        var melt = Add<BreakingIce>("BreakingIce");
        (melt.grid, melt.thin_ice, melt.Player_pos, melt.Breaker_pos) = (grid, ice, player.transform, breaker.transform);
        (melt.currentlvl, melt.gm, melt.water, melt.f_tile) = (gm.Level, gm, new AnimatedTile(), new());
    }

    static Text Text(string text, bool shown = true)
    {
        var t = Add<Text>(text);
        t.text = text;
        t.enabled = shown;
        return t;
    }

    /// <summary>
    /// Every call makes a new named GameObject, which joins the engine's scene list, and returns
    /// the component added to it.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
}
