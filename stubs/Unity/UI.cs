// Stand-in for the Unity engine's UI (UnityEngine.UI graphics and controls, UnityEngine.Canvas, UnityEngine.RectTransformUtility): nothing is drawn, values are kept. Having no renderer, a "screen point" given to RectTransformUtility is a point in the rect's own local space with the pivot centred: the rect contains it when |x| <= width/2 and |y| <= height/2, and its local point is the point itself.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null) return false;
            Rect r = rect.rect;
            return Math.Abs(screenPoint.x) <= r.width / 2f && Math.Abs(screenPoint.y) <= r.height / 2f;
        }

        /// <summary>
        /// Always returns true and ignores rect and cam. Unity's version returns false when the
        /// point cannot be projected onto the rect's plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultMaterial;
        private Material _material;
        private Color _color = Color.white;

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultMaterial == null)
                {
                    s_DefaultMaterial = new Material(Shader.Find("UI/Default"));
                    s_DefaultMaterial.name = "Default UI Material";
                }
                return s_DefaultMaterial;
            }
        }

        public virtual Color color { get { return _color; } set { _color = value; } }
        public virtual Material material
        {
            get { return _material != null ? _material : defaultGraphicMaterial; }
            set { _material = value; }
        }
        /// <summary>
        /// Empty here. Unity's version marks layout, vertices and material for rebuild.
        /// </summary>
        public virtual void SetAllDirty() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        /// <summary>
        /// Only Filled exists, so a new Image's type is Filled. In Unity the default is Simple.
        /// </summary>
        public enum Type { Filled }
        public enum FillMethod { Horizontal, Radial360 }

        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : MaskableGraphic
    {
        private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // As in Unity, only the interactable flag (and CanvasGroups, absent here) decide; Pointer also checks IsActive().
        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        /// <summary>
        /// With no minValue or maxValue properties, the range stays 0 to 1. Unity's Slider lets
        /// both be set.
        /// </summary>
        private float _minValue;
        private float _maxValue = 1f;
        private float _value;
        private SliderEvent _onValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }
        public virtual float value { get { return _value; } set { Set(value); } }

        private void Set(float input)
        {
            float clamped = Math.Clamp(input, Math.Min(_minValue, _maxValue), Math.Max(_minValue, _maxValue));
            if (_value == clamped) return;
            _value = clamped;
            _onValueChanged.Invoke(clamped);
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow { }
}
