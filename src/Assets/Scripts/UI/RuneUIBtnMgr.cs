/*
 * Button handlers for the rune screen. Each works on the UIRuneUpdate component on the same
 * object. Most set its page and display selection fields and call RefreshRune. The others check
 * their preconditions first and then send server requests to mosaic, fuse or remove runes, or to
 * open a hole. The cancel handlers clear the flow flags and return the pages to 1.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class RuneUIBtnMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so every handler depends on Start having run and on the component being
    /// present.
    /// </summary>
    private UIRuneUpdate runeUI;

    // Use this for initialization
    void Start () 
    {
        runeUI = transform.GetComponent<UIRuneUpdate>();
	}
	
	// Update is called once per frame
	void Update () {
	}


    void ClickBtnRuneBack()
    {
        // Clears the mosaic, fuse and remove selections before leaving, so the next visit starts
        // with nothing selected.
        runeUI.InitMosaicRuneID();
        runeUI.InitFuseRuneID();
        runeUI.InitRemoveRuneID();

        UIPanelMgr.Instance().setCurPanelIndex(22);
        UIPanelMgr.Instance().UIPanelLoad();

        // The "new" markers are cleared on both the server and the local item manager.
        Message.Server.clearRuneItemNew();
        PlayerItemManager.Instance().ClearNew(1);
    }

    void ClickBtnEquipMosaic()
    {
        // Remembers the selected slot before switching to the mosaic page.
        runeUI.preMemerySlot = runeUI.getSelectedSlot();
        runeUI.selectLeftPage = 7;
        runeUI.selectRightDisplay = 2;
        runeUI.RefreshRune();
    }

    void ClickBtnEquipRemove()
    {
        runeUI.selectRightPage = 2;
        runeUI.selectLeftPage = 8;
        runeUI.selectRightDisplay = 4;
        runeUI.RefreshRune();
    }

    void ClickBtnEquipDestroy()
    {
        PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(runeUI.selectEquipID);
        if (playerEquip == null)
        {
            return;
        }
        StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
        if (storageItem == null)
        {
            return;
        }
        // Equipment of quality 1 or lower never opens the destroy page.
        if (storageItem.quality <= 1)
        {
            return;
        }
        runeUI.selectRightPage = 2;
        runeUI.selectLeftPage = 6;
        runeUI.selectRightDisplay = 5;
        runeUI.RefreshRune();
    }

    void ClickBtnRuneMosaic()
    {
        if (runeUI.CanBeResetOrMosaicRune())
        {
            Message.Server.equipMosaic(runeUI.selectEquipID, runeUI.selectMosaicRuneID);
        }
    }

    void ClickBtnRuneReset()
    {
        if (runeUI.CanBeResetOrMosaicRune())
        {
            runeUI.InitMosaicRuneID();
            runeUI.RefreshRune();
        }

    }

    void ClickBtnRuneCancel()
    {
        runeUI.ClearAllFlowFlag();
        runeUI.selectLeftPage = 1;
        runeUI.selectRightDisplay = 1;
        runeUI.InitMosaicRuneID();
        runeUI.selectSubPage = 1;
        runeUI.RefreshRune();
    }

    void ClickBtnRuneDrawingMake()
    {
        RuneDrawing drawingData = RuneDrawingCfg.Instance().GetRuneDrawing(runeUI.selectDrawingID);
        if (drawingData == null)
        {
            return;
        }
        PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID(drawingData.itemID);
        // At least one of the drawing's items must be owned, or the make page is not opened.
        if ( playerItem == null || playerItem.count <= 0)
        {
            return;
        }
        runeUI.selectLeftPage = 5;
        runeUI.selectRightDisplay = 0;
        // The quality page is zero-based: a drawing of quality 3 selects page 2.
        runeUI.selectQualityPage = drawingData.quality - 1;
        runeUI.RefreshRune();

        // The guide is moved on only while its UI exists.
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
    }

    void ClickBtnRuneMake()
    {
        RuneDrawing drawingData = RuneDrawingCfg.Instance().GetRuneDrawing(runeUI.selectDrawingID);
        if (drawingData == null)
        {
            return;
        }

        // The fuse request is sent only after CanBeMakeFuseRune accepts the current selection. The
        // same zero-based quality is passed.
        if (runeUI.CanBeMakeFuseRune())
        {
            Message.Server.runeFuse(runeUI.selectFuseRuneID, drawingData.quality - 1, drawingData.itemID );
        }
    }

    void ClickBtnRuneQuickMake()
    {
        RuneDrawing drawingData = RuneDrawingCfg.Instance().GetRuneDrawing(runeUI.selectDrawingID);
        if (drawingData == null)
        {
            return;
        }

        // Fills selectFuseRuneID by reference with runes chosen for that quality, then runs the
        // same check and request as ClickBtnRuneMake.
        PlayerRuneMgr.Instance().GetQuickMakRunes(ref runeUI.selectFuseRuneID, drawingData.quality - 1);
        if (runeUI.CanBeMakeFuseRune())
        {
            Message.Server.runeFuse(runeUI.selectFuseRuneID, drawingData.quality - 1, drawingData.itemID);
        }
    }

    void ClickBtnRuneMakeReset()
    {
        // The reset runs only if at least one fuse rune is selected.
        if ( runeUI.IsHaveOneFuseRune() )
        {
            runeUI.InitFuseRuneID();
            runeUI.RefreshRune();
        }
    }

    void ClickBtnRuneMakeCancel()
    {
        runeUI.ClearAllFlowFlag();
        runeUI.selectLeftPage = 3;
        runeUI.selectRightDisplay = 1;
        runeUI.InitFuseRuneID();
        runeUI.selectSubPage = 1;
        runeUI.RefreshRune();
    }

    void ClickBtnEquipRuneRemove()
    {
        if (runeUI.CanBeRemovedRune())
        {
            Message.Server.equipRuneRemove(runeUI.selectEquipID, runeUI.selectRemoveRuneID);
        }
    }

    void ClickBtnRuneRemoveCancel()
    {
        runeUI.ClearAllFlowFlag();
        runeUI.selectRightPage = 1;
        runeUI.selectLeftPage = 1;
        runeUI.selectRightDisplay = 1;
        runeUI.InitRemoveRuneID();
        runeUI.selectSubPage = 1;
        runeUI.RefreshRune();
    }

    void ClickBtnDestroyDestroy()
    {
        PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(runeUI.selectEquipID);
        // This handler rejects equipment of quality 1 or lower and equipment whose hole4 is above
        // 0. The player must also own item 3002 before the confirm box appears. If the item is not
        // owned, an error naming it is shown, provided its config exists.
        if (playerEquip != null )
        {
            // Item 3002's config is loaded only to supply its name to the messages below.
            StorageItem magicCardCfg = StorageItemCfg.Instance().getStorageItem( 3002 );
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
            if ( storageItem.quality <= 1 || playerEquip.hole4 > 0 )
            {
                return;
            }

            PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID( 3002 );
            if( playerItem != null )
            {
                string costInfoStr = string.Format(StringImport.GetText(433), magicCardCfg.GetName());
                MessageBoxSpace.MessageBox.createConfirmCancelBox(
                    StringImport.GetText(678),
                    costInfoStr,
                    new MessageBoxSpace.MessageBox.MessageCallBack(ConfirmDestroyEquip)
                    );
            }
            else if (magicCardCfg != null)
            {
                string errorStr = string.Format(StringImport.GetText(529), magicCardCfg.GetName());
                InfoBox.CreateTemporaryInfoBox(errorStr);          
            }

        }
    }

    void ConfirmDestroyEquip()
    {
        // Confirming sends an open-hole request for the selected equipment.
        Message.Server.equipOpenHole(runeUI.selectEquipID);
    }

    void ClickBtnDestroyCancel()
    {
        runeUI.ClearAllFlowFlag();
        runeUI.selectRightPage = 1;
        runeUI.selectLeftPage = 1;
        runeUI.selectRightDisplay = 1;
        runeUI.RefreshRune();
    }
}
