// Stand-in for iTween (own code, not iTween's): Hash builds an argument table; MoveTo adds a component
// that moves the object linearly to a world position over "time" seconds, then sets the
// exact position, removes itself and sends "oncomplete"; a new move replaces the one running on
// the object; Stop cancels every move on an object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration = 1f, elapsed;
    bool started, finished;
    string onComplete;

    public static Hashtable Hash(params object[] keyValues)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < keyValues.Length; i += 2) h[keyValues[i]] = keyValues[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Stop(target);
        iTween tw = target.AddComponent<iTween>();
        tw.to = target.transform.position;
        foreach (DictionaryEntry e in args)
        {
            switch (e.Key.ToString().ToLowerInvariant())
            {
                case "position": tw.to = (Vector3)e.Value; break;
                case "time": tw.duration = System.Convert.ToSingle(e.Value); break;
                case "oncomplete": tw.onComplete = (string)e.Value; break;
            }
        }
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tw in target.GetComponents<iTween>())
        {
            tw.finished = true;
            tw.enabled = false;
            UnityEngine.Object.Destroy(tw);
        }
    }

    void Update()
    {
        if (finished) return;
        elapsed += Time.deltaTime;
        if (!started) { started = true; from = transform.position; }
        float t = duration > 0f ? elapsed / duration : 1f;
        if (t < 1f) { transform.position = Vector3.Lerp(from, to, t); return; }
        transform.position = to;
        finished = true;
        UnityEngine.Object.Destroy(this);
        if (!string.IsNullOrEmpty(onComplete)) gameObject.SendMessage(onComplete);
    }
}
