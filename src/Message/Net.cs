/*
 * Keeps one TCP connection to the game server. A background thread connects, sends the requests
 * queued while it was connecting, and reads framed messages into a shared queue; Update on the
 * main thread drains that queue into ClientHandle.OnMessage. All socket state lives in the static
 * g-fields under gLock, and gConnectID acts as a generation number: CloseSocket bumps it, so a
 * thread from an older attempt discards its results. Update also drives the heartbeat, the silence
 * check and reconnects, the request-lock timeout, a temporary time scale, and delayed pick-up
 * calls. The reader thread reports failures through gDropped, and OnDropped on the main thread
 * turns them into either a scheduled reconnect or a login failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Config;

namespace Message
{
    /// <summary>
    /// 与服务器的连接. Framing, both ways: each message is an Int32 length (BitConverter, little-endian) and then
    /// that many bytes. The client's message is what Server writes (Int16 1980 head mark, Int16 request id, fields);
    /// the server's is what ClientHandle.OnMessage reads (Int16 message id, fields).
    /// </summary>
    public class Net : MonoBehaviour
    {
        /// <summary>
        /// Awake sets this field, and OnDestroy clears it only for the same instance. Static
        /// members that go through self do nothing while it is null.
        /// </summary>
        public static Net self = null;

        public static string disName = string.Empty;
        public static string userName = string.Empty;
        public static string password = string.Empty;
        public static string email = string.Empty;
        /// <summary>
        /// When true and the heartbeat is on, Update reconnects after CHECK_TIME seconds of
        /// silence, and a lost live connection is retried after RECONNECT_TIME instead of being
        /// reported.
        /// </summary>
        public static bool EnableCheck = false;     // 断线检测

        public string ServerIP = "127.0.0.1";
        public int Port = 0;
        public bool mLockSend = false;
        public bool mIsReconnect = false;
        public bool MapAckBeforeLoad = false;

        private const float HEART_TIME = 5f;        // 心跳间隔
        private const float CHECK_TIME = 20f;       // 超过此时间未收到消息视为断线
        private const float LOCK_TIME = 10f;        // 请求锁最长时间
        private const float RECONNECT_TIME = 1f;
        /// <summary>
        /// 1 &lt;&lt; 24 is 16,777,216 bytes. A frame length above this, or below 2 (too short for
        /// an Int16 message id), ends the read loop and counts as a drop.
        /// </summary>
        private const int MAX_MESSAGE = 1 << 24;

        private static readonly object gLock = new object();
        private static TcpClient gClient = null;
        private static NetworkStream gNetStream = null;
        /// <summary>
        /// Generation number. Each connection thread keeps the value it started with, and once
        /// CloseSocket increments this, every older thread's id no longer matches.
        /// </summary>
        private static int gConnectID = 0;
        private static bool gConnecting = false;
        private static bool gConnected = false;
        /// <summary>
        /// Set by the reader thread or by a failed Send. Update takes it and clears it once per
        /// frame.
        /// </summary>
        private static bool gDropped = false;
        private static Queue<byte[]> gMessages = new Queue<byte[]>();
        /// <summary>
        /// Frames produced by Send while a connect is in progress. Run writes them in order right
        /// after connecting, and CloseSocket throws them away.
        /// </summary>
        private static List<byte[]> gPending = new List<byte[]>();
        private static long gWritten = 0;           // bytes written on the current connection
        private static long gTaken = 0;             // bytes read and queued on the current connection

        private bool mHeart = false;
        private bool mNeedUpdate = true;
        /// <summary>
        /// While true, Update leaves received messages queued. Loading a scene resets it to false
        /// so processing resumes.
        /// </summary>
        private bool mMessageIdel = false;
        private float mLastRecv = 0f;
        private float mLastHeart = 0f;
        private float mLockBegin = 0f;
        /// <summary>
        /// Realtime at which Update calls Connect; -1 means no connect is scheduled.
        /// </summary>
        private float mConnectAt = -1f;
        private float mTimeScaleEnd = -1f;
        private GameObject mLockObj = null;
        /// <summary>
        /// Parallel to mDelayDatas: entry i of each list belongs to the same delayed call, and the
        /// two are always added and removed together.
        /// </summary>
        private List<float> mDelayTimes = new List<float>();
        private List<object[]> mDelayDatas = new List<object[]>();

        void Awake()
        {
            self = this;
        }

        void OnDestroy()
        {
            // Only the instance held in self closes the socket, so destroying a second Net leaves
            // the live connection alone.
            if (self == this)
            {
                CloseSocket();
                self = null;
            }
        }

        void OnLevelWasLoaded(int level)
        {
            mMessageIdel = false;
        }

        void Update()
        {
            float now = Time.realtimeSinceStartup;
            bool dropped = false;
            // Swapping the flag under the lock means a drop is handled once per frame, even if it
            // was reported several times.
            lock (gLock)
            {
                dropped = gDropped;
                gDropped = false;
            }
            if (dropped)
            {
                // CloseSocket does not clear gMessages, so messages that arrived before the drop
                // are still dispatched by the loop below.
                OnDropped();
            }
            if (mConnectAt >= 0f && now >= mConnectAt)
            {
                mConnectAt = -1f;
                Connect();
            }
            // All queued messages are drained each frame. If a handler calls SetMessageIdel(true),
            // the loop stops after that message and the rest wait for later frames.
            while (!mMessageIdel)
            {
                byte[] buffer = null;
                lock (gLock)
                {
                    if (gMessages.Count > 0)
                    {
                        buffer = gMessages.Dequeue();
                    }
                }
                if (buffer == null)
                {
                    break;
                }
                // Any received message counts as activity for the CHECK_TIME silence test.
                mLastRecv = now;
                int pos = 0;
                try
                {
                    ClientHandle.OnMessage(buffer, ref pos);
                }
                catch (Exception e)
                {
                    // Run only queues frames of at least 2 bytes, so reading the Int16 id at
                    // offset 0 is valid. A failing handler is logged and the loop moves on to the
                    // next message.
                    Debug.LogError("Net: message " + BitConverter.ToInt16(buffer, 0) + " failed: " + e);
                }
            }
            // Runs only after DoFiveEx has set mHeart, while mNeedUpdate is on, and while a
            // connection is established.
            if (mHeart && mNeedUpdate && gConnected)
            {
                if (now - mLastHeart >= HEART_TIME)
                {
                    mLastHeart = now;
                    Server.Heart();
                }
                if (EnableCheck && now - mLastRecv > CHECK_TIME)
                {
                    // Connect resets mLastRecv to now, so this does not fire again on every frame
                    // while the new connection is being set up.
                    Reconnect();
                }
            }
            if (mLockSend && now - mLockBegin > LOCK_TIME)
            {
                // Releases a request lock whose ack never arrived within LOCK_TIME seconds.
                Unlock();
            }
            // Measured in real time, so a slowed Time.timeScale does not stretch its own duration.
            if (mTimeScaleEnd >= 0f && now >= mTimeScaleEnd)
            {
                mTimeScaleEnd = -1f;
                Time.timeScale = 1f;
            }
            // i advances only when an entry is kept. Removing an entry shifts the later ones down
            // into slot i.
            for (int i = 0; i < mDelayTimes.Count; )
            {
                if (now < mDelayTimes[i])
                {
                    i++;
                    continue;
                }
                object[] data = mDelayDatas[i];
                mDelayTimes.RemoveAt(i);
                mDelayDatas.RemoveAt(i);
                // The casts require each data array to hold ints at indexes 0 to 3, a string at 4,
                // and ints at 5 and 6. The entry is removed before the call runs.
                Client.allowToPickCoint((int)data[0], (int)data[1], (int)data[2], (int)data[3], (string)data[4], (int)data[5], (int)data[6]);
            }
            DelayRun.Update();
        }

        public void TryConnect()
        {
            mIsReconnect = false;
            Connect();
        }

        public void DelayTryConnect()
        {
            mIsReconnect = false;
            // Update performs the connect half a second later, on the main thread.
            mConnectAt = Time.realtimeSinceStartup + 0.5f;
        }

        private void Reconnect()
        {
            mIsReconnect = true;
            Connect();
        }

        private void Connect()
        {
            // A Port of 0 or less means no address has been set, so the address is taken from the
            // NetSingletonInit instance.
            if (Port <= 0 && NetSingletonInit.gSelf != null)
            {
                ServerIP = NetSingletonInit.gSelf.ServerIP;
                Port = NetSingletonInit.gSelf.Port;
            }
            // Closing first increments gConnectID, which orphans any earlier thread. The id read
            // next therefore belongs only to this attempt.
            CloseSocket();
            string ip = ServerIP;
            int port = Port;
            int id;
            lock (gLock)
            {
                id = gConnectID;
                gConnecting = true;
                // Discards unprocessed messages from the previous connection.
                gMessages.Clear();
            }
            // Resetting both times gives the new connection a full CHECK_TIME before the silence
            // check and a full HEART_TIME before the first heartbeat.
            mLastRecv = Time.realtimeSinceStartup;
            mLastHeart = mLastRecv;
            // ip and port are copied into locals, so the thread uses the values from the moment of
            // this call.
            Thread thread = new Thread(() => Run(id, ip, port));
            thread.IsBackground = true;
            thread.Start();
        }

        // 连接并读取服务器消息 (own thread)
        private static void Run(int id, string ip, int port)
        {
            // The blocking connect runs on this thread, so the main thread keeps rendering while
            // it waits.
            TcpClient client = new TcpClient();
            try
            {
                client.NoDelay = true;
                client.Connect(ip, port);
                NetworkStream stream = client.GetStream();
                lock (gLock)
                {
                    // A newer Connect or a CloseSocket happened during the connect. The socket is
                    // closed, nothing is published, and no drop is reported because the return
                    // skips the final block.
                    if (id != gConnectID)
                    {
                        client.Close();
                        return;
                    }
                    gClient = client;
                    gNetStream = stream;
                    gConnecting = false;
                    gConnected = true;
                    gWritten = 0;
                    gTaken = 0;
                    // Pending frames are written inside the same lock that publishes gNetStream,
                    // so no later Send can get ahead of them.
                    for (int i = 0; i < gPending.Count; i++)
                    {
                        stream.Write(gPending[i], 0, gPending[i].Length);
                        gWritten += gPending[i].Length;
                    }
                    gPending.Clear();
                }
                byte[] head = new byte[4];
                while (ReadAll(stream, head))
                {
                    // Example: header bytes 0A 00 00 00 give len 10. The next 10 bytes are read as
                    // one message, and gTaken grows by 14.
                    int len = BitConverter.ToInt32(head, 0);
                    if (len < 2 || len > MAX_MESSAGE)
                    {
                        break;
                    }
                    byte[] buffer = new byte[len];
                    if (!ReadAll(stream, buffer))
                    {
                        break;
                    }
                    lock (gLock)
                    {
                        // A stale thread stops here without queuing its message and without
                        // reporting a drop.
                        if (id != gConnectID)
                        {
                            return;
                        }
                        gMessages.Enqueue(buffer);
                        gTaken += 4 + len;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached on a refused connect, on a closed stream (including one closed by
            // CloseSocket), or on a bad frame length.
            lock (gLock)
            {
                if (id == gConnectID)
                {
                    gDropped = true;
                }
            }
        }

        // The current connection as a host that steps the frames itself may follow it (to let the server's answers
        // in before a frame): its local port (0: none), the bytes written and the bytes read and queued; false while
        // connecting.
        internal static bool Traffic(out int port, out long written, out long taken)
        {
            // Returns true with port 0 when a drop is pending or no client exists. If the local
            // endpoint can't be read, port also stays 0.
            lock (gLock)
            {
                port = 0;
                written = gWritten;
                taken = gTaken;
                if (gDropped)
                {
                    return true;
                }
                if (gConnecting)
                {
                    return false;
                }
                if (gClient != null)
                {
                    try
                    {
                        port = ((System.Net.IPEndPoint)gClient.Client.LocalEndPoint).Port;
                    }
                    catch (Exception)
                    {
                    }
                }
                return true;
            }
        }

        private static bool ReadAll(NetworkStream stream, byte[] buffer)
        {
            int count = 0;
            while (count < buffer.Length)
            {
                // Read may return fewer bytes than requested, so the loop continues until the
                // buffer is full. A result of 0 means the peer closed the connection.
                int n = stream.Read(buffer, count, buffer.Length - count);
                if (n <= 0)
                {
                    return false;
                }
                count += n;
            }
            return true;
        }

        // 连接失败或断线
        private void OnDropped()
        {
            // The state is read before CloseSocket resets it, which tells a lost link apart from a
            // failed connect.
            bool connected = gConnected;
            CloseSocket();
            // An automatic reconnect happens only when the link was up, the heartbeat had started,
            // and EnableCheck is on.
            if (connected && EnableCheck && mHeart)
            {
                mIsReconnect = true;
                mConnectAt = Time.realtimeSinceStartup + RECONNECT_TIME;
                return;
            }
            Debug.LogWarning("Net: connection to " + ServerIP + ":" + Port + (connected ? " lost" : " failed"));
            // A failed connect hides the wait indicator and shows the login failure. A lost link
            // that won't be retried is only logged.
            if (!connected)
            {
                PlatformAPI.ShowWaitting(false);
                PlatformAPI.ShowLoginFailed();
            }
        }

        public static void Send(MemoryStream stream)
        {
            // ToArray returns the whole stream contents regardless of Position. Example: a 6-byte
            // body becomes a 10-byte frame that starts with its length 6.
            byte[] body = stream.ToArray();
            byte[] data = new byte[body.Length + 4];
            BitConverter.GetBytes(body.Length).CopyTo(data, 0);
            body.CopyTo(data, 4);
            lock (gLock)
            {
                // With no stream, the frame is kept only while a connect is in progress. Otherwise
                // it is dropped, and the warning names the request id at offset 2, just after the
                // head mark.
                if (gNetStream == null)
                {
                    if (gConnecting)
                    {
                        gPending.Add(data);
                    }
                    else
                    {
                        Debug.LogWarning("Net: not connected, request " + (body.Length >= 4 ? BitConverter.ToInt16(body, 2) : 0) + " dropped");
                    }
                    return;
                }
                try
                {
                    // The blocking write runs on the caller's thread while it holds gLock.
                    gNetStream.Write(data, 0, data.Length);
                    gWritten += data.Length;
                }
                catch (Exception)
                {
                    // A failed write is reported as a drop, and Update handles it on the next
                    // frame.
                    gDropped = true;
                }
            }
        }

        public static void CloseSocket()
        {
            lock (gLock)
            {
                // Incrementing the id makes any running Run thread stale, so that thread can no
                // longer publish or report anything.
                gConnectID++;
                if (gClient != null)
                {
                    gClient.Close();
                }
                gClient = null;
                gNetStream = null;
                gConnecting = false;
                gConnected = false;
                // Clearing the flag keeps a drop reported before this close from being handled
                // afterwards.
                gDropped = false;
                gPending.Clear();
            }
        }

        public void CloseAll()
        {
            CloseSocket();
            ClearAllData();
        }

        /// <summary>
        /// Clears credentials, queued messages and self's session flags. It does not close the
        /// socket; CloseAll does both.
        /// </summary>
        public static void ClearAllData()
        {
            disName = string.Empty;
            email = string.Empty;
            userName = string.Empty;
            password = string.Empty;
            lock (gLock)
            {
                gMessages.Clear();
            }
            if (self != null)
            {
                self.Unlock();
                self.mHeart = false;
                self.mIsReconnect = false;
                self.mMessageIdel = false;
                self.MapAckBeforeLoad = false;
                self.mConnectAt = -1f;
                self.mDelayTimes.Clear();
                self.mDelayDatas.Clear();
            }
        }

        // 登录成功后开始心跳
        public static void DoFiveEx()
        {
            if (self != null)
            {
                self.mHeart = true;
                self.mNeedUpdate = true;
                // Timing starts now, so the first heartbeat goes out HEART_TIME seconds after
                // login.
                self.mLastHeart = Time.realtimeSinceStartup;
                self.mLastRecv = self.mLastHeart;
            }
        }

        public void SetNeedUpdate(bool value)
        {
            mNeedUpdate = value;
            // Restarting the receive clock keeps the silence check from firing right after updates
            // are turned back on.
            mLastRecv = Time.realtimeSinceStartup;
        }

        // 从后台返回: 离开太久则重连
        public void NeedUpdate(float timeLast)
        {
            SetNeedUpdate(true);
            // timeLast is a realtimeSinceStartup reading. Example: left at 100 and back at 130
            // gives 30, which is more than 20, so it reconnects.
            if (mHeart && Time.realtimeSinceStartup - timeLast > CHECK_TIME)
            {
                Reconnect();
            }
        }

        // 1 暂停, 2 恢复, 3 退出
        public static void UPDSendEvent(int type)
        {
            // Type 3 closes the socket. Types 1 and 2 send a heartbeat, but only while connected
            // and logged in.
            if (type == 3)
            {
                CloseSocket();
            }
            else if (gConnected && self != null && self.mHeart)
            {
                Server.Heart();
            }
        }

        public void LockSend()
        {
            mLockSend = true;
            mLockBegin = Time.realtimeSinceStartup;
            // The overlay object is created once, and only when a UI root exists. Unlock destroys
            // it.
            if (mLockObj == null && Client.s_uiRoot != null)
            {
                mLockObj = new GameObject("lockMsg");
                mLockObj.AddComponent<NetRequestionUI>();
            }
        }

        public void UnlockSend(int cmd, byte ret)
        {
            Unlock();
            NetAckUI.Show(cmd, ret);
        }

        private void Unlock()
        {
            mLockSend = false;
            if (mLockObj != null)
            {
                Destroy(mLockObj);
                mLockObj = null;
            }
        }

        // 加载期间暂不处理消息, 场景加载完成后恢复
        public void SetMessageIdel(bool value)
        {
            mMessageIdel = value;
        }

        public void OnMessageDlay(float delay, object[] data)
        {
            // Example: a delay of 1.5 requested at time 10 runs on the first Update at or after
            // 11.5.
            mDelayTimes.Add(Time.realtimeSinceStartup + delay);
            mDelayDatas.Add(data);
        }

        public void SetGameTimeScale(float scale, float time)
        {
            Time.timeScale = scale;
            // time is in real seconds, and Update restores the scale to 1 when it ends.
            mTimeScaleEnd = Time.realtimeSinceStartup + time;
        }

        public void ResetUser()
        {
            // Order: close and clear the session, clear the panels, load scene 0, then open a
            // fresh connection.
            CloseAll();
            UIPanelMgr.ClearPanel();
            Download.LoadLevel(0);
            TryConnect();
        }

        public void ClearPlayerPrefs()
        {
            PlayerPrefs.DeleteKey("name");
            PlayerPrefs.DeleteKey("password");
            PlayerPrefs.Save();
        }

        // 新玩家输入名字
        public void EnterName()
        {
            PlatformAPI.ShowWaitting(false);
            GameObject obj = K17Tools.ShowUI("Prefab/SettingNewUser");
            UIMainMenuUpdate.InitNewUserSettingLabel(obj);
            Transform btn = obj.transform.Find("BtnDone");
            // The component is added only if it is missing, so reopening the screen doesn't stack
            // copies.
            if (btn != null && btn.GetComponent<NewUser>() == null)
            {
                btn.gameObject.AddComponent<NewUser>();
            }
        }

        // 名字可用: 进入选英雄场景
        public IEnumerator runLoadSelectHero()
        {
            if (Client.s_uiRoot != null)
            {
                Transform nameUI = Client.s_uiRoot.transform.Find("SettingNewUser");
                if (nameUI != null)
                {
                    Destroy(nameUI.gameObject);
                }
                UIPanelMgr.ClearPanel();
                UIPanelMgr.Instance().ShowOtherPanel(UIPanelMgr.PanelIndexChooseHero);
                // Keeps the UI root alive across the scene load that follows.
                DontDestroyOnLoad(Client.s_uiRoot);
            }
            yield return Application.LoadLevelAsync("SelectHero");
        }

        public void DelObj(GameObject obj)
        {
            Destroy(obj);
        }

        public static void LoadMain()
        {
            if (Client.s_uiRoot != null)
            {
                DontDestroyOnLoad(Client.s_uiRoot);
            }
            Download.LoadLevel(1);
        }

        // 击杀Boss提示
        public static void ShowBox(GameObject boss)
        {
            GameObject box = K17Tools.ShowUI("Prefab/KillBossEffect");
            Destroy(box, 2f);
        }

        public static void SetChildData(GameObject obj, string path, object data)
        {
            Transform child = FindChild(obj, path);
            if (child == null)
            {
                return;
            }
            UILabel label = child.GetComponent<UILabel>();
            if (label != null)
            {
                // A null value clears the label instead of writing "null".
                label.text = data == null ? string.Empty : data.ToString();
            }
        }

        public static void SetChildDataImage(GameObject obj, string path, string spriteName)
        {
            Transform child = FindChild(obj, path);
            if (child == null)
            {
                return;
            }
            UISprite sprite = child.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = spriteName;
            }
        }

        // 进度条: 设置子节点的横向缩放
        public static void SetChildDataProcess(GameObject obj, string path, float value)
        {
            Transform child = FindChild(obj, path);
            if (child != null)
            {
                Vector3 scale = child.localScale;
                // Only the x scale is set. Example: 0.25 gives the bar a quarter of its unit
                // width, and y and z stay as they were.
                child.localScale = new Vector3(value, scale.y, scale.z);
            }
        }

        public static void SetChildVisual(GameObject obj, string path, bool visual)
        {
            Transform child = FindChild(obj, path);
            if (child != null)
            {
                child.gameObject.SetActive(visual);
            }
        }

        private static Transform FindChild(GameObject obj, string path)
        {
            if (obj == null)
            {
                return null;
            }
            // The path may name nested children with slashes. A missing child gives null, and the
            // callers then do nothing.
            return obj.transform.Find(path);
        }

        // 界面上第index个玩家在数据中的下标
        public static int GetIndexWinData(WinData[] datas, int index)
        {
            if (datas == null || datas.Length == 0 || index < 0)
            {
                return 0;
            }
            // Clamps to the last entry. Example: index 5 with 3 entries gives 2; a negative index
            // or empty data gives 0.
            return Math.Min(index, datas.Length - 1);
        }
    }
}
