// Working replacement of the iTween plug-in, written from the game's calls: a shake is a component on
// the shaken object that moves it to random offsets within the amount around where it was, for the
// time given, then puts it back.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour
{
    Vector3 origin, amount;
    float timeLeft;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // A new shake of an object already shaking keeps the first place to return to.
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var shake = target.GetComponent<iTween>();
        if (shake == null)
        {
            shake = target.AddComponent<iTween>();
            shake.origin = target.transform.position;
        }
        shake.amount = (Vector3)args["amount"];
        shake.timeLeft = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0) End();
        else transform.position = origin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
    }

    void End()
    {
        transform.position = origin;
        Engine.DestroyNow(this);
    }

    public static void Stop(GameObject target)
    {
        foreach (var shake in target.components.OfType<iTween>().ToList()) shake.End();
    }

    public static void Stop()
    {
        foreach (var target in Engine.objects.ToList()) Stop(target);
    }
}
