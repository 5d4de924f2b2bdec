namespace UnityEngine { } namespace UnityEngine.UI { } namespace UnityEngine.EventSystems { }
