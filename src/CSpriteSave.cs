/*
 * Keeps static registries of active save components, adding each one on enable to the list that
 * matches its SaveType and throwing for any other type. On disable it is removed from both lists,
 * so its type need not be checked there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSpriteSave : MonoBehaviour{

    public CSpriteSaveType SaveType;
	
	public static List<CSpriteSave> BoughtItems = new List<CSpriteSave>();
    public static List<CSpriteSave> ScenarioItems = new List<CSpriteSave>();

	public void OnEnable()
	{
	    switch (SaveType)
	    {
	        case CSpriteSaveType.ScenarioItem:
                ScenarioItems.Add(this);
	            break;
            case CSpriteSaveType.BoughtItem:
		        BoughtItems.Add(this);
	            break;
            default:
	            throw new ArgumentOutOfRangeException();
	    }
	}

    public void OnDisable()
	{
		BoughtItems.Remove(this);
		ScenarioItems.Remove(this);
	}
}
