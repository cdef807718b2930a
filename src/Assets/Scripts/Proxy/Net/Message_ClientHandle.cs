/*
 * Decodes incoming server messages for the client: each On handler reads its fields from a byte
 * buffer, starting at the offset held in pos, and hands the decoded values to the matching Client
 * method. Every read takes the same pos by reference, so each field starts where the previous one
 * ended and the read order must match the layout the sender wrote. Variable-length lists are sent
 * as an Int16 count followed by that many elements. The public Read_ methods build composite
 * records the same way, sometimes by calling other Read_ methods. The handlers do no checks of
 * their own; they only decode and forward.
 */
namespace Message{
internal partial class ClientHandle:BaseHandle{
static void OnKillAll(byte[] buffer, ref int pos){
int monsterId = Read_Int32(buffer, ref pos);
Client.KillAll(monsterId);
}
/// <summary>
/// Three Int32 lists arrive back to back, each with its own Int16 count in front. For example, a
/// count of 2 followed by two ints fills bonusHeroId, and the next Int16 is then read as the
/// dungeon count. A count of zero gives an empty array, not null, so Client.Opencard always
/// receives three arrays.
/// </summary>
static void OnOpencard(byte[] buffer, ref int pos){
short bonusHeroIdLen = Read_Int16(buffer, ref pos);
// Because the count is an Int16, each list holds at most 32767 entries. A negative count makes the
// array allocation throw an OverflowException, so Client.Opencard is not reached.
int[] bonusHeroId = new int[bonusHeroIdLen]; 
for (int i4 = 0 ; i4 < bonusHeroIdLen ; i4++)
bonusHeroId[i4] = Read_Int32(buffer, ref pos);
short bonusDungeonIdLen = Read_Int16(buffer, ref pos);
int[] bonusDungeonId = new int[bonusDungeonIdLen]; 
for (int i5 = 0 ; i5 < bonusDungeonIdLen ; i5++)
bonusDungeonId[i5] = Read_Int32(buffer, ref pos);
short bonusEquipIdLen = Read_Int16(buffer, ref pos);
int[] bonusEquipId = new int[bonusEquipIdLen]; 
for (int i6 = 0 ; i6 < bonusEquipIdLen ; i6++)
bonusEquipId[i6] = Read_Int32(buffer, ref pos);
Client.Opencard(bonusHeroId, bonusDungeonId, bonusEquipId);
}
// 发送摇奖捡金币接口
static void OnallowToPickCoint(byte[] buffer, ref int pos){
// The seven fields must be read in exactly this order. The string sits between Int32 fields, so
// its encoded size decides where bonusType begins.
int state = Read_Int32(buffer, ref pos);
int id = Read_Int32(buffer, ref pos);
int time = Read_Int32(buffer, ref pos);
int level = Read_Int32(buffer, ref pos);
string name = Read_String(buffer, ref pos);
int bonusType = Read_Int32(buffer, ref pos);
int bonusCount = Read_Int32(buffer, ref pos);
Client.allowToPickCoint(state, id, time, level, name, bonusType, bonusCount);
}
// 发送捡到恢复金币接口
static void OnCointPickFall(byte[] buffer, ref int pos){
int bonusType = Read_Int32(buffer, ref pos);
int bonusValue = Read_Int32(buffer, ref pos);
Client.CointPickFall(bonusType, bonusValue);
}
// 世界BOSS创建地图
static void OnWorldBossMapBegin(byte[] buffer, ref int pos){
// bossType is read as a byte before the Int32 mapUID. Swapping the two reads would misalign mapUID
// and any field read after it.
byte bossType = Read_Byte(buffer, ref pos);
int mapUID = Read_Int32(buffer, ref pos);
Client.WorldBossMapBegin(bossType, mapUID);
}
// 世界BOSS地图倒计时
static void OnWorldBossMapCountDownBegin(byte[] buffer, ref int pos){
int countDownId = Read_Int32(buffer, ref pos);
Client.WorldBossMapCountDownBegin(countDownId);
}
// 添加联机房间成员
static void OnPVP_AddRoomMember(byte[] buffer, ref int pos){
// The whole member record is decoded by Read_PVP_MemInfo, which moves the same pos forward.
PVP_MemInfo mem = Read_PVP_MemInfo(buffer, ref pos);
Client.PVP_AddRoomMember(mem);
}
// 移除成员
static void OnPVP_RemoveRoomMember(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
Client.PVP_RemoveRoomMember(userID);
}
// 设置房主
static void OnPVP_GetRoomOwner(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
Client.PVP_GetRoomOwner(userID);
}
// 进入房间
static void OnPVP_EnterRoomAck(byte[] buffer, ref int pos){
// The room name and owner id come first, then an Int16 count and that many PVP_MemInfo records.
// The owner id is forwarded separately and is not looked up among Mems here.
string name = Read_String(buffer, ref pos);
long ownerID = Read_Int64(buffer, ref pos);
short MemsLen = Read_Int16(buffer, ref pos);
PVP_MemInfo[] Mems = new PVP_MemInfo[MemsLen]; 
for (int i3 = 0 ; i3 < MemsLen ; i3++){
Mems[i3] = Read_PVP_MemInfo(buffer, ref pos);
}
Client.PVP_EnterRoomAck(name, ownerID, Mems);
}
// 切换成功
static void OnChangeSiteAck(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
byte site = Read_Byte(buffer, ref pos);
Client.ChangeSiteAck(userID, site);
}
// 无人应答
static void OnVP_ONE_TEAM(byte[] buffer, ref int pos){
Client.VP_ONE_TEAM();
}
static void OnLootItem(byte[] buffer, ref int pos){
// sid is a string, followed by an Int32 loot type and four floats: the x, y and z position, then a
// force value. All are passed unchanged to Client.LootItem.
string sid = Read_String(buffer, ref pos);
int lootType = Read_Int32(buffer, ref pos);
float x = Read_Single(buffer, ref pos);
float y = Read_Single(buffer, ref pos);
float z = Read_Single(buffer, ref pos);
float force = Read_Single(buffer, ref pos);
Client.LootItem(sid, lootType, x, y, z, force);
}
static void OnLoadRushGame(byte[] buffer, ref int pos){
int mapUID = Read_Int32(buffer, ref pos);
Client.LoadRushGame(mapUID);
}
static void OnRushGameWave(byte[] buffer, ref int pos){
// timer is the only float in this payload. The three Int32 fields after it come in the order
// remainCount, Wave, Score.
float timer = Read_Single(buffer, ref pos);
int remainCount = Read_Int32(buffer, ref pos);
int Wave = Read_Int32(buffer, ref pos);
int Score = Read_Int32(buffer, ref pos);
Client.RushGameWave(timer, remainCount, Wave, Score);
}
static void OnRunGameEnd(byte[] buffer, ref int pos){
// The two Int32 totals come before the EndBonus list, so the list count is the third field read.
int Scroe = Read_Int32(buffer, ref pos);
int Wave = Read_Int32(buffer, ref pos);
short endBonusLen = Read_Int16(buffer, ref pos);
EndBonus[] endBonus = new EndBonus[endBonusLen]; 
for (int i3 = 0 ; i3 < endBonusLen ; i3++){
endBonus[i3] = Read_EndBonus(buffer, ref pos);
}
Client.RunGameEnd(Scroe, Wave, endBonus);
}
static void OnRushInfo(byte[] buffer, ref int pos){
// Two lists surround six Int32 fields: first the RushInfo rank list, then the player's own rank,
// score, wave, weapon, next weapon and next score, and last the RushBonus list. With RankLen 3,
// three RushInfo records are consumed before MyRank is read.
short RankLen = Read_Int16(buffer, ref pos);
RushInfo[] Rank = new RushInfo[RankLen]; 
for (int i2 = 0 ; i2 < RankLen ; i2++){
Rank[i2] = Read_RushInfo(buffer, ref pos);
}
int MyRank = Read_Int32(buffer, ref pos);
int MyScore = Read_Int32(buffer, ref pos);
int MyWave = Read_Int32(buffer, ref pos);
int MyWeapon = Read_Int32(buffer, ref pos);
int MyNextWeapon = Read_Int32(buffer, ref pos);
int MyNextScore = Read_Int32(buffer, ref pos);
short BonusLen = Read_Int16(buffer, ref pos);
RushBonus[] Bonus = new RushBonus[BonusLen]; 
for (int i8 = 0 ; i8 < BonusLen ; i8++){
Bonus[i8] = Read_RushBonus(buffer, ref pos);
}
Client.RushInfo(Rank, MyRank, MyScore, MyWave, MyWeapon, MyNextWeapon, MyNextScore, Bonus);
}
static void OnRushAddScore(byte[] buffer, ref int pos){
int bonusScore = Read_Int32(buffer, ref pos);
Client.RushAddScore(bonusScore);
}
// 同步世界安全区移除另一个玩家
static void OnworldDel(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
Client.worldDel(userID);
}
// 同步世界安全区添加多个玩家
static void OnworldAdd(byte[] buffer, ref int pos){
// One message can add several players: an Int16 count followed by that many WorldPlayerInfo
// records, forwarded as one array.
short infoLen = Read_Int16(buffer, ref pos);
WorldPlayerInfo[] info = new WorldPlayerInfo[infoLen]; 
for (int i1 = 0 ; i1 < infoLen ; i1++){
info[i1] = Read_WorldPlayerInfo(buffer, ref pos);
}
Client.worldAdd(info);
}
// 同步世界安全区移动其它玩家
static void OnworldMove(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
// Only the X and Z coordinates are sent; the payload holds no height value.
float pX = Read_Single(buffer, ref pos);
float pZ = Read_Single(buffer, ref pos);
Client.worldMove(userID, pX, pZ);
}
// 同步世界安全区移另一玩家变身
static void OnworldChangeFace(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
// The three values after the Int64 user id are each read as a single byte.
byte heroID = Read_Byte(buffer, ref pos);
byte faceID = Read_Byte(buffer, ref pos);
byte suit = Read_Byte(buffer, ref pos);
Client.worldChangeFace(userID, heroID, faceID, suit);
}
// 同步世界安全区其它玩家播放Q技能
static void OnworldChangeQ(byte[] buffer, ref int pos){
long userID = Read_Int64(buffer, ref pos);
byte effIndex = Read_Byte(buffer, ref pos);
Client.worldChangeQ(userID, effIndex);
}
static void OnEndBattle(byte[] buffer, ref int pos){
// Six sections come in fixed order: the battle id, a WinData list, a WeaponData list, the gold
// total, then two Int32 lists. Each list has its own Int16 count, so a wrong count in an earlier
// list shifts every field read after it.
int BattleUID = Read_Int32(buffer, ref pos);
short selfWinIdsLen = Read_Int16(buffer, ref pos);
WinData[] selfWinIds = new WinData[selfWinIdsLen]; 
for (int i3 = 0 ; i3 < selfWinIdsLen ; i3++){
selfWinIds[i3] = Read_WinData(buffer, ref pos);
}
short selfEquipBonusLen = Read_Int16(buffer, ref pos);
WeaponData[] selfEquipBonus = new WeaponData[selfEquipBonusLen]; 
for (int i5 = 0 ; i5 < selfEquipBonusLen ; i5++){
selfEquipBonus[i5] = Read_WeaponData(buffer, ref pos);
}
int goldBonus = Read_Int32(buffer, ref pos);
short eliteTowerBonusLen = Read_Int16(buffer, ref pos);
int[] eliteTowerBonus = new int[eliteTowerBonusLen]; 
for (int i9 = 0 ; i9 < eliteTowerBonusLen ; i9++)
eliteTowerBonus[i9] = Read_Int32(buffer, ref pos);
short luckBonusLen = Read_Int16(buffer, ref pos);
int[] luckBonus = new int[luckBonusLen]; 
for (int i11 = 0 ; i11 < luckBonusLen ; i11++)
luckBonus[i11] = Read_Int32(buffer, ref pos);
Client.EndBattle(BattleUID, selfWinIds, selfEquipBonus, goldBonus, eliteTowerBonus, luckBonus);
}
// 小怪被杀
static void OnObjectDeath(byte[] buffer, ref int pos){
// Death, collect, damage and bonus messages all begin with the same pair of Int32 fields,
// battleUID then objectID.
int battleUID = Read_Int32(buffer, ref pos);
int objectID = Read_Int32(buffer, ref pos);
int deathKind = Read_Int32(buffer, ref pos);
Client.ObjectDeath(battleUID, objectID, deathKind);
}
static void OnCollect(byte[] buffer, ref int pos){
int battleUID = Read_Int32(buffer, ref pos);
int objectID = Read_Int32(buffer, ref pos);
int collectType = Read_Int32(buffer, ref pos);
Client.Collect(battleUID, objectID, collectType);
}
static void OnDamage(byte[] buffer, ref int pos){
int battleUID = Read_Int32(buffer, ref pos);
int objectID = Read_Int32(buffer, ref pos);
int damage = Read_Int32(buffer, ref pos);
// action is a single byte that follows the three Int32 fields.
byte action = Read_Byte(buffer, ref pos);
Client.Damage(battleUID, objectID, damage, action);
}
static void OnSetBonusType(byte[] buffer, ref int pos){
int battleUID = Read_Int32(buffer, ref pos);
int objectID = Read_Int32(buffer, ref pos);
int bonusType = Read_Int32(buffer, ref pos);
string sid = Read_String(buffer, ref pos);
Client.SetBonusType(battleUID, objectID, bonusType, sid);
}
static void OnSetObjectPos(byte[] buffer, ref int pos){
// The movement and appearance handlers from here on read objectID as an Int16. The battle handlers
// above read it as an Int32, so the two kinds of payload use ids of different widths.
short objectID = Read_Int16(buffer, ref pos);
float x = Read_Single(buffer, ref pos);
float y = Read_Single(buffer, ref pos);
Client.SetObjectPos(objectID, x, y);
}
static void OnObjectStopPos(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
float x = Read_Single(buffer, ref pos);
float y = Read_Single(buffer, ref pos);
Client.ObjectStopPos(objectID, x, y);
}
static void OnObjectMove(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
// The two points are read as a start pair (x1, y1), then an end pair (x2, y2).
float x1 = Read_Single(buffer, ref pos);
float y1 = Read_Single(buffer, ref pos);
float x2 = Read_Single(buffer, ref pos);
float y2 = Read_Single(buffer, ref pos);
Client.ObjectMove(objectID, x1, y1, x2, y2);
}
static void OnObjectAppear(byte[] buffer, ref int pos){
// The thirteen fields are decoded in wire order, which does not group them by meaning. The string
// sid comes first, then a float, then the Int16 id. Moving any read shifts every field after it.
string sid = Read_String(buffer, ref pos);
float _x = Read_Single(buffer, ref pos);
short _objectID = Read_Int16(buffer, ref pos);
byte _type = Read_Byte(buffer, ref pos);
byte _colliderType = Read_Byte(buffer, ref pos);
float _x_predict = Read_Single(buffer, ref pos);
float _y_predict = Read_Single(buffer, ref pos);
int _speed = Read_Int32(buffer, ref pos);
int _hp = Read_Int32(buffer, ref pos);
// _isActive arrives as a byte, not a bool, and is forwarded as a byte.
byte _isActive = Read_Byte(buffer, ref pos);
int _spawnPoint = Read_Int32(buffer, ref pos);
int _round = Read_Int32(buffer, ref pos);
int _wave = Read_Int32(buffer, ref pos);
Client.ObjectAppear(sid, _x, _objectID, _type, _colliderType, _x_predict, _y_predict, _speed, _hp, _isActive, _spawnPoint, _round, _wave);
}
static void OnObjectActived(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
Client.ObjectActived(objectID);
}
static void OnObjectDisappear(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
// endType and endValue are both single bytes that follow the Int16 id.
byte endType = Read_Byte(buffer, ref pos);
byte endValue = Read_Byte(buffer, ref pos);
Client.ObjectDisappear(objectID, endType, endValue);
}
static void OnObjectMoveBySpeed(byte[] buffer, ref int pos){
// Like ObjectMove, this payload carries two points, but it adds a float speed after them.
short objectID = Read_Int16(buffer, ref pos);
float p1X = Read_Single(buffer, ref pos);
float p1Y = Read_Single(buffer, ref pos);
float p2X = Read_Single(buffer, ref pos);
float p2Y = Read_Single(buffer, ref pos);
float speed = Read_Single(buffer, ref pos);
Client.ObjectMoveBySpeed(objectID, p1X, p1Y, p2X, p2Y, speed);
}
static void OnPetActived(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
// The string sid sits between the Int16 id and the two float coordinates.
string sid = Read_String(buffer, ref pos);
float x = Read_Single(buffer, ref pos);
float y = Read_Single(buffer, ref pos);
Client.PetActived(objectID, sid, x, y);
}
static void OnObjectJump(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
float startX = Read_Single(buffer, ref pos);
float startY = Read_Single(buffer, ref pos);
float endX = Read_Single(buffer, ref pos);
float endY = Read_Single(buffer, ref pos);
Client.ObjectJump(objectID, startX, startY, endX, endY);
}
static void OnObjectDash(byte[] buffer, ref int pos){
short objectID = Read_Int16(buffer, ref pos);
float startX = Read_Single(buffer, ref pos);
float startY = Read_Single(buffer, ref pos);
float endX = Read_Single(buffer, ref pos);
Client.ObjectDash(objectID, startX, startY, endX);
}
static void OnObjectListDisappear(byte[] buffer, ref int pos){
// Removals come in a batch: an Int16 count followed by that many Int16 object ids, forwarded as
// one short array.
short dyingLen = Read_Int16(buffer, ref pos);
short[] dying = new short[dyingLen]; 
for (int i1 = 0 ; i1 < dyingLen ; i1++)
dying[i1] = Read_Int16(buffer, ref pos);
Client.ObjectListDisappear(dying);
}
static void OnnavObject(byte[] buffer, ref int pos){
// Four floats follow the id, x and y then h and v, and are forwarded in that order.
short objectId = Read_Int16(buffer, ref pos);
float x = Read_Single(buffer, ref pos);
float y = Read_Single(buffer, ref pos);
float h = Read_Single(buffer, ref pos);
float v = Read_Single(buffer, ref pos);
Client.navObject(objectId, x, y, h, v);
}
static void OnEndMonsterCreater(byte[] buffer, ref int pos){
int clearType = Read_Int32(buffer, ref pos);
Client.EndMonsterCreater(clearType);
}
static void OnReFreashMonster(byte[] buffer, ref int pos){
// After three Int32 fields and the boss sid string come four independent lists: strings, Int32
// born points and two float lists, each with its own count. Nothing here requires the counts to
// match. For example, sidsLen 2 with bornPointsLen 3 is decoded as it is and passed on.
int mapUID = Read_Int32(buffer, ref pos);
int wave = Read_Int32(buffer, ref pos);
int count = Read_Int32(buffer, ref pos);
string bossSid = Read_String(buffer, ref pos);
short sidsLen = Read_Int16(buffer, ref pos);
string[] sids = new string[sidsLen]; 
for (int i4 = 0 ; i4 < sidsLen ; i4++){
sids[i4] = Read_String(buffer, ref pos);
}
short bornPointsLen = Read_Int16(buffer, ref pos);
int[] bornPoints = new int[bornPointsLen]; 
for (int i5 = 0 ; i5 < bornPointsLen ; i5++)
bornPoints[i5] = Read_Int32(buffer, ref pos);
short bornPercentsLen = Read_Int16(buffer, ref pos);
float[] bornPercents = new float[bornPercentsLen]; 
for (int i6 = 0 ; i6 < bornPercentsLen ; i6++)
bornPercents[i6] = Read_Single(buffer, ref pos);
short energyPercentsLen = Read_Int16(buffer, ref pos);
float[] energyPercents = new float[energyPercentsLen]; 
for (int i7 = 0 ; i7 < energyPercentsLen ; i7++)
energyPercents[i7] = Read_Single(buffer, ref pos);
Client.ReFreashMonster(mapUID, wave, count, bossSid, sids, bornPoints, bornPercents, energyPercents);
}
public static PoolBonusInfo Read_PoolBonusInfo(byte[] buffer, ref int pos){
// Each Read_ method below builds one record. It fills the fields of a new instance in wire order
// and returns it to its caller, which may be a handler or another Read_ method.
PoolBonusInfo r = new PoolBonusInfo();
r.type = Read_Byte(buffer, ref pos);
r.id = Read_Int32(buffer, ref pos);
r.count = Read_Int32(buffer, ref pos);
return r;
}
/// <summary>
/// rankMembers is a nested list: an Int16 count followed by JoinedTeam records, and each of those
/// reads its own JoinedMember list. So the size of one ChampionsShip record depends on how many
/// teams and members it holds. subStep is read after the list, so it cannot be read next to
/// curStep.
/// </summary>
public static ChampionsShip Read_ChampionsShip(byte[] buffer, ref int pos){
ChampionsShip r = new ChampionsShip();
r.id = Read_Int32(buffer, ref pos);
r.type = Read_Int32(buffer, ref pos);
r.session = Read_Int32(buffer, ref pos);
r.remindType = Read_Int32(buffer, ref pos);
r.state = Read_Int32(buffer, ref pos);
r.curStep = Read_Int32(buffer, ref pos);
r.startTime = Read_Int32(buffer, ref pos);
short len5 = Read_Int16(buffer, ref pos);
r.rankMembers = new JoinedTeam[len5]; 
for (int i5 = 0 ; i5 < len5 ; i5++)
r.rankMembers[i5] = Read_JoinedTeam(buffer, ref pos);
r.subStep = Read_Int32(buffer, ref pos);
return r;
}
/// <summary>
/// The members list sits in the middle of the record. rank and the fields after it are reached only
/// once every JoinedMember has been read.
/// </summary>
public static JoinedTeam Read_JoinedTeam(byte[] buffer, ref int pos){
JoinedTeam r = new JoinedTeam();
r.teamID = Read_Int64(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.leaderID = Read_Int64(buffer, ref pos);
short len3 = Read_Int16(buffer, ref pos);
r.members = new JoinedMember[len3]; 
for (int i3 = 0 ; i3 < len3 ; i3++)
r.members[i3] = Read_JoinedMember(buffer, ref pos);
r.rank = Read_Int32(buffer, ref pos);
r.curstep = Read_Int32(buffer, ref pos);
r.rivalID = Read_Int64(buffer, ref pos);
r.state = Read_Int32(buffer, ref pos);
r.victoryCount = Read_Int32(buffer, ref pos);
r.defeatCount = Read_Int32(buffer, ref pos);
r.preBattleTime = Read_Int32(buffer, ref pos);
return r;
}
public static ChampionInviteInfo Read_ChampionInviteInfo(byte[] buffer, ref int pos){
ChampionInviteInfo r = new ChampionInviteInfo();
r.teamID = Read_Int64(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.curCount = Read_Int32(buffer, ref pos);
r.maxCount = Read_Int32(buffer, ref pos);
r.heroID = Read_Int32(buffer, ref pos);
r.skin = Read_Int32(buffer, ref pos);
return r;
}
public static BattleMapInfo Read_BattleMapInfo(byte[] buffer, ref int pos){
BattleMapInfo r = new BattleMapInfo();
r.playerName = Read_String(buffer, ref pos);
r.playerLevel = Read_Int32(buffer, ref pos);
r.playerHead = Read_Int32(buffer, ref pos);
r.skin = Read_Int32(buffer, ref pos);
r.count = Read_Int32(buffer, ref pos);
r.mapID = Read_Int32(buffer, ref pos);
r.balttleMapId = Read_Int64(buffer, ref pos);
return r;
}
public static MGMember Read_MGMember(byte[] buffer, ref int pos){
MGMember r = new MGMember();
r.userID = Read_Int64(buffer, ref pos);
r.icon = Read_String(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.level = Read_Int32(buffer, ref pos);
return r;
}
public static MGMapInfo Read_MGMapInfo(byte[] buffer, ref int pos){
MGMapInfo r = new MGMapInfo();
r.index = Read_Int32(buffer, ref pos);
r.mapID = Read_Int32(buffer, ref pos);
r.maxMember = Read_Int32(buffer, ref pos);
r.costItemID = Read_Int32(buffer, ref pos);
// minMember is read as a byte, while maxMember and the other counts are Int32, so the fields use
// different widths.
r.minMember = Read_Byte(buffer, ref pos);
r.limitLvl = Read_Int32(buffer, ref pos);
r.orderIndex = Read_Int32(buffer, ref pos);
return r;
}
public static GuildShortInfo Read_GuildShortInfo(byte[] buffer, ref int pos){
GuildShortInfo r = new GuildShortInfo();
r.guildID = Read_Int32(buffer, ref pos);
r.guildName = Read_String(buffer, ref pos);
r.chairmanName = Read_String(buffer, ref pos);
r.curCount = Read_Int32(buffer, ref pos);
r.applyState = Read_Byte(buffer, ref pos);
return r;
}
public static GuildMemberInfo Read_GuildMemberInfo(byte[] buffer, ref int pos){
GuildMemberInfo r = new GuildMemberInfo();
r.userID = Read_Int64(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.job = Read_Byte(buffer, ref pos);
// sumLevel is an Int16, isOnline is a byte, and the scores and memberFs are Int32.
r.sumLevel = Read_Int16(buffer, ref pos);
r.isOnline = Read_Byte(buffer, ref pos);
r.pvpScore = Read_Int32(buffer, ref pos);
r.challengeScore = Read_Int32(buffer, ref pos);
r.memberFs = Read_Int32(buffer, ref pos);
return r;
}
public static GuildCfgInfo Read_GuildCfgInfo(byte[] buffer, ref int pos){
GuildCfgInfo r = new GuildCfgInfo();
r.level = Read_Byte(buffer, ref pos);
r.maxMember = Read_Byte(buffer, ref pos);
return r;
}
public static ChargeGiftInfo Read_ChargeGiftInfo(byte[] buffer, ref int pos){
ChargeGiftInfo r = new ChargeGiftInfo();
r.money = Read_Int32(buffer, ref pos);
r.gem = Read_Int32(buffer, ref pos);
r.giftID = Read_Int32(buffer, ref pos);
return r;
}
public static ItemUnit Read_ItemUnit(byte[] buffer, ref int pos){
ItemUnit r = new ItemUnit();
r.itemID = Read_Int32(buffer, ref pos);
r.itemCount = Read_Int32(buffer, ref pos);
return r;
}
public static JoinedMember Read_JoinedMember(byte[] buffer, ref int pos){
JoinedMember r = new JoinedMember();
r.userID = Read_Int64(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.fs = Read_Int32(buffer, ref pos);
r.state = Read_Int32(buffer, ref pos);
r.heroID = Read_Int32(buffer, ref pos);
r.skin = Read_Int32(buffer, ref pos);
return r;
}
public static MGVictoryData Read_MGVictoryData(byte[] buffer, ref int pos){
MGVictoryData r = new MGVictoryData();
r.userID = Read_Int64(buffer, ref pos);
r.damage = Read_Int32(buffer, ref pos);
r.itemID = Read_Int32(buffer, ref pos);
r.bkpCount = Read_Int32(buffer, ref pos);
return r;
}
/// <summary>
/// One GuildCfgInfo record is nested right after level. Two GuildMemberInfo lists, members and
/// applyMembers, come at the end, each with its own Int16 count, and an empty apply list still
/// gives an empty array.
/// </summary>
public static GuildFullInfo Read_GuildFullInfo(byte[] buffer, ref int pos){
GuildFullInfo r = new GuildFullInfo();
r.id = Read_Int32(buffer, ref pos);
r.level = Read_Byte(buffer, ref pos);
r.guildInfo = Read_GuildCfgInfo(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.chairmanName = Read_String(buffer, ref pos);
r.limitType = Read_Byte(buffer, ref pos);
r.applyType = Read_Int16(buffer, ref pos);
r.exp = Read_Int32(buffer, ref pos);
r.announcement = Read_String(buffer, ref pos);
r.challengeScore = Read_Int32(buffer, ref pos);
r.pvpScore = Read_Int32(buffer, ref pos);
short len12 = Read_Int16(buffer, ref pos);
r.members = new GuildMemberInfo[len12]; 
for (int i12 = 0 ; i12 < len12 ; i12++)
r.members[i12] = Read_GuildMemberInfo(buffer, ref pos);
short len13 = Read_Int16(buffer, ref pos);
r.applyMembers = new GuildMemberInfo[len13]; 
for (int i13 = 0 ; i13 < len13 ; i13++)
r.applyMembers[i13] = Read_GuildMemberInfo(buffer, ref pos);
return r;
}
public static RankInfo Read_RankInfo(byte[] buffer, ref int pos){
RankInfo r = new RankInfo();
r.rank = Read_Int32(buffer, ref pos);
r.preRank = Read_Int32(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.score = Read_Int32(buffer, ref pos);
return r;
}
public static RankBonus Read_RankBonus(byte[] buffer, ref int pos){
RankBonus r = new RankBonus();
r.index = Read_Int32(buffer, ref pos);
r.type = Read_Int32(buffer, ref pos);
r.minRank = Read_Int32(buffer, ref pos);
r.maxRank = Read_Int32(buffer, ref pos);
r.bonusID = Read_Int32(buffer, ref pos);
return r;
}
/// <summary>
/// The gift list sits between type and remainTime, so remainTime and money are read only after all
/// ChargeGiftInfo records.
/// </summary>
public static ChargeInfo Read_ChargeInfo(byte[] buffer, ref int pos){
ChargeInfo r = new ChargeInfo();
r.type = Read_Byte(buffer, ref pos);
short len2 = Read_Int16(buffer, ref pos);
r.gifts = new ChargeGiftInfo[len2]; 
for (int i2 = 0 ; i2 < len2 ; i2++)
r.gifts[i2] = Read_ChargeGiftInfo(buffer, ref pos);
r.remainTime = Read_Int32(buffer, ref pos);
r.money = Read_Int32(buffer, ref pos);
return r;
}
public static DoubleGemInfo Read_DoubleGemInfo(byte[] buffer, ref int pos){
DoubleGemInfo r = new DoubleGemInfo();
r.index = Read_Int32(buffer, ref pos);
r.value = Read_Int32(buffer, ref pos);
r.state = Read_Int32(buffer, ref pos);
return r;
}
/// <summary>
/// The record is only an Int16 count and that many ItemUnit entries, each an item id and an item
/// count.
/// </summary>
public static GiftPackInfo Read_GiftPackInfo(byte[] buffer, ref int pos){
GiftPackInfo r = new GiftPackInfo();
short len2 = Read_Int16(buffer, ref pos);
r.items = new ItemUnit[len2]; 
for (int i2 = 0 ; i2 < len2 ; i2++)
r.items[i2] = Read_ItemUnit(buffer, ref pos);
return r;
}
/// <summary>
/// Three Int32 fields come before the ItemUnit list here. GiftPackInfo, by contrast, starts with
/// the list.
/// </summary>
public static TimeLimitChargeInfo Read_TimeLimitChargeInfo(byte[] buffer, ref int pos){
TimeLimitChargeInfo r = new TimeLimitChargeInfo();
r.index = Read_Int32(buffer, ref pos);
r.credits = Read_Int32(buffer, ref pos);
r.giftPackID = Read_Int32(buffer, ref pos);
short len4 = Read_Int16(buffer, ref pos);
r.items = new ItemUnit[len4]; 
for (int i4 = 0 ; i4 < len4 ; i4++)
r.items[i4] = Read_ItemUnit(buffer, ref pos);
return r;
}
/// <summary>
/// Five byte fields sit between the two Int64 ids and the two trailing strings.
/// </summary>
public static MsgData Read_MsgData(byte[] buffer, ref int pos){
MsgData r = new MsgData();
r.id = Read_Int64(buffer, ref pos);
r.fromUserID = Read_Int64(buffer, ref pos);
r.type = Read_Byte(buffer, ref pos);
r.heroID = Read_Byte(buffer, ref pos);
r.faceID = Read_Byte(buffer, ref pos);
r.bestLevel = Read_Byte(buffer, ref pos);
r.bestMap = Read_Byte(buffer, ref pos);
r.fromName = Read_String(buffer, ref pos);
r.data = Read_String(buffer, ref pos);
return r;
}
/// <summary>
/// heroID and faceID are read as bytes here but as Int32 in Read_BlockData, so the two records have
/// different layouts on the wire.
/// </summary>
public static FrieldData Read_FrieldData(byte[] buffer, ref int pos){
FrieldData r = new FrieldData();
r.id = Read_Int64(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.heroID = Read_Byte(buffer, ref pos);
r.faceID = Read_Byte(buffer, ref pos);
r.bestLevel = Read_Byte(buffer, ref pos);
r.bestMap = Read_Byte(buffer, ref pos);
r.online = Read_Byte(buffer, ref pos);
r.msgCount = Read_Int16(buffer, ref pos);
r.playerFs = Read_Int32(buffer, ref pos);
return r;
}
public static BlockData Read_BlockData(byte[] buffer, ref int pos){
BlockData r = new BlockData();
r.id = Read_Int64(buffer, ref pos);
r.name = Read_String(buffer, ref pos);
r.heroID = Read_Int32(buffer, ref pos);
r.faceID = Read_Int32(buffer, ref pos);
return r;
}
/// <summary>
/// Two Int64 ids are followed by the message text as a string.
/// </summary>
public static dialogMsg Read_dialogMsg(byte[] buffer, ref int pos){
dialogMsg r = new dialogMsg();
r.id = Read_Int64(buffer, ref pos);
r.userId = Read_Int64(buffer, ref pos);
r.msg = Read_String(buffer, ref pos);
return r;
}
}
}
