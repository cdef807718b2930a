/*
 * Creates confirm and confirm/cancel dialogs from prefabs under the centre anchor of the UI root's
 * message panel, and finds that panel's anchors. CreateBox makes a MessageBox holding the
 * callbacks, instantiates the prefab, fills its title, content and button labels, and hands the
 * instance to each confirm and cancel button script inside it, inactive ones included; those
 * scripts call clickConfirm or clickCancel. When the anchor or prefab is missing, the caller still
 * gets a MessageBox, one with no box object.
 */
using UnityEngine;
using Message;

namespace MessageBoxSpace
{
	public class MessageBox
	{
		public delegate void MessageCallBack();

		const string BoxName = "MessageBox";
		const string MsgPanelName = "MsgPanel";
		const float BoxDepth = 10f;

		/// <summary>
		/// Either may be null; the click methods then do nothing.
		/// </summary>
		MessageCallBack confirmCallBack = null;
		MessageCallBack cancelCallBack = null;
		/// <summary>
		/// Stays null when the box couldn't be built; CreateConfirmBox checks it before hiding the
		/// cancel button.
		/// </summary>
		GameObject objBox = null;

		// UIRoot/MsgPanel/Anchor-Center/offset: the boxes and the popup panels
		public static GameObject objCenterOffset
		{
			get { return GetAnchor("Anchor-Center/offset"); }
		}

		// UIRoot/MsgPanel/Anchor-Right/offset: the main menu guide
		public static GameObject objRightOffset
		{
			get { return GetAnchor("Anchor-Right/offset"); }
		}

		// UIRoot/MsgPanel/Anchor-Left/offset: the chat dialog
		public static GameObject objMesssgeOffset
		{
			get { return GetAnchor("Anchor-Left/offset"); }
		}

		static GameObject GetAnchor(string path)
		{
			// Looks under the UI root held by Client first, then falls back to a scene-wide search
			// for an active MsgPanel; the properties repeat this lookup on every access.
			Transform msgPanel = null;
			if (Client.s_uiRoot != null)
			{
				msgPanel = Client.s_uiRoot.transform.FindChild(MsgPanelName);
			}
			if (msgPanel == null)
			{
				GameObject obj = GameObject.Find(MsgPanelName);
				if (obj == null)
				{
					return null;
				}
				msgPanel = obj.transform;
			}
			Transform anchor = msgPanel.FindChild(path);
			return anchor != null ? anchor.gameObject : null;
		}

		// a new box goes in front of what its parent already holds
		public static Vector3 GetBoxPos(GameObject parent)
		{
			if (parent == null)
			{
				return Vector3.zero;
			}
			// Each box goes one BoxDepth step past the children already there: with none, z is
			// -10; with three, -40.
			return new Vector3(0f, 0f, -BoxDepth * (parent.transform.childCount + 1));
		}

		public static MessageBox CreateConfirmBox(string title, string content)
		{
			return CreateConfirmBox(title, content, null);
		}

		public static MessageBox CreateConfirmBox(string title, string content, MessageCallBack confirm)
		{
			MessageBox box = CreateBox("MessageBox", title, content, confirm, null, null, null, null);
			if (box.objBox != null)
			{
				K17Tools.SetChildActive(box.objBox.transform, "BtnCancel", false);
			}
			return box;
		}

		public static MessageBox createConfirmCancelBox(string title, string content, MessageCallBack confirm = null, MessageCallBack cancel = null,
			string confirmLabel = null, string cancelLabel = null, Vector3? pos = null)
		{
			return CreateBox("MessageBox", title, content, confirm, cancel, confirmLabel, cancelLabel, pos);
		}

		public static MessageBox createGemCustomBob(string title, string content, MessageCallBack confirm)
		{
			return CreateBox("GemCustomBox", title, content, confirm, null, null, null, null);
		}

		static MessageBox CreateBox(string prefabName, string title, string content, MessageCallBack confirm, MessageCallBack cancel,
			string confirmLabel, string cancelLabel, Vector3? pos)
		{
			MessageBox box = new MessageBox();
			box.confirmCallBack = confirm;
			box.cancelCallBack = cancel;

			GameObject parent = objCenterOffset;
			Object res = K17Tools.Load(K17Tools.Path_MsgBox + prefabName);
			if (parent == null || res == null)
			{
				Debug.LogError("MessageBox: can't show " + prefabName + ": " + content);
				return box;
			}

			GameObject obj = (GameObject)Object.Instantiate(res);
			// An explicit pos replaces the depth stacking, so such a box may share its depth with
			// another.
			K17Tools.AddChild(parent, obj, pos.HasValue ? pos.Value : GetBoxPos(parent), Vector3.one, BoxName);
			box.objBox = obj;

			Transform trans = obj.transform;
			K17Tools.SetLabel(trans, "Title", title);
			K17Tools.SetLabel(trans, "Content", content);
			if (confirmLabel != null)
			{
				K17Tools.SetLabel(trans, "BtnConfirm/Label", confirmLabel);
			}
			if (cancelLabel != null)
			{
				K17Tools.SetLabel(trans, "BtnCancel/Label", cancelLabel);
			}

			// Passing true includes inactive buttons, so a button hidden now still gets the box.
			foreach (clickMessageBoxConfirm btn in obj.GetComponentsInChildren<clickMessageBoxConfirm>(true))
			{
				btn.setMessageBox(box);
			}
			foreach (clickMessageBoxCancel btn in obj.GetComponentsInChildren<clickMessageBoxCancel>(true))
			{
				btn.setMessageBox(box);
			}
			return box;
		}

		// the buttons' scripts remove the box after these
		public void clickConfirm()
		{
			if (confirmCallBack != null)
			{
				confirmCallBack();
			}
		}

		public void clickCancel()
		{
			if (cancelCallBack != null)
			{
				cancelCallBack();
			}
		}

		public static void ClearMsgBox()
		{
			ClearChildren(objCenterOffset);
			ClearChildren(objRightOffset);
		}

		static void ClearChildren(GameObject parent)
		{
			if (parent == null)
			{
				return;
			}
			// Goes backward over the children because DestroyImmediate removes each one at once;
			// the left anchor is not cleared by ClearMsgBox.
			for (int i = parent.transform.childCount - 1; i >= 0; i--)
			{
				Object.DestroyImmediate(parent.transform.GetChild(i).gameObject);
			}
		}

		// shows or hides the chat anchor without clearing it
		public static void ShowLeftNotClear(bool isShow)
		{
			GameObject msgOffset = objMesssgeOffset;
			if (msgOffset != null && msgOffset.transform.parent != null)
			{
				// Switches the Anchor-Left node itself, so the children of its offset stay as they
				// are.
				msgOffset.transform.parent.gameObject.SetActive(isShow);
			}
		}
	}
}
