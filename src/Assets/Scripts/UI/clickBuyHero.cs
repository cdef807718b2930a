/*
 * Buys the hero selected in the tavern UI, which must be assigned. With gold, it checks the
 * player's money against the hero's gold cost and shows a gem custom box. With gems, it checks
 * gems against the gem cost and shows a confirm box with the cost and name. If the player cannot
 * pay, it shows a temporary message instead. Confirming sends buyHero with the enum value as the
 * buy type.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class clickBuyHero : MonoBehaviour
{
    public UITavernUpdate ui;
    public enum EBuyType
    {
        BuyType_UseGold = 1,
        /// <summary>
        /// Explicit values: BuyType_UseGold is 1 and BuyType_UseGem is 2. These numbers are sent to
        /// the server.
        /// </summary>
        BuyType_UseGem,
    }
    public EBuyType buyHeroType = EBuyType.BuyType_UseGold;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnClick()
    {
        if (enabled)
        {
            // The hero ID is read from the tavern UI at click time.
            Hero hero = HeroCfg.Instance().getHero(ui.selectedHero);
            if (hero != null)
            {
                Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
                if (playerInfo != null)
                {
                    switch ((int)buyHeroType)
                    {
                        case (int)EBuyType.BuyType_UseGold:
                            {
                                if (playerInfo.money >= hero.goldcost)
                                {
                                    MessageBoxSpace.MessageBox.createGemCustomBob(StringImport.GetText(678), StringImport.GetText(281),
                                        new MessageBoxSpace.MessageBox.MessageCallBack(msgCBFGoldBuyHero));
                                }
                                else
                                {
                                    InfoBox.CreateTemporaryInfoBox(StringImport.GetText(219));
                                }
                            }
                            break;
                        case (int)EBuyType.BuyType_UseGem:
                            {
                                if (playerInfo.gem >= hero.gemcost)
                                {
                                    // The message is text 338, then the cost, then text 339, a
                                    // space and the hero's name.
                                    string costInfoStr = StringImport.GetText(338) + hero.gemcost + StringImport.GetText(339) + " " + hero.GetName();
                                    MessageBoxSpace.MessageBox.createConfirmCancelBox(
                                        StringImport.GetText(678),
                                        costInfoStr,
                                        new MessageBoxSpace.MessageBox.MessageCallBack(msgCBFGemBuyHero)
                                        );
                                }
                                else
                                {
                                    InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    void msgCBFGoldBuyHero()
    {
        // The callbacks read selectedHero again when confirmed. If the selection changes while the
        // box is open, the newly selected hero is bought.
        Message.Server.buyHero((int)EBuyType.BuyType_UseGold, ui.selectedHero);
    }
    void msgCBFGemBuyHero()
    {
        Message.Server.buyHero((int)EBuyType.BuyType_UseGem, ui.selectedHero);
    }
}
