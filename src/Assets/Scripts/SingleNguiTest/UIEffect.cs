/*
 * Animates an NGUI page's opening, closing and in-between action with iTween, in one of three
 * styles chosen by m_Type: scaling the object, moving it, or sliding rows of objects ("poker").
 * InitUIPage puts the object or rows into their starting state, either from Start when IfOnInit is
 * set or through an outside call. For poker, the rows must first be supplied through AddLineLists.
 * The messages OnUIstart, OnUIEnd and OnUIDoSomeThing reach ChooseItweenFunction, which plays the
 * matching tween. MakeItweenCallFuntionHash can attach iTween start, update or complete callbacks
 * that rebroadcast a name from MessageName to this object and its children.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEffect : MonoBehaviour
{

    //对象初始化事件
    public bool IfOnInit = false;
    public const string StartEventName = "_Start";
    public const string EndEventName = "_End";
    public const string ActionEventName = "_Action";
    /// <summary>
    /// These are keys that iTween reads from its argument Hashtable to name callback methods and
    /// their parameters. The names on the following lines are this component's handlers below, and
    /// iTween invokes them by message on the animated object.
    /// </summary>
    public const string ItweenHash_callFuntion_start = "onstart";
    public const string ItweenHash_callFuntion_Update = "onupdate";
    public const string ItweenHash_callFuntion_Over = "oncomplete";
    public const string ItweenHash_CallFuntionName_start = "OnEffectStart";
    public const string ItweenHash_CallFuntionName_Update = "OnEffectUpdate";
    public const string ItweenHash_CallFuntionName_Over = "OnEffectOver";
    public const string ItweenHash_callFuntion_StartParams = "onstartparams";
    public const string ItweenHash_callFuntion_UpdateParams = "onupdateparams";
    public const string ItweenHash_callFuntion_OverParams = "oncompleteparams";
    /// <summary>
    /// These strings equal the names of the three message handlers below, so sending one of them to
    /// this object plays the start, end or action effect.
    /// </summary>
    public const string UIOpenName = "OnUIstart";
    public const string UIEndName = "OnUIEnd";
    public const string UIDoThingName = "OnUIDoSomeThing";

    /// <summary>
    /// Selects the branch in both InitUIPage and ChooseItweenFunction. A value matching none of the
    /// three cases does nothing.
    /// </summary>
    public EffectType m_Type;

    /// <summary>
    /// For PopUP these are read as a localScale, and for slipping as a world position. CreatBase is
    /// where start begins, and SlefBase is the resting value that start reaches and that end and
    /// action begin from. EndBase is where end finishes.
    /// </summary>
    public Vector3 CreatBase = Vector3.zero;
    public Vector3 EndBase = Vector3.zero;
    public Vector3 SlefBase = Vector3.zero;

    public iTween.EaseType WayOnStart;
    public iTween.EaseType WayOnEnd;

    public bool HaveStartEffect = false;
    public bool HaveEndEffect = false;
    public bool HaveActionEffect = false;


    /// <summary>
    /// Both are recorded whenever a UIStretch is found on this object and disabled.
    /// </summary>
    UIStretch mStretchCom = null;
    bool IfNeedBackCom = false;

    /// <summary>
    /// Durations passed to iTween as the tween time. The action effect reuses StartEffectTime.
    /// </summary>
    public float StartEffectTime = 1f;
    public float EndUpEffectTime = 1f;

    //itween修改参数
    public Vector3[] ItweenHashBase;


    /// <summary>
    /// 特殊使用动画时
    /// </summary>

    List<List<GameObject>> LineList = new List<List<GameObject>>();
    List<List<Vector3>> LineStartV3 = new List<List<Vector3>>();
    /// <summary>
    /// For poker, InitUIPage gives LineEndV3 and LineStartPos the same list for each row, with
    /// every entry set to the collapse point. LineSelfPos keeps each item's original local
    /// position, indexed by row and item as in LineList.
    /// </summary>
    List<List<Vector3>> LineEndV3 = new List<List<Vector3>>();
    List<List<Vector3>> LineStartPos = new List<List<Vector3>>();
    List<List<Vector3>> LineSelfPos = new List<List<Vector3>>();

    //生命周期中消息点
    //页面生命周期中可能发生的信息监测接口
    public string[] MessageName;

    void Start()
    {
        // When initialisation happens here, any poker rows must be passed in before Start runs.
        if (IfOnInit)
        {
            InitUIPage();
        }
    }

    void OnUIstart()
    {
        ChooseItweenFunction(ActionWay.start);
    }

    void OnUIEnd()
    {
        ChooseItweenFunction(ActionWay.end);
    }

    void OnUIDoSomeThing()
    {
        ChooseItweenFunction(ActionWay.action);
    }
    public void InitUIPage()
    {
		switch (m_Type) {
		
		case EffectType.PopUP:
            UIStretch CurStretchComponet = this.GetComponent<UIStretch>();
            if (CurStretchComponet != null)
            {
                mStretchCom = CurStretchComponet;
                IfNeedBackCom = true;
                CurStretchComponet.enabled = false;
                // Scales against a 640-pixel-tall reference screen, with a floor of 0.5: a height
                // of 480 gives 0.75, while 240 gives 0.375, which is raised to 0.5. SlefBase is
                // overridden only when a UIStretch is present.
                float CreatY = Screen.height / 640f;
                if (CreatY < 0.5f)
                {
                    CreatY = 0.5f;
                }
                SlefBase = new Vector3(CreatY, CreatY, CreatY);
            }
            // Starts at CreatBase so that the start tween scales it to SlefBase.
            this.transform.localScale = CreatBase;
			break;
		
		case EffectType.slipping:
            this.transform.position = CreatBase;
			break;
		
		case EffectType.poker:
            int LineLength = LineList.Count;
            for (int i = 0; i < LineLength; i++)
            {
                List<GameObject> CurLine = LineList[i];
                List<Vector3> LineSelfV3 = new List<Vector3>();
                List<Vector3> StartV3 = new List<Vector3>();
                // The collapse point is 200 units left of the row's first item, so every row needs
                // at least one item. Each item's own position is remembered, and the item is then
                // moved to this point.
                Vector3 StartV3_End = new Vector3(CurLine[0].transform.localPosition.x - 200, CurLine[0].transform.localPosition.y, CurLine[0].transform.localPosition.z);
                for (int k = 0; k < CurLine.Count; k++)
                {
                    LineSelfV3.Add(CurLine[k].transform.localPosition);
                    StartV3.Add(StartV3_End);
                    CurLine[k].transform.localPosition = StartV3_End;
                }
                LineEndV3.Add(StartV3);
                LineStartPos.Add(StartV3);
                LineSelfPos.Add(LineSelfV3);
            }
			break;
		}
    }


    void ChooseItweenFunction(ActionWay Way)
    {
        switch (m_Type)
        {
            case EffectType.PopUP:
                PlayUiEffect_ItweenScaleTo(Way);
                break;
            case EffectType.slipping:
                PlayUiEffect_ItweenMoveTo(Way);
                break;
            case EffectType.poker:
                PlayUiEffect_Pocker(Way);
                break;
        }
    }

    public void PlayUiEffect_Pocker(ActionWay Way)
    {
        int LineLength = LineList.Count;
        float EffectTime = getEffectTime(Way);
        for (int i = 0; i < LineLength; i++)
        {
            List<GameObject> CurLine = LineList[i];
            List<Vector3> LineStartPos = new List<Vector3>();
            iTween.EaseType WayType = getItweenType(Way);
            // Start and action send items back to their remembered positions, while end gathers
            // them at the collapse point.
            if (Way == ActionWay.start)
            {
                LineStartPos = LineSelfPos[i];
            }
            else if (Way == ActionWay.end)
            {
                LineStartPos = LineEndV3[i];
            }
            else
            {
                LineStartPos = LineSelfPos[i];
            }
            for (int k = 0; k < CurLine.Count; k++)
            {
                Hashtable args = new Hashtable();
                args.Add("position", LineStartPos[k]);
                args.Add("time", EffectTime);
                args.Add("easetype", WayType);
                // Makes iTween treat the targets as localPosition, matching the values recorded in
                // InitUIPage.
                args.Add("islocal", true);
                args = MakeItweenCallFuntionHash(args, Way);
                iTween.MoveTo(CurLine[k], args);
            }
        }
    }

    public void PlayUiEffect_ItweenMoveTo(ActionWay Way)
    {
        Hashtable args = new Hashtable();
        // Snaps to the start value before tweening, so repeating an effect restarts it from the
        // same place. Start runs CreatBase to SlefBase, end runs SlefBase to EndBase, and action
        // runs SlefBase to SlefBase.
        this.transform.position = getInitV3(Way);
        Vector3 EndV3 = getEndUpV3(Way);
        iTween.EaseType WayType = getItweenType(Way);
        float EffectTime = getEffectTime(Way);
        args.Add("position", EndV3);
        args.Add("Time", EffectTime);
        args.Add("easetype", WayType);
        args = MakeItweenCallFuntionHash(args, Way);
        iTween.MoveTo(this.gameObject, args);
    }

    public void PlayUiEffect_ItweenScaleTo(ActionWay Way)
    {
        Hashtable args = new Hashtable();
        UIStretch CurStretchComponet = this.GetComponent<UIStretch>();
        if (CurStretchComponet != null)
        {
            mStretchCom = CurStretchComponet;
            IfNeedBackCom = true;
            CurStretchComponet.enabled = false;
        }
        // Uses the same start and end values as the move, applied to localScale.
        this.transform.localScale = getInitV3(Way);
        Vector3 EndV3 = getEndUpV3(Way);
        iTween.EaseType WayType = getItweenType(Way);
        float EffectTime = getEffectTime(Way);
        args.Add("scale", EndV3);
        args.Add("Time", EffectTime);
        args.Add("easetype", WayType);
        args = MakeItweenCallFuntionHash(args, Way);
        iTween.ScaleTo(this.gameObject, args);

    }


    void OnEffectOver(System.Object Params)
    {
        // A non-string parameter makes this cast throw. A null or empty name broadcasts nothing,
        // and any other name is sent to this object and all its children.
        string func = (string)Params;
        if (func != null && func != string.Empty)
        {
            this.BroadcastMessage(func);
        }
    }

    void OnEffectStart(System.Object Params)
    {
        string func = (string)Params;
        if (func != null && func != string.Empty)
        {
            this.BroadcastMessage(func);
        }
    }

    void OnEffectUpdate(System.Object Params)
    {
        string func = (string)Params;
        if (func != null && func != string.Empty)
        {
            this.BroadcastMessage(func);
        }
    }

    Hashtable MakeItweenCallFuntionHash(Hashtable Pram, ActionWay Way)
    {
        if (ItweenHashBase == null)
        {
            return Pram;
        }
        // Each entry is read as (x, y, z) truncated to ints: x selects the ActionWay, y the
        // callback moment as a CallFWay, and z an index into MessageName. For example, an entry
        // whose x matches Way, whose y is CallFWay.end and whose z is 1 makes oncomplete call
        // OnEffectOver with MessageName[1]. An entry whose z is at or past the end of MessageName
        // is skipped.
        int VectorsLength = ItweenHashBase.Length;
        for (int i = 0; i < VectorsLength; i++)
        {
            int index1 = (int)ItweenHashBase[i].x;
            ActionWay ActionEnum = (ActionWay)index1;
            if (ActionEnum == Way)
            {
                int index2 = (int)ItweenHashBase[i].y;
                CallFWay CurWay = (CallFWay)index2;
                int index3 = (int)ItweenHashBase[i].z;
                if (index3 >= MessageName.Length)
                {
                    continue;
                }
                string FunctionName = MessageName[index3];
                // Hashtable.Add throws on a repeated key, so two entries with the same Way and the
                // same callback moment make this throw.
                switch (CurWay)
                {
                    case CallFWay.begine:
                        Pram.Add(ItweenHash_callFuntion_start, ItweenHash_CallFuntionName_start);
                        Pram.Add(ItweenHash_callFuntion_StartParams, FunctionName);
                        break;
                    case CallFWay.end:
                        Pram.Add(ItweenHash_callFuntion_Over, ItweenHash_CallFuntionName_Over);
                        Pram.Add(ItweenHash_callFuntion_OverParams, FunctionName);
                        break;
                    case CallFWay.upDate:
                        Pram.Add(ItweenHash_callFuntion_Update, ItweenHash_CallFuntionName_Update);
                        Pram.Add(ItweenHash_callFuntion_UpdateParams, FunctionName);
                        break;
                }
            }
        }
        return Pram;
    }

    float getEffectTime(ActionWay ActionWay)
    {
        // End has its own duration, while start and action share StartEffectTime.
        if (ActionWay == ActionWay.start)
        {
            return StartEffectTime;
        }
        else if (ActionWay == ActionWay.end)
        {
            return EndUpEffectTime;
        }
        return StartEffectTime;
    }

    iTween.EaseType getItweenType(ActionWay ActionWay)
    {
        // End has its own ease, while start and action share WayOnStart.
        if (ActionWay == ActionWay.start)
        {
            return WayOnStart;
        }
        else if (ActionWay == ActionWay.end)
        {
            return WayOnEnd;
        }
        return WayOnStart;
    }

    Vector3 getInitV3(ActionWay ActionWay)
    {
        // Only start begins away from SlefBase; end and action both begin at the resting value.
        if (ActionWay == ActionWay.start)
        {
            return CreatBase;
        }
        else if (ActionWay == ActionWay.end)
        {
            return SlefBase;
        }
        return SlefBase;
    }


    Vector3 getEndUpV3(ActionWay ActionWay)
    {
        // Only end finishes away from SlefBase, so action tweens to the value it started at.
        if (ActionWay == ActionWay.start)
        {
            return SlefBase;
        }
        else if (ActionWay == ActionWay.end)
        {
            return EndBase;
        }
        return SlefBase;
    }

    /// <summary>
    /// 添加点位排序器
    /// </summary>
    /// <param name="Line"></param>
    public void AddLineLists(List<List<GameObject>> Line)
    {
        // Stores a reference to the given list rather than a copy. InitUIPage reads it for poker,
        // so call this before initialising.
        LineList = Line;
    }
}
