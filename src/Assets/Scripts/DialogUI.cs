/*
 * Runs one chat window with a friend. ShowDialog builds it from a prefab, fills in both users'
 * names and IDs and replays the history saved on disk, and then Start polls the server for new
 * messages every two seconds. AddMessage takes a batch for a user, shows it only when that user is
 * the open friend, and writes every non-empty batch to a history file for that pair, capped at 30
 * lines. mMaxIndex holds the highest message id seen and is sent with every poll and every
 * outgoing message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Config;

public class DialogUI : MonoBehaviour {

    /// <summary>
    /// The most recently shown chat window. GetInstance returns null when none is open, and
    /// CloseDialog clears it.
    /// </summary>
    static GameObject gInstance;
    public int msgCount;
    public long SelfUserID;
    public long FrienUserID;
    public string SelfName;
    public string FriendName;
    GameObject mTableObj;
    /// <summary>
    /// Highest known message id. It only grows: first from the saved history, then from the
    /// friend's incoming messages.
    /// </summary>
    public long mMaxIndex;

    public static DialogUI GetInstance()
    {
        if (gInstance != null)
            return gInstance.GetComponent<DialogUI>();
        return null;
    }
    public static void ShowDialog(long friendID, string friendName, string icon, int msgCount)
    {
        gInstance = (GameObject)Instantiate(K17Tools.Load("Prefab/MessageBox/UIChatBox"));
        gInstance.name = "UIChatBox";
        DialogUI s = gInstance.GetComponent<DialogUI>();
        s.msgCount = msgCount;
        s.SelfUserID = Message.Client.getPlayerInfo().getUserID();
        s.SelfName = Message.Net.disName;
        s.FriendName = friendName;
        s.FrienUserID = friendID;

        GameObject Anchor = gInstance.transform.FindChild("Anchor-Center/offset/ChatItem").gameObject;
        s.mTableObj = Anchor.transform.FindChild("ChatBox/LabelList").gameObject;

        // History is loaded only after mTableObj is found, because LoadMessage adds its labels to
        // that table.
        s.LoadMessage();
        Message.Net.SetChildData(Anchor, "PlayerName", friendName);
        Message.Net.SetChildDataImage(Anchor, "PlayerIcon", icon);
        K17Tools.SetLabel(Anchor.transform, "Input/Label", StringImport.GetText(206));
        K17Tools.SetLabel(Anchor.transform, "BtnEndChat/Label", StringImport.GetText(156));
    }
    public static void CloseDialog()
    {
        DestroyImmediate(gInstance);
        gInstance = null;
    }
    void OnClose()
    {
        // msgCount is the count passed to ShowDialog. Closing subtracts it from the friend
        // manager's dlgCount before the window is destroyed.
        FriendManager.Instance().dlgCount -= msgCount;
        CloseDialog();
    }
    void OnSendMessage()
    {
        GameObject input = GameObject.Find("Input");
        UIInput uiInput = input.GetComponent<UIInput>();
        // Empty input is not sent. After a send, only the input label is cleared; nothing is added
        // to the chat list here.
        if (uiInput.text != string.Empty)
        {
            Message.Server.SendDialog(FrienUserID, uiInput.text, mMaxIndex);
            K17Tools.SetLabel(input.transform, "Label", string.Empty);
        }
    }
    void ReqMessage()
    {
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(ReqMsgFun());
	}
    IEnumerator ReqMsgFun()
    {
        // Loops until the component is destroyed, which stops its coroutines. Each request carries
        // the current mMaxIndex.
        while (true)
        {
            Message.Server.ReqDialog(FrienUserID, mMaxIndex);
            yield return new WaitForSeconds(2);
        }
    }
	// Update is called once per frame
    void Update()
    {
    }

    void AddMessageData(Message.dialogMsg[] msgs)
    {
        long lastMaxId = 0;
        for (int i = 0; i < msgs.Length; i++)
        {
            AddMessageData(CreateDisMsg(msgs[i]));

            // Own messages are shown but never raise the index; only the friend's ids count.
            if (msgs[i].id > lastMaxId && msgs[i].userId != SelfUserID)
            {
                lastMaxId = msgs[i].id;
            }
        }
        RefreshMessageData();

        if ( lastMaxId> mMaxIndex)
        {
            mMaxIndex = lastMaxId;
        }
    }
    void AddMessageData(string msg)
    {
        K17Tools.AddLabel(mTableObj, 20, UIWidget.Pivot.TopLeft, msg, 600);
    }
    void RefreshMessageData()
    {
        UITable tb = mTableObj.GetComponent<UITable>();
        tb.Reposition();

        float yOffset = 0;
        // Finds the lowest child. Its negated y is the height of the content.
        for (int i = 0; i < tb.transform.childCount; i++)
        {
            Transform tr = tb.transform.GetChild(i);
            if (yOffset > tr.localPosition.y)
                yOffset = tr.localPosition.y;
        }
        yOffset = -yOffset;
        GameObject clip = mTableObj.transform.parent.gameObject;
        UIPanel panel = clip.GetComponent<UIPanel>();
        UIDraggablePanel clipdp = clip.GetComponent<UIDraggablePanel>();
        yOffset += 25;
        float h = panel.clipRange.w;
        // Scrolls only when the content overflows the clip. Example: a lowest child at y -400
        // gives 425 with the 25 padding; with a clip height of 300 and a panel y of 50, the view
        // moves by 75.
        if ((yOffset) > h)
        {
            clipdp.MoveRelative(new Vector3(0, (yOffset) - h - panel.transform.localPosition.y, 0));
        }
    }
    static void SaveMessage(long userID, Message.dialogMsg[] msgs)
    {
        FileInfo file = new FileInfo(GetSaveName(Message.Client.getPlayerInfo().getUserID(), userID));
        
        StreamWriter sw;
        List<string> list = new List<string>();
        if (file.Exists)
        {
            StreamReader sr = file.OpenText();
            while (!sr.EndOfStream)
            {
                // 逐行读取，文本中每行相当于一个data
                string text = sr.ReadLine();
                if (text != string.Empty)
                    list.Add(text);
            }
            sr.Close();
            sr.Dispose();
        }
        
        // Keeps the file at 30 lines at most. With 28 saved lines and 5 new ones, tol is 25, so
        // the 3 oldest are dropped, 25 are rewritten and 5 appended. A batch of 30 or more removes
        // every old line.
        int tol = 30 - msgs.Length;
        if (tol < 0)
            tol = 0;
        if (list.Count > tol)
        {
            while (list.Count > tol)
            {
                list.RemoveAt(0);
            }
            sw = file.CreateText();
            for (int i = 0; i < list.Count; i++)
            {
                sw.WriteLine(list[i]);
            }
        }
        else if (file.Exists == false)
            sw = file.CreateText();
        else//追加到文件尾
        {
            sw = file.AppendText();
        }

        for (int i = 0; i < msgs.Length; i++)
        {
            // Each line has the form id,userId:text, which CreateDisMsg(string) and GetID parse
            // back.
            sw.WriteLine(""
                + msgs[i].id + "," + msgs[i].userId
                + ":" + msgs[i].msg);
        }
        sw.Close();
        sw.Dispose();
    }
    static string GetSaveName(long id, long friendId)
    {
        // One file per pair of local user and friend, under the persistent data path.
        return Application.persistentDataPath + "//msg" + id+"."+friendId;
    }
    void LoadMessage()
    {

        FileInfo file = new FileInfo(GetSaveName(SelfUserID, FrienUserID));
        
        if (file.Exists)
        {
            StreamReader sr = file.OpenText();
            while (!sr.EndOfStream)
            {
                // 逐行读取，文本中每行相当于一个data
                string text = sr.ReadLine();
                if (text != string.Empty)
                {
                    // A line that doesn't parse deletes the whole history file and stops loading.
                    // Labels already added stay, and the table is not repositioned.
                    try
                    {
                        AddMessageData(CreateDisMsg(text));
                    }
                    catch (Exception e) { 
                        sr.Close();
                        sr.Dispose();
                        File.Delete(GetSaveName(SelfUserID, FrienUserID));
                        return;
                    }

                    // Ids from both users' lines count here, unlike in the network path.
                    long id = GetID(text);
                    if (id > mMaxIndex)
                    {
                        mMaxIndex = id;
                    }
                }
            }            
            sr.Close();
            sr.Dispose();

            RefreshMessageData();
        }
    }
    public static long GetID(string str)
    {
        // Throws if the line has no comma. LoadMessage calls this only after CreateDisMsg has
        // parsed the same line.
        int n = str.IndexOf(',');
        string idstr = str.Substring(0, n);
        return long.Parse(idstr);
    }
    public void AddMessage(long userID, Message.dialogMsg[] msgs)
    {
        // Empty batches are ignored. Batches for another friend are saved but not shown.
        if (msgs.Length <= 0)
            return;
        if (userID == FrienUserID)
        {
            AddMessageData(msgs);
        }
        SaveMessage(userID, msgs);
    }
    string CreateDisMsg(Message.dialogMsg msg)
    {
        // The friend's name is wrapped in NGUI color markup; own lines are plain.
        if (msg.userId == SelfUserID)
            return string.Empty + SelfName + ":" + msg.msg;
        else
            return "[0000FF]" + FriendName + "[-]:" + msg.msg;
    }
    string CreateDisMsg(string msg)
    {
        // Splits at the first comma and the first colon, so colons inside the text survive:
        // 12,345:a:b gives id 12, user 345 and text a:b.
        int a = msg.IndexOf(',');
        int b = msg.IndexOf(':');

        Message.dialogMsg m=new Message.dialogMsg();
        m.id = long.Parse(msg.Substring(0, a));
        m.userId=long.Parse(msg.Substring(a+1, b-a-1));
        m.msg = msg.Substring(b+1);
        return CreateDisMsg(m);
        
    }
}
