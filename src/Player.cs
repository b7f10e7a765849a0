/*
 * Holds one player's saved progress: currency, experience, six garden slots and flags for the
 * messages and tutorials already shown. Players live in SaveData.playerList and are serialized
 * with it; Main.Update calls Update each frame to apply level-ups, and Main.Save calls
 * UpdateSaveGarden before writing. Spending goes through UsaCoin and UsaGem, which
 * EfetuaOperacaoSeTiverDinheiro wraps with a success callback.
 */
using System;
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;

/// <summary>
/// Per-player message state; a new player starts needing to pick a game mode, with NextMessage at
/// 3.
/// </summary>
[Serializable]
public class PlayerMessages
{
    public bool NeedSelectGameMode = true;
    public int NextMessage = 3;

    public int Welcome;
    public bool tutorial_1;
    public bool tutorial_garden1;
    public bool tutorial_garden2;
    public bool tutorial_garden3;
    public bool tutorial_garden4;
    public bool tutorial_garden5;
    public bool tutorial_garden6;
    public bool tutorial_garden7;
    public bool tutorial_garden8;
    public bool tutorial_garden9;
    public bool tutorial_garden10;
    public bool tutorial_garden11;
    public bool tutorial_garden12;
    public bool tutorial_garden13;
    public bool tutorial_garden_gem;
    public bool tutorial_garden_pathway;
    public bool tutorial_newgardens;
    public bool tutorial_green;
    public bool tutorial_pink;
    public bool tutorial_candy;
    public bool tutorial_seed;
    public bool tutorial_powerup;
    public bool tutorial_stone;
    public bool tutorial_wood;
    public bool tutorial_earth;
    public bool tutorial_rock;
    public bool tutorial_chain;
    public bool tutorial_bomb;
    public bool tutorial_earth_gem;
    public bool tutoral_rock;
    public bool tutorial_bat;

    public bool queensgardenbench1;
    public bool queensgardenbench2;
    public bool queengarden1;
    public bool queengarden2;
    public bool queengarden3;
    public bool queengarden4;
    public bool queengarden5;
    public bool queengarden6;
    public bool queengarden7;
    public bool ending;
    public bool queengarden8;
    public bool queengarden9;
    public bool queengarden10;
    public bool queengarden11;
    public bool queengarden12;
    public bool queengarden13;
    public bool queengarden14;
    public bool queengarden15;
    public bool queengarden16;
    public bool queengarden17;
    public bool endingjack;
}

[Serializable]
public class Player
{
    [SerializeField]
    public int Coin;

    public float CoinToCollect;
    public float CameraZoom = 0.6f;
    /// <summary>
    /// Selects which of the six garden fields is active, from 1 to 6; ActiveGarden returns null for
    /// any other value.
    /// </summary>
    public int ActiveGardenIndex = 1;
    public GameMode GameMode;
    public float GameTime;
    public SaveLoadGarden Garden;
    public SaveLoadGarden Garden2;
    public SaveLoadGarden Garden3;
    public SaveLoadGarden Garden4;
    public SaveLoadGarden Garden5;
    public SaveLoadGarden Garden6;

    public int Gem;
    public int Level = 1;
    public PlayerMessages Messages = new PlayerMessages();
    public string Name = string.Empty;
    public float Score;
    public bool ShowHelp = true;

    [SerializeField]
    public int XP;

    [SerializeField]
    public int XPLevel = 1;

    public int XPToReceive;

    /// <summary>
    /// Like the named constructor, fills every garden slot with an empty SaveLoadGarden so none
    /// starts null.
    /// </summary>
    public Player()
    {
        Loaded();
        Garden = new SaveLoadGarden(false);
        Garden2 = new SaveLoadGarden(false);
        Garden3 = new SaveLoadGarden(false);
        Garden4 = new SaveLoadGarden(false);
        Garden5 = new SaveLoadGarden(false);
        Garden6 = new SaveLoadGarden(false);
    }

    public Player(string _name)
    {
        Garden = new SaveLoadGarden(false);
        Garden2 = new SaveLoadGarden(false);
        Garden3 = new SaveLoadGarden(false);
        Garden4 = new SaveLoadGarden(false);
        Garden5 = new SaveLoadGarden(false);
        Garden6 = new SaveLoadGarden(false);
        Name = _name;
    }

    public bool AnimatingCoin(bool _somenteaumentando = false)
    {
        return false;
    }


    // Metodo para Remover Coin ou GemStone do Inventario.
    public bool UsaCoin(int Valor)
    {
        // Deducts only when the balance covers the cost and plays the coin sound; otherwise the
        // balance is unchanged and false is returned.
        if (Coin >= Valor)
        {
            Coin -= Valor;
            MasterAudio.PlaySound("Gardening_GoldCoin");
            return true;
        }
        return false;
    }

    public bool UsaGem(int Valor)
    {
        if (Gem >= Valor)
        {
            Gem -= Valor;
            MasterAudio.PlaySound("sfx_gem");
            return true;
        }
        return false;
    }

    public void Update()
    {
        // At most one level per frame: with XP 250 and a threshold of 100, one frame leaves 150
        // and raises XPLevel by one, and the next frame compares 150 with the new level's
        // threshold. Each level-up shows the panel and blocks the UI for 3 seconds.
        if (XPLevel < Main.MaxXPLevel)
        {
            if (XP >= GameEconomy.XPToLevelUp(XPLevel))
            {
                XP -= GameEconomy.XPToLevelUp(XPLevel);
                XPLevel++;
                UIScript.garden.interfaceLevelUp.gameObject.SetActive(true);
                Main.main.SetBlockedUITickCount(3);
            }
        }
    }

    public bool EfetuaOperacaoSeTiverDinheiro(int _coin, int _gem, OperacaoVaiFazer vaiFazer, OperacaoVaiFazerNaoTiverDinheiro vaiFazerNaoTiverDinheiro)
    {
        // Coins are checked first, so when both prices are set only coins are charged; with both
        // at zero, true is returned without calling vaiFazer. Charges go through Main.main.player,
        // the active player, not this instance.
        if (_coin > 0)
        {
            if (Main.main.player.UsaCoin(_coin))
            {
                if (vaiFazer != null)
                {
                    vaiFazer();
                }
                return true;
            }
            else
            {
                MasterAudio.PlaySound("sfx-wrong");
                return false;
            }
        }

        if (_gem > 0)
        {
            if (Main.main.player.UsaGem(_gem))
            {
                if (vaiFazer != null)
                {
                    vaiFazer();
                }
                return true;
            }
            else
            {
                MasterAudio.PlaySound("sfx-wrong");
                return false;
            }
        }

        return true;
    }

    public void Loaded()
    {
    }

    public void SetPriceLabel(TextMeshPro labelPrice, int _priceCoin, int _priceGem = 0)
    {
        // When both prices are positive the gem price overwrites the coin text and colour; red
        // marks a price above the current balance.
        if (_priceCoin > 0)
        {
            labelPrice.SetText("x{0}", _priceCoin);
            labelPrice.color = _priceCoin > Coin ? Color.red : Color.white;
        }
        if (_priceGem > 0)
        {
            labelPrice.SetText("x{0}", _priceGem);
            labelPrice.color = _priceGem > Gem ? Color.red : Color.white;
        }
    }

    public void GanhouXP(int ammount)
    {
        XP += ammount;
    }

    public void UpdateSaveGarden()
    {
        ActiveGarden().SaveData();
    }

    private SaveLoadGarden ActiveGarden()
    {
        if (ActiveGardenIndex == 1)
        {
            return Garden;
        }
        if (ActiveGardenIndex == 2)
        {
            return Garden2;
        }
        if (ActiveGardenIndex == 3)
        {
            return Garden3;
        }
        if (ActiveGardenIndex == 4)
        {
            return Garden4;
        }
        if (ActiveGardenIndex == 5)
        {
            return Garden5;
        }
        if (ActiveGardenIndex == 6)
        {
            return Garden6;
        }
        return null;
    }

    public void LoadGarden()
    {
        // An empty garden is started from the garden.sav template in Resources; the template is
        // loaded, not stored in the active slot.
        if (ActiveGarden().ListScenarioItem.Count <= 0)
        {// Garden is empty need Initialize
            var file = Resources.Load("BaseLevel/garden.sav") as TextAsset;
            var fileTex = file.text;
            var saveGarden = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveLoadGarden>(fileTex);

            saveGarden.LoadGarden();
        }
        else
        {
            ActiveGarden().LoadGarden();
        }
    }

    public delegate void OperacaoVaiFazer();

    public delegate void OperacaoVaiFazerNaoTiverDinheiro();
}
