// Stand-in for the Unity engine's UI components (not the engine's code): texts, images and toggles hold their state;
// nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void Clear() { }
    }

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public void SetNativeSize() { }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color disabledColor { get; set; }
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }
    }
}
