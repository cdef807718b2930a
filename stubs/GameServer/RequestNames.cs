// Stand-in for the game's server: the names of the client's requests (Message.Server), for printing.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        private static readonly object gNamesLock = new object();
        private static Dictionary<short, string> gNames;

        private const string RequestNames =
            "0:sellTreasureMap 1:requestTreasureBonus 2:initTreasureMap 3:AddFriend 4:DelFriend 5:RefreshMsgList 6:DelMsg " +
            "7:RefreshFriendList 8:RefreshBlockList 9:FriendMsgAgree 10:FriendMsgDisAgree 11:FriendMsgBlock 12:SendGift " +
            "13:ReceiveGift 14:ReceiveReward 15:FriendBlock 16:FriendRemoveBlock 17:BonusLottery 18:SendDialog 19:ReqDialog " +
            "20:askForGold 21:askForGem 22:askForMapProgress 23:askHeroAddLevel 24:EnterMapEx 25:GMCmd 26:billing " +
            "27:TestQuestion 28:QuestionBattleMaps 29:EnterBattleMap 30:Login 31:ChangeUser 32:Binding 33:Heart " +
            "34:DamageSelf 35:Collect 36:mapRun 37:RequestMapID 38:EnterMap 39:PlayerMove 40:SpecialMove 41:JumpMove " +
            "42:navPath 43:navPathPet 44:getIngQueue 45:synchroAnimeToSever 46:borcastUseSkill 47:useSkill 48:playSaveAnime " +
            "49:endUpSaveAnime 50:useItem 51:touchoff 52:calloff 53:test_Array 54:MonsterCraterACK 55:buyHero " +
            "56:buyHeroSkin 57:heroChangeSkin 58:selectedHeroChanged 59:heroEquipWeapon 60:heroUnEquipWeapon 61:sellItem " +
            "62:abandonItem 63:heroEquipPowerItem 64:heroUnEquipPowerItem 65:heroUnLockBox 66:heroUnLockBoxWithoutKey " +
            "67:heroUnLockItemBox 68:BuyStorageSlot 69:sellPet 70:equipPet 71:unEquipPet 72:clearStorageNew 73:activeStuff " +
            "74:accountUnlockBox 75:accountKeepBox 76:accountAbandonBox 77:revive_SelfUseItem 78:revive_SaveTeam " +
            "79:revive_ByOtherMember 80:talentChangeConfirm 81:talentRetrain 82:shopBuyExItem 83:shopBuyBox " +
            "84:requestShopWeaponFullList 85:requestShopWeaponBriefList 86:shopBuyWeapon 87:buyPet 88:equipDe 89:runeFuse " +
            "90:getMapBonus 91:clickEndBattle 92:askForRemainTime 93:buyTreasureMap 94:echo_forRoom 95:InitName " +
            "96:echo_forRateOfProgress 97:AckDialog 98:RushInfo 99:upgradeArmor 100:AskUserInfo 101:useOrnament " +
            "102:unUseOrnament 103:sellOrnament 104:worldMove 105:equipMosaic 106:equipRuneRemove 107:requestPlayerAchieve " +
            "108:requestPlayerAchieveAward 109:pickCoin 110:requestExhangeGift 111:ReqDialogCount 112:pvpoccupyBuff " +
            "113:QuitQueue 114:askNewEquip 115:RequestMsgContent 116:askNewItem 117:GetAccuBonus 118:clearRuneItemNew " +
            "119:OnSwoonBreakSkill 120:requestMagicGateTeamLst 121:createMagicGateTeam 122:startMagicGateBattle " +
            "123:applyJoinTeam 124:kickTeamMember 125:disbandTeam 126:leaveTeam 127:AskPVPFreeRoom 128:AskJoinRoom " +
            "129:AskCloseSpace 130:AskPFRpage 131:AskJoinSpace 132:AskReOpenSapce 133:AskStartPVPRoomGame 134:AskEndPVPRoom " +
            "135:AskRankInfo 136:ClearChengMi 137:AskKickOutSpace 138:worldEnter 139:makeFashion 140:getOnlineReward " +
            "141:playerUnlockPackage 142:playerUnlockRunePackage 143:requestMyGuild 144:createGuild 145:feedPet 146:evoPet " +
            "147:petStartBattle 148:playerUnlockPetPackage 149:BuyPetSlot 150:releasePet 151:petFinishBattle " +
            "152:askNewGiftPackage 153:PVP_NewRoom 154:PVP_EnterRoom 155:PVP_ExitRoom 156:PVP_StartGame 157:ChangeSite " +
            "158:AddFriendByName 159:refreshEntrust 160:getEntrustBonus 161:StartRushGame 162:RushGameLoadOk 163:Chat " +
            "164:checkNameExist 165:readEntrust 166:ResetPos 167:RequestExtraData 168:clearPetNew " +
            "169:requestRecommendGuilds 170:requestSearchGuilds 171:requestPointGuild 172:ClearMovie 173:applyJoinGuild " +
            "174:agreeApplyMember 175:denyApplyMember 176:upgradeGuidlMember 177:sendPoolGamble 178:transferGuildMember " +
            "179:kickGuildMember 180:changeGuildSet 181:degradeGuildMember 182:requestRecommendItems 183:buyRecommendItem " +
            "184:requestOffLineExp 185:finishGuide 186:requestNewDailyQuest 187:getSelfRankInfo 188:askFsRankInfo " +
            "189:addPotential 190:changeCityModule 191:trainPotential 192:sellStuffItem 193:equipOpenHole " +
            "194:_trophy_teamEnter 195:_trophy_teamKickOut 196:_trophy_teamLock 197:_trophy_enter 198:_trophy_teamCreate " +
            "199:runeLock 200:buyStockAdd 201:gotTimeLimitBonus 202:getMonthCardBonus 203:GetLevelGift 204:BindingID " +
            "205:LoginGuest 206:joinArenaQueue 207:cancelArenaQueue 208:joinArenaTeam 209:createArenaTeam " +
            "210:requestChampionInfo 211:TryBindFacebook 212:BindFacebookAck 213:requestSelfChampionTeam " +
            "214:randomJoinArenaTeam 215:arenaTeamMemberReady 216:leaveChampionTeam 217:arenaTeamMemberCancelReady " +
            "218:disbandChampionTeam 219:UpdateAD 220:remindChampionBegin 221:inviteFriendJoinTeam 222:joinTeamThroughInvite " +
            "223:setChampionTeamState 224:ignoreTeamInvite 225:makeFashionWithGem 226:ClearAD";

        public static string RequestName(short id)
        {
            if (id == Connected)
            {
                return "(connected)";
            }
            lock (gNamesLock)
            {
                if (gNames == null)
                {
                    gNames = new Dictionary<short, string>();
                    foreach (string item in RequestNames.Split(' '))
                    {
                        int colon = item.IndexOf(':');
                        gNames[short.Parse(item.Substring(0, colon))] = item.Substring(colon + 1);
                    }
                }
            }
            string name;
            return gNames.TryGetValue(id, out name) ? name : "?";
        }
    }
}
