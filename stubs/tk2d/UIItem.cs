// Replacement of 2D Toolkit (tk2d): UI items raising press/click/release/hover events and inspector-named messages (written from the game's calls).
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    /// <summary>Object whose methods named below are called with SendMessage (the item as argument).</summary>
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    public event Action OnClick, OnHoverOver, OnHoverOut;
    public event Action<tk2dUIItem> OnClickUIItem, OnReleaseUIItem;

    bool isPressed, isHoverOver;

    bool Live => this && enabled && gameObject.activeInHierarchy;

    void Send(string methodName) => tk2dUIBaseItemControl.SendTo(sendMessageTarget, methodName, this);

    /// <summary>The press (for the host): its message. Nothing on an inactive or disabled item.</summary>
    public void SimulateDown()
    {
        if (!Live) return;
        isPressed = true;
        Send(SendMessageOnDownMethodName);
    }

    /// <summary>The release of a press (for the host): OnClick if released over the item, then OnReleaseUIItem,
    /// each with its message. Nothing if the item was not pressed.</summary>
    public void SimulateUp(bool over = true)
    {
        if (!isPressed) return;
        isPressed = false;
        if (over)
        {
            OnClick?.Invoke();
            OnClickUIItem?.Invoke(this);
            Send(SendMessageOnClickMethodName);
        }
        OnReleaseUIItem?.Invoke(this);
        Send(SendMessageOnReleaseMethodName);
    }

    /// <summary>A whole click: down, then up over the item.</summary>
    public void SimulateClick()
    {
        if (!Live) return;
        SimulateDown();
        SimulateUp(true);
    }

    /// <summary>The pointer moving onto (true) or off (false) the item (for the host); raises hover events on a change.</summary>
    public void SimulateHover(bool over)
    {
        if (over == isHoverOver || (over && !Live)) return;
        isHoverOver = over;
        if (over) OnHoverOver?.Invoke(); else OnHoverOut?.Invoke();
    }
}

/// <summary>Base of the controls built on a UI item; subclasses hook its events while enabled.</summary>
public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;

    /// <summary>Without a wired item, the control uses the item on its own object.</summary>
    protected virtual void Awake()
    {
        if (!uiItem) uiItem = GetComponent<tk2dUIItem>();
    }

    /// <summary>The item's message target.</summary>
    public GameObject sendMessageTarget
    {
        get => uiItem != null ? uiItem.sendMessageTarget : null;
        set { if (uiItem != null) uiItem.sendMessageTarget = value; }
    }

    protected void DoSendMessage(string methodName, object param) => SendTo(sendMessageTarget, methodName, param);

    /// <summary>Calls the named method on target; nothing without a target or a name.</summary>
    internal static void SendTo(GameObject target, string methodName, object param)
    {
        if (target != null && !string.IsNullOrEmpty(methodName)) target.SendMessage(methodName, param);
    }

    public static void ChangeGameObjectActiveStateWithNullCheck(GameObject go, bool state)
    {
        if (go != null && go.activeSelf != state) go.SetActive(state);
    }
}

/// <summary>Shows overStateGO while the pointer is over the item and outStateGO otherwise.</summary>
public class tk2dUIHoverItem : tk2dUIBaseItemControl
{
    public GameObject overStateGO, outStateGO;
    bool isOver;

    void Start() => SetState();

    void OnEnable()
    {
        if (uiItem) { uiItem.OnHoverOver += Over; uiItem.OnHoverOut += Out; }
    }

    void OnDisable()
    {
        if (uiItem) { uiItem.OnHoverOver -= Over; uiItem.OnHoverOut -= Out; }
    }

    void Over() { isOver = true; SetState(); }
    void Out() { isOver = false; SetState(); }

    public void SetState()
    {
        ChangeGameObjectActiveStateWithNullCheck(overStateGO, isOver);
        ChangeGameObjectActiveStateWithNullCheck(outStateGO, !isOver);
    }
}

/// <summary>The UI's input switch: while disabled the player's presses reach no item.</summary>
public class tk2dUIManager : MonoBehaviour
{
    static tk2dUIManager s_instance;
    static tk2dUIManager() => EngineHost.OnReset += () => s_instance = null;

    /// <summary>The scene's manager, made on first use when the scene has none.</summary>
    public static tk2dUIManager Instance
    {
        get
        {
            if (!s_instance) s_instance = FindObjectOfType<tk2dUIManager>();
            if (!s_instance) s_instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
            return s_instance;
        }
    }
}
