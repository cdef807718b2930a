/*
 * Schedules callbacks to run after a delay in real seconds, tied to an owner GameObject. Each
 * subclass pairs one delegate type with its payload, and its static Create builds an instance. The
 * private constructor computes the due time from Time.realtimeSinceStartup and inserts the
 * instance into one static linked list shared by all subclasses, kept in ascending due-time order.
 * DelayRun.Update walks that list from the head, runs each due entry whose owner still exists,
 * unlinks it, and stops at the first entry not yet due. Clear discards everything pending.
 */
using UnityEngine;

/// <summary>
/// The delegate and payload are filled in by Create after the constructor has already linked the
/// entry into the list; they are read only when Update calls RunFun.
/// </summary>
class Vector3DelayRun : DelayRun{
    public Vector3 mData;
    public Vector3Run mFun;

    private Vector3DelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        // Due time example: delayTime 2 at realtime 10.5 gives 12.5; realtime keeps advancing
        // while Time.timeScale is 0, so paused game time does not hold the call back.
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun(){
        mFun(mData);
    }

    public static void Create( GameObject obj , float delayTime , Vector3Run fun , Vector3 exObj  ){
        Vector3DelayRun vec3DelayRun = new Vector3DelayRun(obj,delayTime);
        vec3DelayRun.mFun = fun;
        vec3DelayRun.mData = exObj;
    }
}

class GameObjectRun : DelayRun {
    public GameObject mData;
    public GameObjectFun mFun;

    private GameObjectRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun(mData);
    }

    public static void Create(GameObject obj, float delayTime, GameObjectFun fun, GameObject exObj)
    {
        GameObjectRun gameObjectRun = new GameObjectRun(obj, delayTime);
        gameObjectRun.mFun = fun;
        gameObjectRun.mData = exObj;
    }
}

class IntDelayRun : DelayRun {
    public int mData;
    public IntFun mFun;

    private IntDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun(mData);
    }

    public static void Create(GameObject obj, float delayTime, IntFun fun, int strData)
    {
        IntDelayRun intDelayRun = new IntDelayRun(obj, delayTime);
        intDelayRun.mFun = fun;
        intDelayRun.mData = strData;
    }
}

class AddComDelayRun : DelayRun {
    public string mString;
    public AddComFun mFun;

    private AddComDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun(mString);
    }

    public static void Create(GameObject obj, float delayTime, AddComFun fun, string strData)
    {
        AddComDelayRun strDelayRun = new AddComDelayRun(obj, delayTime);
        strDelayRun.mFun = fun;
        strDelayRun.mString = strData;
    }
}

class StringFloatDelayRun : DelayRun {
    public string mString;
    public float mData;
    public StringFloatFun mFun;

    private StringFloatDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun(mString , mData );
    }

    public static void Create(GameObject obj, float delayTime, StringFloatFun fun, string strData , float data )
    {
        StringFloatDelayRun strDelayRun = new StringFloatDelayRun(obj, delayTime);
        strDelayRun.mFun = fun;
        strDelayRun.mData = data;
        strDelayRun.mString = strData;
    }
}

class FloatDelayRun : DelayRun {
    public float mData;
    public FloatFun mFun;

    private FloatDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun(mData);
    }

    public static void Create(GameObject obj, float delayTime, FloatFun fun, float data)
    {
        FloatDelayRun strDelayRun = new FloatDelayRun(obj, delayTime);
        strDelayRun.mFun = fun;
        strDelayRun.mData = data;
    }
}

class StringDelayRun : DelayRun {
    public string mData;
    public StringFun mFun;

    private StringDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun(mData);
    }

    public static void Create(GameObject obj, float delayTime, StringFun fun , string data )
    {
        StringDelayRun strDelayRun = new StringDelayRun(obj, delayTime);
        strDelayRun.mFun = fun;
        strDelayRun.mData = data;
    }
}

class BaseDelayRun : DelayRun {
    public Fun mFun;

    private BaseDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun();
    }

    public static void Create(GameObject obj, float delayTime, Fun fun )
    {
        BaseDelayRun strDelayRun = new BaseDelayRun(obj, delayTime);
        strDelayRun.mFun = fun;
    }
}

class ObjsDelayRun : DelayRun {
    public ObjsFun mFun;
    public System.Object[] objs;

    private ObjsDelayRun(GameObject obj, float delayTime)
    {
        mObj = obj;
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    protected override void RunFun()
    {
        mFun( objs );
    }

    /// <summary>
    /// params lets callers pass any number of arguments; the callback receives them as one array.
    /// </summary>
    public static void Create(GameObject obj, float delayTime, ObjsFun fun, params System.Object[] objs )
    {
        ObjsDelayRun strDelayRun = new ObjsDelayRun(obj, delayTime);
        strDelayRun.mFun = fun;
        strDelayRun.objs = objs;
    }
}

/// <summary>
/// Singly linked node of the pending list; Next is null on the last entry.
/// </summary>
public class DelayRunLink{
    public DelayRunLink Next;
    public DelayRun Data;
}

public class DelayRun {
    /// <summary>
    /// Head of the pending list shared by every subclass, earliest due time first; null when
    /// nothing is pending.
    /// </summary>
    private static DelayRunLink DelayRunHead = null;

    /// <summary>
    /// Owner checked before running: once it is destroyed or null, Update drops the entry without
    /// calling RunFun.
    /// </summary>
    protected GameObject mObj;
    protected float mRunTIme;

    /// <summary>
    /// Inserts after every entry with an equal or earlier due time, so entries due at the same
    /// moment run in the order added. Example: times 1,3,3,5 plus a new 3 passes 1, 3 and 3, stops
    /// at 5, and links the new node between the second 3 and 5; a new 6 walks off the end and is
    /// appended with Next null.
    /// </summary>
    public void DelayRuns_Add(DelayRun obj)
    {
        if (DelayRunHead == null)
        {
            DelayRunHead = new DelayRunLink();
            DelayRunHead.Data = obj;
            return;
        }
        DelayRunLink last = null;
        DelayRunLink now = DelayRunHead;
        while (now.Data.mRunTIme <= obj.mRunTIme)
        {
            last = now;
            now = now.Next;
            if (now == null)
                break;
        }
        DelayRunLink NewObj = new DelayRunLink();
        NewObj.Data = obj;
        // last stays null only when the head is already later than the new entry, so the new node
        // becomes the head.
        if (last == null)
        {
            DelayRunHead = NewObj;
        }
        else
        {
            last.Next = NewObj;
        }
        NewObj.Next = now;
    }

    protected virtual void RunFun()
    {

    }

    /// <summary>
    /// Drops every pending entry without running any.
    /// </summary>
    public static void Clear()
    {
        DelayRunHead = null;
    }

    /// <summary>
    /// Nothing runs unless this is called repeatedly. Entries leave only from the front: due ones
    /// run if their owner is alive and are stepped past, and the loop stops at the first future
    /// entry, since the sorted order means every entry after it is due no earlier.
    /// </summary>
    public static void Update()
    {
        float now = Time.realtimeSinceStartup;
        DelayRunLink head = DelayRunHead;
        while (head != null)
        {
            if (head.Data.mRunTIme <= now)
            {
                if( head.Data.mObj != null )
                    head.Data.RunFun();
                head = head.Next;
            }
            else
                break;
        }

        // The head moves past every entry handled in this call.
        DelayRunHead = head;
    }
}
