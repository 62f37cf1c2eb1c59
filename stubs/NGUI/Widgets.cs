// Stand-in for NGUI's widgets, panel, root, camera and input field (UIWidget, UILabel, UISprite, UIPanel, UIRoot, UICamera, UIInput), written from the game's calls (not NGUI's code).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public Vector2 localSize { get { return new Vector2(width, height); } }
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    // The clip rectangle (center x, center y, width, height) moved by the offset.
    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }
}

// Scales its object so that activeHeight virtual pixels span 2 world units (a camera of orthographic size 1).
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1136;

    public int activeHeight { get { return manualHeight; } }

    void Awake() { Update(); }
    void Update() { if (activeHeight > 0) transform.localScale = Vector3.one * (2f / activeHeight); }
}

// Put on the UI camera: makes it UICamera.currentCamera.
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Awake() { currentCamera = GetComponent<Camera>(); }
}

// A text field; its value is shown on its label (the host's `type` command sets value).
public class UIInput : MonoBehaviour
{
    public UILabel label;
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }

    void Awake() { if (label == null) label = GetComponentInChildren<UILabel>(); }
}
