// Stand-in for the Unity engine's UI: graphics, buttons, the graphic raycaster and the event system.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
        public bool resizeTextForBestFit;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action _listeners;

            public void AddListener(Action call) => _listeners += call;

            public void Invoke() => _listeners?.Invoke();
        }
    }

    public class GraphicRaycaster : Behaviour
    {
        // Every active Graphic under this canvas whose rect, position ± sizeDelta / 2, holds the point.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) =>
            Collect(transform, eventData.position, resultAppendList);

        private static void Collect(Transform t, Vector2 point, List<RaycastResult> results)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var g = t.GetComponent<Graphic>();
            if (g != null && g.enabled && g.raycastTarget && t is RectTransform rect)
            {
                var p = t.position;
                // Hits come in hierarchy order, parents first, and the rect ignores pivot, anchors
                // and scale; Unity's GraphicRaycaster tests screen-space rects and sorts hits
                // front to back.
                if (Math.Abs(point.x - p.x) <= rect.sizeDelta.x / 2 && Math.Abs(point.y - p.y) <= rect.sizeDelta.y / 2)
                {
                    results.Add(new RaycastResult {gameObject = t.gameObject});
                }
            }
            foreach (var child in t.children) Collect(child, point, results);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
