/*
 * Data-only component holding an item's ID, name, icon, traits, owner, value, level and type.
 */
using UnityEngine;



public class ItemBasic : MonoBehaviour {
	public int ItemID;
	public string ItemName;
	public string ItemIcon;//物体图片
	public Character ItemCharacter;//物品特性
	public belong ItemBelong;//物品所属
	public int ItemCast;//物品价值
	public int useLevel;//出战等级
	public EItemType itemType;
}
