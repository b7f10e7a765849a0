/*
 * Holds a list of sprites and counts those whose saved data marks the building completed while its
 * status is anything other than BUILD.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSpriteList {
    public List<CSprite> items = new List<CSprite>();

    public int CountNotBuildMode() {
        int count = 0;
        for (int i = 0; i < items.Count; i++) {
            CSprite sprite = items[i];
            // Both conditions must hold for a sprite to count, and an empty list returns zero.
            if (sprite.SaveData._status != ENUM_BUILD_STATUS.BUILD &&
                sprite.SaveData.BuldingCompleted
                ) {
                count++;

            }

        }
        return count;

    }

}
