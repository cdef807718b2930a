/*
 * Keeps one shared record of which numbered UI panel is current and turns that number into a
 * prefab to build under the UI root, after clearing what was there. Callers set the index first
 * with setCurPanelIndex or setCurPanelIndexNoMove, then call UIPanelLoad, which resets the UI
 * camera, music and chat box and puts the new prefab in the static curPanelUI. ShowOtherPanel and
 * ShowOrigionPanel work as a pair: the first hides the current children and adds an overlay, the
 * second destroys the overlay and shows the hidden ones again. movePanelIndex uses the per-panel
 * points in panelPos to walk the player to a panel's spot before a callback runs.
 */
using System;
using UnityEngine;
namespace Config
{
    //界面管理类
    public class UIPanelMgr
    {
        /// <summary>
        /// Each index is a position in arrPanelName, so values 0 to 23 must stay in step with the
        /// order of that array's 24 names.
        /// </summary>
        public const int PanelIndexMainMenu = 0;
        public const int PanelIndexWorldMap = 1;
        public const int PanelIndexStorage = 2;
        public const int PanelIndexBlackMarket = 3;
        public const int PanelIndexTalent = 4;
        public const int PanelIndexTavern = 5;
        public const int PanelIndexShop = 6;
        public const int PanelIndexFriend = 7;
        public const int PanelIndexMessage = 8;
        public const int PanelIndexAccount = 9;
        public const int PanelIndexBattleMsg = 10;
        public const int PanelIndexRune = 11;
        public const int PanelIndexChooseHero = 12;
        public const int PanelIndexMagicGate = 13;
        public const int PanelIndexPVPFroom = 14;
        public const int panelIndexPVPRoomInfo = 15;
        public const int panelIndexPVPRankInfo = 16;
        public const int panelIndexGuild = 17;
        public const int panelIndexPet = 18;
        public const int PanelIndexArena = 19;
        public const int PanelIndexActivity = 20;
        public const int PanelIndexArmor = 21;
        public const int PanelIndexWorkshop = 22;
        public const int PanelIndexRank = 23;

        /// <summary>
        /// The single shared instance, created on the first call to Instance().
        /// </summary>
        private static UIPanelMgr s = null;
        /// <summary>
        /// The main panel most recently built by UIPanelLoad; ShowOtherPanel's overlays are not
        /// stored here, so CurrencyChangeAnim keeps looking in the main panel while an overlay is
        /// shown.
        /// </summary>
        public static GameObject curPanelUI;

        private int curPanelIndex;  //当前界面Index
        /// <summary>
        /// Prefab names are read by index, so for example index 1 loads "Prefab/PanelWorldMap2".
        /// </summary>
        private string[] arrPanelName = { "PanelMainMenu", "PanelWorldMap2", "PanelStorage", "PanelBlackMarket", "PanelTavern", "PanelTavern",
                                        "PanelShop","PanelFriend","PanelMessage","PanelAccount","PanelBattleMsg", "PanelRune","PanelChooseHero","PanelMagicGate",
                                        "PanelPVPFreeRoom","PanelPVPRoomInfo","RankPalne","PanelGuild","PanelPet","PanelArenaNew", "PanelActivity", "PanelArmor", "PanelWorkShop","PanelRank"};
        /// <summary>
        /// Scene points that the player walks to for each panel, filled in by setCurPanelPos.
        /// </summary>
        public static GameObject[] panelPos;//界面对应的点位置对象
        public float worldX;//记录世界地图的当前位置，方便恢复
        public float worldY;
        private UIPanelMgr() { }
        public static UIPanelMgr Instance()
        {
            if (s == null)
            {
                s = new UIPanelMgr();
            }
            return s;
        }
        /// <summary>
        /// 设置不同界面对应的界面点在客户端的位置
        /// </summary>
        /// <param name="index">界面索引</param>
        /// <param name="pos">点对象</param>
        public static void setCurPanelPos(int index, GameObject pos)
        {
            if (panelPos == null)
            {
                // Built on first use with 24 slots, one for each panel index from 0 to 23.
                panelPos = new GameObject[24];
            }

            if (index >= 0 && index < panelPos.Length)
            {
                panelPos[index] = pos;
            }
            else
            {
                // An index outside the array is only logged and the point is dropped.
                Debug.Log(index);
            }
        }
        public void setCurPanelIndex(int index)
        {
            this.curPanelIndex = index;
        }
        /// <summary>
        /// Moves the player toward the point stored for index and runs fun when that is done. When
        /// no point is stored, or the player is already close, fun runs at once. When panelPos
        /// exists, index must be within 0 to 23.
        /// </summary>
        public void movePanelIndex(int index, Fun fun)
        {
              if (panelPos != null && panelPos[index] != null)
            {
                // Distance is measured on the ground plane only, using x and z and ignoring
                // height.
                float curX = panelPos[index].transform.position.x - Message.Client.s_self.transform.position.x;
                float curY = panelPos[index].transform.position.z - Message.Client.s_self.transform.position.z;
                //进入界面
                if ((curX * curX + curY * curY) > 4.1f)
                {
                    //如果角色当前位置距离界面点较远，角色自动移动到界面点，
                    //移动后返回fun标志移动完成
                    float a = UnityEngine.Random.Range(-Mathf.PI / 3, Mathf.PI / 3);
                    float sinA = Mathf.Sin(a);
                    float cosA = Mathf.Cos(a);
                    curX = panelPos[index].transform.forward.x * cosA - panelPos[index].transform.forward.z * sinA;
                    curY = panelPos[index].transform.forward.x * sinA + panelPos[index].transform.forward.z * cosA;
                    // The target lies 2 units from the point along that turned direction; for
                    // example, with forward (0,0,1) and an angle of 0, the player goes to point +
                    // (0,0,2).
                    Vector3 v = panelPos[index].transform.position + new Vector3(curX, 0, curY) * 2.0f;
                    if (fun != null)
                    {
                        ActionMaker am = Message.Client.s_self.GetComponent<ActionMaker>();
                        inputAnswer ia = Message.Client.s_self.GetComponent<inputAnswer>();
                        // Pending input is cleared before the new move is given, then SetEndMove
                        // sets fun to run when the move ends.
                        ia.Clear(0.2f);
                        am.OnInputAnswer(v);
                        am.SetEndMove(fun);
                    }
                    else
                    {
                        // With no callback, only the turned direction values are sent to the
                        // server, not the target position.
                        Message.Server.worldMove(curX, curY);
                    }
                }
                else
                {
                    if (fun != null)
                    {
                        fun();
                    }
                }
            }
            else
            {
                if (fun != null)
                {
                    fun();
                }
            }
        }
        public void setCurPanelIndexNoMove(int index)
        {
            this.curPanelIndex = index;
        }
        public int getCurPanelIndex()
        {
            return curPanelIndex;
        }
        public void UIPanelLoad()
        {
            // With no UI root there is nowhere to attach a panel, so nothing is changed.
            if (Message.Client.s_uiRoot == null)
            {
                return;
            }
            //释放资源
            Resources.UnloadUnusedAssets();
            //切换界面的，相机层要变为AllUI
            GameObject cameraUI = Message.Client.s_uiRoot.transform.FindChild("Camera").gameObject;
            if (cameraUI != null)
            {
                Camera cUI = cameraUI.GetComponent<Camera>();
                if (cUI != null)
                {
                    // The UI camera draws only the AllUI layer from now on.
                    cUI.cullingMask = 1 << LayerMask.NameToLayer("AllUI");
                }
            }
            //清空主场景
            UIRootLoad.ClearUIRootChild();
            //隐藏主场景UI
            UIRootLoad.ShowMainUIScence(false);

            PanelMusic();
            //聊天框设置
            int idx = getCurPanelIndex();
            
            // The chat box is shown on the main menu and the PVP free-room panel, shown as false
            // on the PVP room-info panel, and closed on every other panel.
            if (idx == PanelIndexMainMenu)
            {
                ChatUI.Show(true);
            }
            else if (idx == panelIndexPVPRoomInfo)
            {
                //pvp阵容界面关闭聊天界面
                ChatUI.Show(false);
            }
            else if (idx == PanelIndexPVPFroom)
            {
                ChatUI.Show(true);
            }
            else
            {
                ChatUI.Close();
            }

            // Only the main menu clears the player's input and brings back the main-scene UI that
            // was hidden just above.
            if (getCurPanelIndex() == PanelIndexMainMenu)
            {
                GameObject tempPlayer = GameObject.FindWithTag("Player");
                if (tempPlayer)
                {
                    inputAnswer tempInputAnswerObj = tempPlayer.GetComponent<inputAnswer>();
                    if (tempInputAnswerObj)
                    {
                        tempInputAnswerObj.Clear(0.5f);
                    }
                }
                //播放主城UI动画
                UIRootLoad.ShowMainUIScence(true);
            }
            
             
            // Clears the old panel just before building the new one, so the new prefab ends up as
            // the only panel under the root.
            ClearPanel();
            //加载并实例化要显示的界面
            string url = "Prefab/" + arrPanelName[getCurPanelIndex()];
            curPanelUI = UnityEngine.Object.Instantiate(K17Tools.Load(url)) as GameObject;
            K17Tools.AddChild(Message.Client.s_uiRoot, curPanelUI, Vector3.zero, Vector3.one, arrPanelName[getCurPanelIndex()]);
        }

        /// <summary>
        /// Only the main menu, account and world map panels start a music track; any other panel
        /// leaves the current music playing.
        /// </summary>
        private void PanelMusic()
        {
            if (getCurPanelIndex() == PanelIndexMainMenu)
            {
                AudioManager.Play("Music/M_Hometown");
            }
            else if (getCurPanelIndex() == PanelIndexAccount)
            {
                AudioManager.Play("Music/M_Hometown");
            }
            else if (getCurPanelIndex() == 1)
            {
                AudioManager.Play("Music/M_Worldmap");
            }
        }
        /// <summary>
        /// The new panel is added on top of the hidden ones and is not stored in curPanelUI;
        /// ShowOrigionPanel later removes it.
        /// </summary>
        public void ShowOtherPanel(int panelIndex)
        {
            //加载并实例化要显示的界面
            HidePrePanel();
            string url = "Prefab/" + arrPanelName[panelIndex];
            GameObject otherPanelUI = (GameObject)UnityEngine.Object.Instantiate(K17Tools.Load(url));
            K17Tools.AddChild(Message.Client.s_uiRoot, otherPanelUI, Vector3.zero, Vector3.one, arrPanelName[panelIndex]);
        }
        public static void ClearPanel()
        {
            GameObject s_uiRoot = Message.Client.s_uiRoot;
            if (s_uiRoot != null)
            {
                // The counter goes up only when a child is kept, because DestroyImmediate removes
                // the child at once and moves the next one down into slot i.
                for (int i = 0; i < s_uiRoot.transform.childCount; )
                {
                    Transform cur = s_uiRoot.transform.GetChild(i);
                    if (cur.name != "Camera" && cur.name != "MsgPanel")
                    {
                        GameObject.DestroyImmediate(cur.gameObject);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
         
        //清除UI面板 除过UIRoot下的指定几个子对象
        public static void ClearPanelOnLoadingUIModule()
        {
            GameObject s_uiRoot = Message.Client.s_uiRoot;
            if (s_uiRoot != null)
            {
                for (int i = 0; i < s_uiRoot.transform.childCount; )
                {
                    Transform cur = s_uiRoot.transform.GetChild(i);
                    if (cur.name != "Camera" && cur.name != "MsgPanel" && cur.name != "PanelLoading" && cur.name != "ProgressBar")
                    {
                        GameObject.DestroyImmediate(cur.gameObject);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
         
        public void HidePrePanel()
        {
            GameObject s_uiRoot = Message.Client.s_uiRoot;
            if (s_uiRoot != null)
            {
                // SetActive does not remove children, so the counter can go up on every pass.
                for (int i = 0; i < s_uiRoot.transform.childCount; i++)
                {
                    Transform cur = s_uiRoot.transform.GetChild(i);
                    if (cur.name != "Camera" && cur.name != "MsgPanel")
                    {
                        cur.gameObject.SetActive(false);
                    }
                }
            }
        }
        /**
       * 显示当UI面板
       */
        public void ShowOrigionPanel()
        {
            GameObject s_uiRoot = Message.Client.s_uiRoot;
            if (s_uiRoot != null)
            {
                for (int i = 0; i < s_uiRoot.transform.childCount; )
                {
                    Transform cur = s_uiRoot.transform.GetChild(i);
                    if (cur.name != "Camera" && cur.name != "MsgPanel")
                    {
                        // Children that are still active are taken to be overlays added after
                        // HidePrePanel and are destroyed; inactive ones are the hidden panels and
                        // are shown again.
                        if (cur.gameObject.activeInHierarchy)
                        {
                            GameObject.DestroyImmediate(cur.gameObject);
                        }
                        else
                        {
                            cur.gameObject.SetActive(true);
                            i++;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
        /*
         *货币点击动画 20140623 
         * byte currencyType 1：金币 2：钻石 
         */
        public void CurrencyChangeAnim(byte currencyType)
        {
            // On these three panels the currency icons are in the shared GameTopBar, and on other
            // panels they are under the Money node of curPanelUI.
            if (curPanelIndex == PanelIndexMainMenu || curPanelIndex == PanelIndexWorldMap || curPanelIndex == PanelIndexMagicGate)
            {
                GameObject g = GameObject.Find("GameTopBar");
                if (g != null)
                {
                    Transform t = null;
                    // Only type 1 (gold) and type 2 (gems) find an icon; any other value leaves t
                    // null and the method returns without animating.
                    if (currencyType == 1)
                    {
                        t = g.transform.FindChild("Gold/GoldIcon");
                    }
                    else if (currencyType == 2)
                    {
                        t = g.transform.FindChild("Gem/GemIcon");
                    }
                    if (t == null)
                    {
                        return;
                    }
                    Transform temp = g.transform.FindChild("Gold");
                    // The icon is first set to its resting scale of 35, then animated from 1.5
                    // times that, 52.5, back down to 35 over 0.5 seconds.
                    t.localScale = new Vector3(35, 35, 1);
                    Vector3 v = t.localScale * 1.5f;
                    iTween.ScaleFrom(t.gameObject, v, 0.5f);
                }
            }
            else
            {
                Transform tra1 = curPanelUI.transform.FindChild("PanelFrame/Anchor-Center/offset/Money");
                if (tra1 == null) return;
                Transform tra = null;
                if (currencyType == 1)
                {
                    tra = tra1.FindChild("GoldIcon");
                }
                else if (currencyType == 2)
                {
                    tra = tra1.FindChild("GemIcon");
                }
                if (tra == null) return;
                // Icons inside a panel rest at scale 50, so the animation starts at 75 and shrinks
                // back to 50.
                tra.localScale = new Vector3(50, 50, 1);
                Vector3 v = tra.localScale * 1.5f;
                iTween.ScaleFrom(tra.gameObject, v, 0.5f);
            }
        }
    }
}
