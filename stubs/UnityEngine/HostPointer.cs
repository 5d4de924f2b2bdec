// Plain stand-in for the Unity player's pointer: the host's click, enter and exit on a GameObject through EventSystems.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Host
    {
        // Each reaches the handlers on go, as the game's input module sends them; false when go has none.
        public static bool Click(GameObject go)
        {
            return ExecuteEvents.Execute(go, Pointer(go), ExecuteEvents.pointerClickHandler);
        }

        public static bool Enter(GameObject go)
        {
            return ExecuteEvents.Execute(go, Pointer(go), ExecuteEvents.pointerEnterHandler);
        }

        public static bool Exit(GameObject go)
        {
            return ExecuteEvents.Execute(go, Pointer(go), ExecuteEvents.pointerExitHandler);
        }

        public static bool Click(string path)
        {
            return Click(Active(path));
        }

        public static bool Enter(string path)
        {
            return Enter(Active(path));
        }

        public static bool Exit(string path)
        {
            return Exit(Active(path));
        }

        static GameObject Active(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
                throw new ArgumentException("No active object at " + path);
            return go;
        }

        static PointerEventData Pointer(GameObject go)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.pointerEnter = go;
            eventData.worldPosition = go.transform.position;
            return eventData;
        }

        static partial void ResetUi()
        {
            EventSystem.current = null;
            Camera.current = null;
            GUI.depth = 0;
            GUI.color = Color.white;
        }
    }
}
