// Stand-in for the iTween animation library, which no registry serves: ScaleTo is a component that
// scales its object each frame along the easeOutElastic curve, then sends oncomplete to its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutElastic }

    Hashtable args;
    Vector3 from;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    void Update()
    {
        if (elapsed == 0)
            from = transform.localScale;
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / (float)args["time"], 1);
        float eased = t == 1 ? 1 : MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * 2 * MathF.PI / 3) + 1;
        Vector3 to = (Vector3)args["scale"];
        transform.localScale = new Vector3(from.x + (to.x - from.x) * eased, from.y + (to.y - from.y) * eased, from.z + (to.z - from.z) * eased);
        if (t < 1)
            return;
        gameObject.components.Remove(this);
        ((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"]);
    }
}
