// Replacement of 2D Toolkit (tk2d): UI controls (toggle button and group, scrollbar, text input, progress bar, scrollable area) (written from the game's calls).
using System;
using UnityEngine;

/// <summary>A button that flips between on and off when clicked, showing onStateGO or offStateGO.</summary>
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
    public GameObject onStateGO, offStateGO;
    [SerializeField] bool isOn;
    /// <summary>Set by its group: a click then only turns it on.</summary>
    public bool isInToggleGroup;
    public string SendMessageOnToggleMethodName = "";
    public event Action<tk2dUIToggleButton> OnToggle;

    protected override void Awake() { base.Awake(); SetState(); }

    void OnEnable() { if (uiItem) uiItem.OnClick += ButtonClick; }
    void OnDisable() { if (uiItem) uiItem.OnClick -= ButtonClick; }

    void ButtonClick()
    {
        if (!isInToggleGroup || !isOn) IsOn = !isOn;
    }

    /// <summary>A change shows the state and raises OnToggle and the toggle message.</summary>
    public bool IsOn
    {
        get => isOn;
        set
        {
            if (isOn == value) return;
            isOn = value;
            SetState();
            OnToggle?.Invoke(this);
            DoSendMessage(SendMessageOnToggleMethodName, this);
        }
    }

    void SetState()
    {
        ChangeGameObjectActiveStateWithNullCheck(onStateGO, isOn);
        ChangeGameObjectActiveStateWithNullCheck(offStateGO, !isOn);
    }
}

public class tk2dUIToggleControl : tk2dUIToggleButton { }

/// <summary>Toggle buttons of which exactly one (or none, at index -1) is on.</summary>
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    [SerializeField] tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
    [SerializeField] int selectedIndex;
    public GameObject sendMessageTarget;
    public string SendMessageOnChangeMethodName = "";

    bool setup;

    /// <summary>The group's buttons (set before the group wakes, as a scene would).</summary>
    public tk2dUIToggleButton[] ToggleBtns { get => toggleBtns; set => toggleBtns = value ?? new tk2dUIToggleButton[0]; }

    void Awake()
    {
        foreach (var b in toggleBtns)
        {
            if (b == null) continue;
            b.isInToggleGroup = true;
            b.OnToggle += ButtonToggle;
        }
        setup = true; // the first state raises no change
        Apply();
        setup = false;
    }

    public int SelectedIndex
    {
        get => selectedIndex;
        set { if (selectedIndex != value) { selectedIndex = value; Apply(); } }
    }

    public tk2dUIToggleButton SelectedToggleButton =>
        selectedIndex >= 0 && selectedIndex < toggleBtns.Length ? toggleBtns[selectedIndex] : null;

    void Apply()
    {
        // others off first, so turning the selected one on raises the change with a single button on
        for (int i = 0; i < toggleBtns.Length; i++) if (i != selectedIndex && toggleBtns[i] != null) toggleBtns[i].IsOn = false;
        var sel = SelectedToggleButton;
        if (sel != null) sel.IsOn = true;
    }

    void ButtonToggle(tk2dUIToggleButton btn)
    {
        if (!btn.IsOn) return;
        selectedIndex = Array.IndexOf(toggleBtns, btn);
        foreach (var b in toggleBtns) if (b != null && b != btn) b.IsOn = false;
        if (setup) return;
        // the change message: another button became the selected one, by a click or by SelectedIndex
        tk2dUIBaseItemControl.SendTo(sendMessageTarget, SendMessageOnChangeMethodName, this);
    }
}

public class tk2dUIScrollbar : MonoBehaviour
{
    [SerializeField] float percent;
    public GameObject sendMessageTarget;
    public string SendMessageOnScrollMethodName = "";
    public event Action<tk2dUIScrollbar> OnScroll;

    /// <summary>The position, 0..1; a change raises OnScroll and the scroll message.</summary>
    public float Value
    {
        get => percent;
        set
        {
            value = Mathf.Clamp01(value);
            if (percent == value) return;
            percent = value;
            OnScroll?.Invoke(this);
            tk2dUIBaseItemControl.SendTo(sendMessageTarget, SendMessageOnScrollMethodName, this);
        }
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    [SerializeField] string text = "";
    public int maxCharacterLength = 30;
    public GameObject sendMessageTarget;
    public string SendMessageOnTextChangeMethodName = "";

    public void SetFocus() { }

    /// <summary>The text, cut to maxCharacterLength; a change sends the change message.</summary>
    public string Text
    {
        get => text;
        set
        {
            value = value ?? "";
            if (value.Length > maxCharacterLength) value = value.Substring(0, maxCharacterLength);
            if (text == value) return;
            text = value;
            tk2dUIBaseItemControl.SendTo(sendMessageTarget, SendMessageOnTextChangeMethodName, this);
        }
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    [SerializeField] float percent;
    /// <summary>The filled part, 0..1.</summary>
    public float Value { get => percent; set => percent = Mathf.Clamp01(value); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] float contentLength;
    /// <summary>The length of the scrolled content.</summary>
    public float ContentLength { get => contentLength; set => contentLength = value; }
}
