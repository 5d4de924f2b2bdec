// Plain stand-in for the third-party iTween script: MoveTo and Hash only, a linear move over time.
using UnityEngine;
using System.Collections;

/// <summary>
/// Added to the moved object. A new MoveTo on the same object replaces the running one; at the end
/// the "oncomplete" message goes to "oncompletetarget".
/// </summary>
public class iTween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float elapsed;
    private bool running;
    private string oncomplete;
    private GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = (float)args["time"];
        tween.elapsed = 0;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject;
        tween.running = true;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        transform.position = Vector3.Lerp(from, to, t);
        if (t >= 1f)
        {
            running = false;
            if (oncomplete != null && oncompletetarget != null)
            {
                oncompletetarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
