// Stand-in for the Unity engine's event system dispatch (host API UnityStub.Pointer): sends a pointer event to the components of one object only (no bubbling); a handler's exception is caught, kept in UnityStub.Engine.Errors and written to stderr, and the other handlers still run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStub
{
    public static class Pointer
    {
        public static void Click(GameObject go)
        {
            Send(go, Vector2.zero, (c, data) =>
            {
                Button button = c as Button;
                if (button != null)
                {
                    if (button.IsActive() && button.IsInteractable()) button.onClick.Invoke();
                }
                else if (c is EventTrigger) ((EventTrigger)c).OnPointerClick(data);
            });
        }

        public static void Enter(GameObject go) { SendTrigger(go, Vector2.zero, (t, d) => t.OnPointerEnter(d)); }
        public static void Exit(GameObject go) { SendTrigger(go, Vector2.zero, (t, d) => t.OnPointerExit(d)); }
        public static void Down(GameObject go) { SendTrigger(go, Vector2.zero, (t, d) => t.OnPointerDown(d)); }
        public static void Up(GameObject go, Vector2 position) { SendTrigger(go, position, (t, d) => t.OnPointerUp(d)); }

        private static void SendTrigger(GameObject go, Vector2 position, Action<EventTrigger, PointerEventData> handler)
        {
            Send(go, position, (c, data) => { if (c is EventTrigger) handler((EventTrigger)c, data); });
        }

        // Like Unity's ExecuteEvents: nothing for an inactive object; the receivers are the enabled
        // components found at the start, in component order.
        private static void Send(GameObject go, Vector2 position, Action<MonoBehaviour, PointerEventData> handler)
        {
            if (go == null || !go.activeInHierarchy) return;
            PointerEventData data = new PointerEventData(EventSystem.current)
            {
                position = position, pointerPress = go
            };
            List<MonoBehaviour> receivers = new List<MonoBehaviour>();
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                if (c != null && c.isActiveAndEnabled && (c is Button || c is EventTrigger)) receivers.Add(c);
            }
            foreach (MonoBehaviour c in receivers)
            {
                try
                {
                    handler(c, data);
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }
    }
}
