using UnityEngine;
using System.Collections.Generic;

public class CSpriteList {
    public List<CSprite> items = new List<CSprite>();

    public CSpriteList() { }
    /// <summary>
    /// Empty list gives 0.
    /// </summary>
    public int CountNotBuildMode() {
        int N = 0;
        for (int I = 0; I < items.Count; I++) {
            CSprite M = items[I];
            // Skipped while status is BUILD, even when BuldingCompleted is already set.
            if (M.SaveData._status != ENUM_BUILD_STATUS.BUILD &&
                M.SaveData.BuldingCompleted
                ) {
                N++;

            }

        }
        return N;

    }

}
