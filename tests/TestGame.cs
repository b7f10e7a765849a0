// What the test classes share: a save folder of each test's own (removed when it ends), host commands run in a row, garden tiles and plants.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class TestGame : IDisposable
{
    /// <summary>This test's save folder (the dataPath its starts are given), removed when the test ends.</summary>
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public virtual void Dispose() { if (Directory.Exists(data)) Directory.Delete(data, true); }

    /// <summary>Runs the host's commands one after the other; returns what they printed.</summary>
    protected static string Run(params string[] commands) => string.Concat(commands.Select(GameHost.Execute));
    protected static CTile Tile(int x, int y) => IsoManager.instance.GetCTile(x, y);

    /// <summary>A finished plant on tile (x, y), put there as the garden's load puts a bought item.</summary>
    protected static CSprite Plant(string name, int x, int y)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Garden/Items/" + name));
        var snap = go.GetComponent<CTileSnap>();
        snap.Data.GridPosition = new Vector2(x, y);
        snap.Loaded();
        var sprite = go.GetComponent<CSprite>();
        sprite.SaveData.BuldingCompleted = true;
        sprite.Loaded();
        GameHost.Execute("wait 1.1"); // placed, and counted by the garden's once-a-second count
        return sprite;
    }
}
