// Stand-in for iTween (the tweening plug-in): MoveTo slides an object to the x or y asked for, evenly over time
// seconds (easing aside), as a script on that object that leaves when it arrives; a new MoveTo ends the one before.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float start, time;
    bool local;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween old = target.GetComponent<iTween>();
        if (old != null) Destroy(old);
        iTween t = target.AddComponent<iTween>();
        t.local = Equals(args["islocal"], true);
        t.from = t.to = t.local ? target.transform.localPosition : target.transform.position;
        if (args.ContainsKey("x")) t.to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) t.to.y = Convert.ToSingle(args["y"]);
        t.time = Convert.ToSingle(args["time"]);
        t.start = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float k = Math.Min(1, (Time.realtimeSinceStartup - start) / time);
        Vector3 p = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
        if (local) transform.localPosition = p;
        else transform.position = p;
        if (k >= 1) Destroy(this);
    }
}
