/*
 * Keeps a grid of fence pieces linked to their neighbours and swaps each piece for the prefab that
 * matches its current links. Enabled fences join a shared static list, and every neighbour lookup
 * and unlink scans that list. Twice a second each fence rebuilds its four links from its grid
 * position and compares them with the shape stored in FenceName. On a mismatch it spawns the
 * matching prefab at the same grid cell and destroys itself. A fence left with no neighbours is
 * removed outside the editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fence : MonoBehaviour
{
    /// <summary>
    /// Holds every fence whose component is enabled; OnEnable adds and OnDisable removes, so
    /// destroyed fences leave the list once Unity disables them.
    /// </summary>
    public static List<Fence> FenceList = new List<Fence>();
    /// <summary>
    /// The four neighbour links are filled by CheckBorders: Down is the fence at grid y+1 and Up
    /// the one at y-1, so Up means a smaller y.
    /// </summary>
    public Fence Down;
    /// <summary>
    /// Shape key checked by NeedChangeName; an empty name always counts as a mismatch, which forces
    /// a replacement.
    /// </summary>
    public string FenceName;
    public Fence Left;
    /// <summary>
    /// One-shot flag: the first Update clears it and re-runs CheckBorders, which picks up fences
    /// that started in the same frame after this one.
    /// </summary>
    public bool NeedCheckBorders = true;
    public Fence Right;
    public CTileSnap Snap;
    public Fence Up;

    private void Awake()
    {
        // Cached here because CheckBorders and GetFence read Snap.Data on other fences as soon as
        // their Start runs.
        Snap = gameObject.GetComponent<CTileSnap>();
    }
    public void OnEnable()
    {
        FenceList.Add(this);
    }
    public void OnDisable()
    {
        FenceList.Remove(this);
    }
    private void OnDestroy()
    {
    }
    /// <summary>
    /// Removes this fence. The disabled Snap marks it as dying, so a second call returns at once
    /// and its links are not cleared twice.
    /// </summary>
    public void Morre()
    {
        if (!Snap.enabled)
        {
            return;
        }
        Snap.enabled = false;
        // Clears every link that points at this fence, so no neighbour keeps a reference to a
        // destroyed object.
        for (int i = 0; i < FenceList.Count; i++)
        {
            Fence f = FenceList[i];
            if (f.Left == this)
            {
                f.Left = null;
            }
            if (f.Right == this)
            {
                f.Right = null;
            }
            if (f.Up == this)
            {
                f.Up = null;
            }
            if (f.Down == this)
            {
                f.Down = null;
            }
        }
        Destroy(gameObject);
    }
    private void Start()
    {
        // The links are built once before the coroutine starts, so the first shape check has data
        // to use.
        CheckBorders();
        StartCoroutine(SlowUpdate());
    }
    private void CheckBorders()
    {
        // GridPosition is cast to int, which truncates, so a cell at 2.7 is looked up as 2.
        Up = GetFence((int)Snap.Data.GridPosition.x, (int)Snap.Data.GridPosition.y - 1);
        Down = GetFence((int)Snap.Data.GridPosition.x, (int)Snap.Data.GridPosition.y + 1);
        Left = GetFence((int)Snap.Data.GridPosition.x - 1, (int)Snap.Data.GridPosition.y);
        Right = GetFence((int)Snap.Data.GridPosition.x + 1, (int)Snap.Data.GridPosition.y);
    }
    /// <summary>
    /// Linear scan of FenceList that returns the first fence on the cell, or null if none. A
    /// duplicate on the same cell is never found.
    /// </summary>
    public Fence GetFence(int x, int y)
    {
        for (int i = 0; i < FenceList.Count; i++)
        {
            Fence fence = FenceList[i];
            // Unity's Vector2 equality allows a tiny tolerance, so positions that differ only by
            // float error still match.
            if (fence.Snap.Data.GridPosition == new Vector2(x, y))
            {
                return fence;
            }
        }
        return null;
    }
    private void Update()
    {
        if (NeedCheckBorders)
        {
            NeedCheckBorders = false;
            CheckBorders();
        }
    }
    public IEnumerator SlowUpdate()
    {
        while (true)
        {
            // Checks every 0.5 seconds and not every frame. The loop ends only when this object is
            // destroyed or disabled, which stops its coroutines.
            yield return new WaitForSeconds(0.5f);
            CheckBorders();
            // Example: a "fence01" with Left and Right that gains an Up neighbour is a mismatch.
            // ChangeFence then picks "cross3".
            if (NeedChangeName()) ChangeFence();
        }
    }
    /// <summary>
    /// Each test pins all four links, so at most one branch matches. The 11 patterns cover the
    /// cases with two, three or four neighbours. With exactly one neighbour no branch matches and
    /// the piece stays unchanged.
    /// </summary>
    private void ChangeFence()
    {
        if (Down != null && Left != null && Up == null && Right == null)
        {
            Change("upleft");
        }
        if (Up != null && Down != null && Left != null && Right == null)
        {
            Change("cross4");
        }
        if (Up != null && Left != null && Right == null && Down == null)
        {
            Change("downleft");
        }
        if (Right != null && Left != null && Down != null && Up == null)
        {
            Change("cross1");
        }
        if (Right != null && Left != null && Down != null && Up != null)
        {
            Change("cross");
        }
        if (Right != null && Left != null && Up != null && Down == null)
        {
            Change("cross3");
        }
        if (Right != null && Down != null && Left == null && Up == null)
        {
            Change("upright");
        }
        if (Up != null && Down != null && Right != null && Left == null)
        {
            Change("cross2");
        }
        if (Up != null && Right != null && Left == null && Down == null)
        {
            Change("downright");
        }
        if (Up != null && Down != null && Left == null && Right == null)
        {
            Change("fence02");
        }
        if (Right != null && Left != null && Up == null && Down == null)
        {
            Change("fence01");
        }
    }
    /// <summary>
    /// Maps a shape key to its prefab under Resources. The spawned piece takes over this fence's
    /// grid cell.
    /// </summary>
    public void Change(string _name)
    {
        string path = string.Empty;
        if (_name == "upleft")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_upleft";
        }
        if (_name == "downleft")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_downleft";
        }
        if (_name == "upright")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_upright";
        }
        if (_name == "downright")
        {
            path = "Prefabs/Garden/Fence/prefab_fence_downright";
        }
        if (_name == "cross")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross";
        }
        if (_name == "cross1")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross1";
        }
        if (_name == "cross2")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross2";
        }
        if (_name == "cross3")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross3";
        }
        if (_name == "cross4")
        {
            path = "Prefabs/Garden/Fence/prefab_fencecross4";
        }
        if (_name == "fence01")
        {
            path = "Prefabs/Garden/Fence/prefab_fence01";
        }
        if (_name == "fence02")
        {
            path = "Prefabs/Garden/Fence/prefab_fence02";
        }
        // The replacement gets the same grid position and Loaded is called on its snap before this
        // object is destroyed. Destroy takes effect at the end of the frame.
        GameObject replacement = Instantiate(Resources.Load(path)) as GameObject;
        replacement.GetComponent<CTileSnap>().Data.GridPosition = Snap.Data.GridPosition;
        replacement.GetComponent<CTileSnap>().Loaded();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// True when the current shape no longer fits the links (one missing or one too many); an
    /// isolated fence is removed outside the editor and reports false.
    /// </summary>
    public bool NeedChangeName()
    {
        // No links at all: in the editor the fence is kept. In a build it is removed through
        // Morre, and false stops any replacement.
        if (Down == null && Left == null && Right == null && Up == null)
        {
            if (Application.isEditor)
            {
                return false;
            }
            Morre();
            return false;
        }
        else
        {
            if (FenceName == "upleft")
            {
                return Left == null || Down == null || Up != null || Right != null;
            }
            if (FenceName == "cross4")
            {
                return Up == null || Down == null || Left == null || Right != null;
            }
            if (FenceName == "downleft")
            {
                return Up == null || Left == null || Down != null || Right != null;
            }
            if (FenceName == "cross1")
            {
                return Right == null || Left == null || Down == null || Up != null;
            }
            if (FenceName == "cross")
            {
                return Right == null || Left == null || Down == null || Up == null;
            }
            if (FenceName == "cross3")
            {
                return Right == null || Left == null || Up == null || Down != null;
            }
            if (FenceName == "upright")
            {
                return Right == null || Down == null || Up != null || Left != null;
            }
            if (FenceName == "cross2")
            {
                return Up == null || Down == null || Right == null || Left != null;
            }
            if (FenceName == "downright")
            {
                return Up == null || Right == null || Down != null || Left != null;
            }
            if (FenceName == "fence01")
            {
                return Right == null || Left == null || Up != null || Down != null;
            }
            if (FenceName == "fence02")
            {
                return Up == null || Down == null || Left != null || Right != null;
            }
            // A fence with no shape yet is always replaced on its first check.
            if (FenceName == string.Empty)
            {
                return true;
            }
        }
        // Reached by a FenceName not listed above, which is never treated as a mismatch.
        return false;
    }
}
