/*
 * Downloads versioned resource files over a hand-written HTTP GET on a raw socket and tracks each
 * resource slot's version in three int tables: server, current on the device, and shipped in the
 * install package. Callers queue slot ids with DownAllResData or DownLevel. Update then starts the
 * queue on the main thread, and each finished download records the new version in the local "ver"
 * file and chains to the next slot from the socket callback. The socket state, progress counters
 * and memory buffer are static and shared by every download, so only one transfer can run at a
 * time. Scene and asset loaders pick between the streaming assets copy and the download cache by
 * comparing these version tables.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.IO;
using Config;

public class Download : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Level number plus this offset gives the slot index in the version tables; for example, level
	/// 3 uses slot 23.
	/// </summary>
	public const int BaseLevelResIndex = 20;
	public const int PVPResIndex = 82;
	public const int PVPMapID = 62;
	public const int WorldBossMapID1 = 63;
	public const int WorldBossMapID2 = 64;
	public const int TutorialMapID = 65;
	public const int ChallengeMapID = 66;
	/// <summary>
	/// Cache directory ending in '/'; downloaded files are named by slot index, beside the "ver"
	/// file.
	/// </summary>
	static string gDownPath;
	static int[] gCurLevelVer;
	static int[] gServerLevelVer;
	static int[] gPackLevelVer;		// 安装包中的版本

	List<int> mFiles = new List<int>();
	bool mDownloading;

	static Download gSelf;
	/// <summary>
	/// Guards gSelf and the queue state shared between Update on the main thread and the socket
	/// completion callbacks.
	/// </summary>
	static readonly object gLock = new object ();
	int mProgress;
	int mFileIndex;
	public delegate void OnNext (string name, int[] state);
	WebClient client;
	public OnNext onNext;

	string mMapName;
	int[] mMapState;

	/// <summary>
	/// Target buffer when a download has an empty destination path; getMem hands it over once and
	/// clears it.
	/// </summary>
	static byte[] mem;
	void Awake ()
	{
		mFileIndex = 0;
		gSelf = this;
	}
	
	void OnDestroy ()
	{
		// Clearing gSelf under the lock makes a later receive callback stop instead of calling
		// into this destroyed component.
		lock (gLock)
			gSelf = null;
		ClearHttpDownload ();
		mFiles.Clear ();
		if (!HasDownLevel ()) {
			UnityEngine.GameObject btn = UnityEngine.GameObject.Find ("BtnLoadMap");
			if (btn != null)
				btn.SetActive (false);
		}
	}
	
	void Update ()
	{
		// Queue processing and onNext run here on the main thread; socket callbacks only set
		// mMapName and mMapState for delivery on the next frame.
		lock (gLock) {
			if (!mDownloading && mFileIndex < mFiles.Count) {
				DownNext ();
				mDownloading = true;
			}
			if (mMapName != null) {
				if (onNext != null)
					onNext (mMapName, mMapState);
				mMapName = null;
			}
		}
	}
	
	
	public static void LoadLevel (int id)
	{
		PlatformAPI.loadedLevel = id;
		
		UnityEngine.Application.LoadLevel (id);
	}
	
	public static UnityEngine.WWW LoadLevelRes (int id)
	{
		UnityEngine.Resources.UnloadUnusedAssets ();
		id += BaseLevelResIndex;
		// A server entry between 1 and 199 redirects to another slot: with level 3 and a server
		// value of 5, slot 23 becomes slot 25.
		if (gServerLevelVer [id] < 200 && gServerLevelVer [id] > 0) {
			id = gServerLevelVer [id] + BaseLevelResIndex;
		}
		string fileName = GetResFilePath (id);
		return new UnityEngine.WWW ("file://" + fileName);
	}
	
	public static UnityEngine.WWW LoadDataRes (int id)
	{
		if (gCurLevelVer [id] == 0) {
			return null;
		}
		string fileName = GetResFilePath (id);
		return new UnityEngine.WWW ("file://" + fileName);
	}
	
	
	
	
//	获取初始化时server、client版本不同需要下载的文件
	
	
	/**********************  获取文件名  ********************/
	
	public static List<int> GetAllInitDownIds ()
	{
		List<int> tIds = new List<int> ();
		// Only slots whose server version is 200 or more are candidates; lower values are skipped,
		// including redirect entries.
		for (int i = 0; i < gServerLevelVer.Length && i < gCurLevelVer.Length; i++) {
			if (gServerLevelVer [i] < 200) {
				continue;
			}
			if (gServerLevelVer [i] != gCurLevelVer [i]) {
				tIds.Add (i);
			}
		}
		return tIds;
	}
	
	
	
	
	public static bool isInPack (int id)
	{
		if (gServerLevelVer == null) {
			return true;
		}
		// A zero server entry for the level's slot means there is nothing to fetch.
		if (gServerLevelVer [id + BaseLevelResIndex] == 0) {
			return true;
		}
		return false;
	}
	
	public static UnityEngine.AsyncOperation LoadLevelAsync (int id)
	{
		if (NetSingletonInit.ResoureNotInPack) {
			MapData mapData = MapDataMgr.Instance ().GetMapDataByIndex (id - 1);
			string sceneName = mapData.fileName;
			// Drops the last six characters of the map's file name to get the scene name.
			sceneName = sceneName.Substring (0, sceneName.Length - 6);
			try {
				return UnityEngine.Application.LoadLevelAsync (sceneName);
			} catch (Exception ex) {
				return null;
			}
		} else {
			if (id >= PVPMapID) {
				// Maps at or beyond the PvP id are located by an offset from levelCount and the
				// map count instead of by id + 1.
				id = UnityEngine.Application.levelCount - 2 - MapDataMgr.Instance ().GetMapCount () + id + 1;
				return UnityEngine.Application.LoadLevelAsync (id);
			}
			return UnityEngine.Application.LoadLevelAsync (id + 1);
		}
	}
	
	public static string GetResFilePath (int resId)
	{
		// Returns null for an out-of-range slot or a slot with no current version. If the current
		// version is not newer than the packaged one, the file is read from streaming assets;
		// otherwise from the cache. For example, current 205 with packaged 205 uses streaming
		// assets, and current 206 uses the cache.
		if (resId >= gCurLevelVer.Length) {
			return null;
		}
		if (gCurLevelVer [resId] == 0) {
			return null;
		}
		if (gCurLevelVer [resId] <= gPackLevelVer [resId]) {
			return UnityEngine.Application.streamingAssetsPath + "/" + resId;
		}
		return gDownPath + resId;
	}
	
	
	public static bool HasDownLevel ()
	{
		return false;
	}
	
	public static bool HasDownLevel (int id)
	{
		return false;
	}
	
	
	public void DownAllLevel ()
	{
	}
	
	// 下载地图资源数据
	public void DownAllResData ()
	{
		mFiles.Clear ();
		for (int i = 0; i < gCurLevelVer.Length; i++) {
			if (gServerLevelVer [i] < 200) {
				continue;
			}
			if (gCurLevelVer [i] != gServerLevelVer [i]) {
				AddFile (i);
			}
		}
		// With nothing queued, progress is set to 100 at once, so IsDownOk can report completion.
		if (mFiles.Count <= 0)
			mProgress = 100;
		// Clearing the flag lets the next Update call start DownNext on the queue.
		mDownloading = false;
	}
	
	public bool DownLevel (int level)
	{
		int resId = BaseLevelResIndex + level;
		
		if (resId < 1) {
			return false;
		}
		if (resId >= gCurLevelVer.Length) {
			return false;
		}
		// Applies the same redirect rule as LoadLevelRes, so the queued slot is the one that will
		// actually be loaded.
		if (gServerLevelVer [resId] < 200 && gServerLevelVer [resId] > 0) {
			resId = gServerLevelVer [resId] + BaseLevelResIndex;
		}
		if (gCurLevelVer [resId] == gServerLevelVer [resId]) {
			return false;
		}
		AddFile (resId);
		mDownloading = false;
		return true;
	}
	
	void AddFile (int index)
	{
		mFiles.Add (index);
	}
	
	void DownNext ()
	{
		// Skips queued slots that became current in the meantime. mFileIndex moves past the
		// started slot before the download finishes, which is why OnDownloadProgressChanged reads
		// mFileIndex - 1.
		while (mFileIndex < mFiles.Count) {
			int i = mFiles [mFileIndex];
			if (gServerLevelVer [i] != gCurLevelVer [i]) {
				if (onNext != null) {
					mMapName = GetMapGroupName ();
					mMapState = GetMapGroupState ();
				}
				mProgress = 0;
				DownFile (i + "", i + "");
				mFileIndex++;
				return;
			}
			mFileIndex++;
		}
		// An empty name tells the onNext listener that the queue is exhausted; it is delivered
		// with the last group state.
		mMapName = "";
		
	}
	
	public static byte[] getMem ()
	{
		byte[] buf = mem;
		mem = null;
		return buf;
	}
	
	public void DownFile (string fileName, string desFile)
	{
		// Both names are relative: the source is appended to the server path from InitGlobal, and
		// the target to the cache directory.
		HttpDownload (gNetPath + fileName, gDownPath + desFile);
	}
	
	public void DownFileInMem (string fileName)
	{
		// Setting mDownloading stops Update from starting a queued file while this in-memory
		// transfer runs. The empty destination makes the receive callback fill mem.
		mDownloading = true;
		mFileIndex = 0;
		mFiles.Clear ();
		mProgress = 0;
		HttpDownload (gNetPath + fileName, "");
	}
	
	public void DownFileInMemBase (string fileName)
	{
		mDownloading = true;
		mFileIndex = 0;
		mFiles.Clear ();
		mProgress = 0;
		// Same as DownFileInMem, but the file is requested from a fixed path instead of gNetPath.
		HttpDownload ("/k17game/bhero/v" + 0 + "/" + fileName, "");
	}
	
	static float mDownTime = 0;
	public static bool IsDownError ()
	{
		// Each call adds the frame time. It reports an error once more than 5 seconds pass without
		// a reset, and HttpDownload and both socket callbacks reset this timer.
		mDownTime += UnityEngine.Time.deltaTime;
		if (mDownTime > 5) {
			return true;
		}
		return mDownError != NetError.None;
	}
	
	
	public static bool IsNetDown ()
	{
		return mDownError == NetError.NetIsDown;
	}
	
	static string gHost;
	static IPAddress gIp;
	static Socket gSocket;
	static string mDesFile;
	static string mSrcFile;
	static int mMaxLen;
	static int mLen;
	static byte[] gBuffer;
	static NetError mDownError;
	
	public static void InitHttpDownload (string host)
	{
		// A host starting with "192" is parsed as a literal address. Other hosts are resolved by
		// DNS only once, and the first address is kept; a lookup failure marks the network as
		// down.
		if (host.Substring (0, 3) == "192") {
			gHost = host;
			gIp = IPAddress.Parse (host);
		} else {
			gHost = host;
			if (gIp == null) {
				try {
					IPAddress[] address = Dns.GetHostAddresses (host);
					gIp = address [0];
				} catch (Exception ex) {
					mDownError = NetError.NetIsDown;
				}
			}
		}
	}

	public static void ClearHttpDownload ()
	{
	}
	
	
	static int oldLen = 0;
	public static void HttpDownload (string src, string des)
	{
		if (gIp == null) {
			mDownError = NetError.NetIsDown;
			return;
		}
		// Resets the partial-header length, the stall timer and the error state for the new
		// transfer; the transfer then runs through ConnectCompleted and RecieveCompleted.
		oldLen = 0;
		mDownTime = 0;
		mDownError = NetError.None;
		
		mSrcFile = src;
		mDesFile = des;
		gSocket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		SocketAsyncEventArgs e = new SocketAsyncEventArgs ();
		// Plain HTTP on port 80 to the resolved address.
		e.RemoteEndPoint = new IPEndPoint (gIp, 80);
		e.Completed += ConnectCompleted;
		gSocket.ConnectAsync (e);
	}


	static void ConnectCompleted (object sender, SocketAsyncEventArgs e)
	{
		mDownTime = 0;
		if (gSocket == null) {
			return;
		}
		if (e.SocketError == SocketError.Success && gSocket.Connected) {
			// The request uses the stored host as the Host header; keep-alive is requested, but
			// the socket is closed after the body arrives.
			String send_str = "GET " +
                mSrcFile +
                " HTTP/1.1\r\nHost:" +
                gHost +
                "\r\nUser-Agent:Mozilla/4.0 (compatible; MSIE 5.00; Windows 98)\r\nAccept:*/*\r\nConnection:Keep-Alive\r\n\r\n";
			byte[] request = System.Text.Encoding.ASCII.GetBytes(send_str);
			gSocket.Send (request);
			
			// A zero mLen tells RecieveCompleted that the next chunk still contains the response
			// headers.
			mLen = 0;
			
			if (gBuffer == null) {
				gBuffer = new byte[1024];
			}
			
			SocketAsyncEventArgs recive = new SocketAsyncEventArgs ();
			recive.SetBuffer (gBuffer, 0, gBuffer.Length);
			recive.Completed += RecieveCompleted;
			gSocket.ReceiveAsync (recive);
		} else {
			mDownError = NetError.NetIsDown;
		}
	}
	
	static void RecieveCompleted (object sender, SocketAsyncEventArgs e)
	{
		mDownTime = 0;
		if (gSocket == null) {
			return;
		}
		int size = e.BytesTransferred;
		
		if (size == 0) {
			mDownError = NetError.NetIsDown;
			return;
		}
		if (size < 0) {
			mDownError = NetError.NetIsDown;
			return;
		}

		// Once the header is parsed, each later chunk is copied at the running offset in mem or
		// appended to the target file.
		if (mLen != 0) {
			if (mDesFile == "") {
				Array.Copy (gBuffer, 0, mem, mLen, size);
			} else {
				FileStream fs = File.Open (mDesFile, FileMode.Append);
				fs.Write (gBuffer, 0, size);
				fs.Close ();
				fs.Dispose ();
			}
			mLen += size;
		} else {
			// Header parsing: earlier partial bytes (oldLen) sit at the front of gBuffer, so they
			// are added to this chunk's count.
			size += oldLen;
			mMaxLen = 0;
			int index = 0;
			string key = "Content-Length:";
			int keyLen = key.Length;
			// Finds the blank line (CR LF CR LF) that ends the headers; index becomes the first
			// body byte.
			for (int i = 4; i < size; i++) {
				if (gBuffer [i - 4] == 13 && gBuffer [i - 3] == 10
				    && gBuffer [i - 2] == 13 && gBuffer [i - 1] == 10) {
					index = i;
					break;
				}
			}
			if (index == 0) {
				// Header incomplete: receives more into gBuffer after the bytes already held, and
				// the next callback adds oldLen back in.
				oldLen = size;
				SocketAsyncEventArgs recive = new SocketAsyncEventArgs ();
				recive.SetBuffer (gBuffer, size, gBuffer.Length - size);
				recive.Completed += RecieveCompleted;
				((Socket)sender).ReceiveAsync (recive);
				return;
			}
			for (int i = 4; i < size; i++) {
				bool bHas = true;
				for (int j = 0; j < keyLen; j++) {
					if (key [j] != gBuffer [i + j]) {
						bHas = false;
						break;
					}
				}
				if (bHas) {
					// Skips one byte after the colon, then reads decimal digits until a byte at or
					// below 32, so "Content-Length: 1234" gives 1234.
					int p = i + keyLen + 1;
					mMaxLen = 0;
					while (gBuffer [p] > 32) {
						mMaxLen = mMaxLen * 10 + gBuffer [p] - 48;
						p++;
					}
					break;
				}
			}
			
			//没有获取到文件长度
			if (mMaxLen <= 0) {
				mDownError = NetError.NetIsDown;
				return;
			}
			//文件未发布{"Error":"GetPackageFile: cannot find file"}
			if (mMaxLen > 10
			    && gBuffer [index] == '{'
			    && gBuffer [index + 1] == '"'
			    && gBuffer [index + 2] == 'E'
			    && gBuffer [index + 3] == 'r'
			    && gBuffer [index + 4] == 'r'
			    && gBuffer [index + 5] == 'o'
			    && gBuffer [index + 6] == 'r') {
				mDownError = NetError.NoFile;
				return;
			}
			
			// mem is sized to the full Content-Length, and the body part of this first chunk goes
			// to its start.
			if (mDesFile == "") {
				mem = new byte[mMaxLen];
				Array.Copy (gBuffer, index, mem, mLen, size - index);
			} else {
				FileStream fs = File.Create (mDesFile);
				fs.Write (gBuffer, index, size - index);
				fs.Close ();
				fs.Dispose ();
			}
			mLen += size - index;
		}
		long progress = mLen;
		// Computed in long so that mLen * 100 cannot overflow int; for example, 512 of 2048 bytes
		// gives 25.
		progress = progress * 100 / mMaxLen;
		lock (gLock) {
			if (gSelf == null)
				return;
			// Keeps receiving into the start of gBuffer until Content-Length bytes have arrived.
			// Then it closes the socket and reports the final progress, which lets
			// OnDownloadProgressChanged chain to the next file.
			if (mLen < mMaxLen) {
				gSelf.OnDownloadProgressChanged ((int)progress);
				SocketAsyncEventArgs recive = new SocketAsyncEventArgs ();
				recive.SetBuffer (gBuffer, 0, gBuffer.Length);
				recive.Completed += RecieveCompleted;
				((Socket)sender).ReceiveAsync (recive);
			} else {
				gSocket.Close ();
				gSocket = null;
				gSelf.OnDownloadProgressChanged ((int)progress);
			}
		}
	}

	public void OnDownloadProgressChanged (int progress)
	{
		// Runs on the socket callback thread under gLock. At 100 percent with a queue, the
		// just-finished slot becomes current in memory and in the "ver" file before the next file
		// starts.
		if (progress >= 100 && mFiles.Count > 0) {
			int i = mFiles [mFileIndex - 1];
			int ver = gServerLevelVer [i];
			mProgress = progress;
			gCurLevelVer [i] = gServerLevelVer [i];
			
			ChangeVer (i, ver);
			DownNext ();
		} else {
			mProgress = progress;
		}
	}


	public string GetProgressString ()
	{
		int i = mProgress;
		return "" + i + "%";
	}
	
	public string GetTotolString ()
	{
		int draw = mFileIndex;
		if (mFiles.Count < draw) {
			draw = 0;
		} else {
			// Counts files from the current position to the end of the queue; for example, with 5
			// files and mFileIndex 2 it shows 4.
			draw = mFiles.Count - draw + 1;
		}
		return "" + draw + StringImport.GetText (349) + mFiles.Count + " " + StringImport.GetText (350);
	}
	
	public bool IsDownOk ()
	{
		if (mFileIndex >= mFiles.Count && mProgress >= 100)
			return true;
		return false;
	}
	
	public int GetProgress ()
	{
		return mProgress;
	}

	public void InitLvlName ()
	{
		
	}

	string GetMapGroupName ()
	{
		// Slot minus the base offset gives the map number, which MapDataMgr turns into a page used
		// to pick a text entry.
		int mapIndex = mFiles [mFileIndex] - BaseLevelResIndex;
		int index = MapDataMgr.GetMapPageByProgress (mapIndex);
		return StringImport.GetText (797 + index - 1);
	}

	int[] GetMapGroupState ()
	{
		int mapIndex = mFiles [mFileIndex] - BaseLevelResIndex;
		int index = MapDataMgr.GetMapPageByProgress (mapIndex);
		int num = 5;
		// Page 1 covers maps 1 to 3 and page 2 covers maps 4 to 7. Page n from 3 on covers five
		// maps from 5n - 7, so page 3 covers maps 8 to 12.
		int start = index * 5 - 7;
		if (index == 1) {
			num = 3;
			start = 1;
		} else if (index == 2) {
			num = 4;
			start = 4;
		}
		int[] ret = new int[num];
		for (int i = start; i < start + num; i++) {
			int mid = i + BaseLevelResIndex;
			if (gCurLevelVer [mid] != gServerLevelVer [mid]) {
				// 2 marks a map in the group that still differs from the server; the map being
				// downloaded is then marked 1.
				ret [i - start] = 2;
			}
		}
		ret [mapIndex - start] = 1;
		return ret;
	}

	public static void ChangeVer (int index, int ver) {
		FileStream fs = File.OpenWrite(gDownPath + "ver");
		// The "ver" file holds one 4-byte int per slot, so slot index * 4 is its offset; the value
		// is written in the platform's byte order.
		fs.Seek(index * 4, SeekOrigin.Begin);

		byte[] bVer = BitConverter.GetBytes(ver);
		fs.Write(bVer, 0, 4);
		fs.Close();
		fs.Dispose();
	}

	public static void ResetMap(int mapId)
	{
		int id = mapId + BaseLevelResIndex;
		FileStream fs = File.OpenWrite(gDownPath + "ver");
		fs.Seek(id * 4, SeekOrigin.Begin);
		// Writing version 0 for the map's slot in the "ver" file.
		byte[] bVer = BitConverter.GetBytes(0);
		fs.Write(bVer, 0, 4);
		fs.Close();
		fs.Dispose();
	}

	static string gNetPath = null;
	public static string AppAddr ()
	{
		// Reads the server table from slot 2 on as a stream of bytes in BitConverter order and
		// decodes them as UTF-8 up to the first zero byte. If no zero byte appears, it returns an
		// empty string.
		int step = 2;
		byte[] data = new byte[(gServerLevelVer.Length - step) * 4];
		int len = 0;
		for (int i = step; i < gServerLevelVer.Length; i++) {
			byte[] buf = BitConverter.GetBytes (gServerLevelVer [i]);
			for (int j = 0; j < 4; j++) {
				if (buf [j] == 0) {
					return System.Text.Encoding.UTF8.GetString (data, 0, len);
				}
				data [len] = buf [j];
				len++;
			}
		}
		return string.Empty;
	}

	public static void SetServerVer (byte[] mem)
	{
		// Trailing bytes that do not fill a whole 4-byte int are ignored.
		int tCount = mem.Length / 4;
		gServerLevelVer = new int[tCount];
		
		for (int i = 0; i < gServerLevelVer.Length; i++) {
			gServerLevelVer [i] = BitConverter.ToInt32 (mem, i * 4);
		}
	}
	
	public static int[] GetServerLevelVer ()
	{
		return gServerLevelVer;
	}

	public static bool	InitGlobal(string AddrAll)
	{
		// Splits at the first '/': the text before it is the host and the rest is the server path,
		// which always ends in '/'. For example, "a/b" gives host "a" and path "/b/".
		int pathstart = AddrAll.IndexOf ("/");
		string host = AddrAll.Substring(0,pathstart);

		Download.InitHttpDownload (host);

		gNetPath = AddrAll.Substring (pathstart);

		int count = gNetPath.Length;
		if (count <= 0) {
			gNetPath = "/";
		} else if (gNetPath [count - 1] != '/') {
			gNetPath += "/";
		}
		gDownPath = UnityEngine.Application.temporaryCachePath + "/";

		return true;
	}
	
	public static System.Collections.IEnumerator loadBaseVersion (NetSingletonInit obj)
	{
		gDownPath = UnityEngine.Application.temporaryCachePath + "/";
		string targetName = "ver";
		string url = System.IO.Path.Combine (UnityEngine.Application.streamingAssetsPath, targetName);
		byte[] mem;
		// Streaming assets paths that contain a scheme must be read through WWW; plain paths are
		// read straight from disk. A read failure yields an empty table.
		if (url.Contains ("://")) {
			UnityEngine.WWW www = new UnityEngine.WWW (url);
			if (www == null) {
				mem = new byte[0];
			} else {
				yield return www;
				if (www.bytesDownloaded > 0) {
					mem = www.bytes;
				} else {
					mem = new byte[0];
				}
			}
		} else {
			yield return new UnityEngine.WaitForSeconds (0.0f);
			try {
				mem = System.IO.File.ReadAllBytes (url);
			} catch {
				mem = new byte[0];
			}
		}
		if (mem.Length <= 0) {
			yield return new UnityEngine.WaitForSeconds (0.0f);
		} else {
			gPackLevelVer = new int[mem.Length / 4];
			for (int i = 0; i < gPackLevelVer.Length; i++) {
				gPackLevelVer [i] = BitConverter.ToInt32 (mem, i * 4);
			}
			// Local versions are loaded only after the packaged table exists, because
			// InitLocalConfig sizes gCurLevelVer from it. A packaged version newer than the local
			// one then raises the local entry.
			InitLocalConfig ();
			for (int i = 0; i < gPackLevelVer.Length; i++) {
				if (gPackLevelVer [i] > gCurLevelVer [i]) {
					gCurLevelVer [i] = gPackLevelVer [i];
				}
			}
			yield return new UnityEngine.WaitForSeconds (0.0f);
		}
		
		
		if (NetSingletonInit.ResoureNotInPack) {
			NetSingletonInit.mDatas = new System.Collections.Hashtable ();
			// Slots 0 to 2 are data bundles; each one is registered under every non-null directory
			// listed for it in ObjectConfig.dymDirs.
			for (int i = 0; i < 3; i++) {
				UnityEngine.WWW www = LoadDataRes (i);
				if (www == null) {
					continue;
				}
				yield return www;
				for (int j = 0; j < ObjectConfig.dymDirs[i].Length; j++) {
					string path = ObjectConfig.dymDirs[i][j];
					if (path != null) {
						NetSingletonInit.mDatas.Add (path, www.assetBundle);
					}
				}
			}
		}
		obj.StartCoroutine (obj.UpdateEx ());
	}

	//Debug use
	public static List<int> ReadInts (String fileName)
	{
		List<int> list = new List<int> ();
		FileStream fs = File.OpenRead (fileName);
		byte[] tmp = new byte[4];
		// Reads at most 100000 ints and stops at the first incomplete 4-byte read.
		for (int i = 0; i < 100000; i++) {
			if (fs.Read (tmp, 0, 4) == 4) {
				int iTmp = BitConverter.ToInt32 (tmp, 0);
				list.Add (iTmp);
			} else
				break;
		}
		fs.Close ();
		fs.Dispose ();
		
		return list;
	}
	
	public static void InitLocalConfig ()
	{
		gCurLevelVer = new int[gPackLevelVer.Length];
		
		FileStream fs = null;
		string localVerFile = gDownPath + "ver";
		if (File.Exists (localVerFile)) {
			fs = File.OpenRead (localVerFile);
			byte[] tmp = new byte[4];
			// Reads as many 4-byte entries as the file holds; slots past its end keep version 0.
			for (int i = 0; i < gCurLevelVer.Length; i++) {
				if (fs.Read (tmp, 0, 4) == 4) {
					int iTmp = BitConverter.ToInt32 (tmp, 0);
					gCurLevelVer [i] = iTmp;
				} else
					break;
			}
			fs.Close ();
			fs.Dispose ();
		} else {
			// With no local file yet, a zero-filled "ver" file is created and every current
			// version stays 0.
			fs = File.Create (gDownPath + "ver");
			byte[] tmp = new byte[gCurLevelVer.Length * 2];
			fs.Write (tmp, 0, tmp.Length);
			fs.Close ();
			fs.Dispose ();
		}
	}
}
