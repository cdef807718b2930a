/*
 * Holds one configuration entry: id, name, combat stats, weapon type, job, gold and gem costs,
 * background story and an ownership flag. The constructor calls init, which sets the numbers to 0,
 * the strings to empty and the flag to false. A new instance therefore never has null strings.
 */
using UnityEngine;

namespace TavernNameSpace
{
	/// <summary>
	/// 神兵的配置表
	/// </summary>
	public class HeroConfig
	{
		public int id;                      //神兵ID
		public string name;                 //名称
		
		public int attack;                  //攻击力
		public int defend;                  //防御力
		public int speed;                   //速度
		public int weaponType;              //武器类型(岩山,暗影,海洋)
		public int job;                     //职业
		
		public int goldcost;                //所需金币
		public int gemcost;                 //所需宝石
		
		public string backgroundStory;      //背景故事
		
		/// <summary>
		/// Starts false and is reset to false again by init.
		/// </summary>
		public bool isOwn = false;          //是否拥有
		
		
		public HeroConfig()
		{
			this.init();
		}
		
		/// <summary>
		/// 初始化设置
		/// </summary>
		void init()
		{
			this.id = 0;
			this.name = string.Empty;
			
			this.attack = 0;
			this.defend = 0;
			this.speed = 0;
			this.weaponType = 0;
			this.job = 0;
			
			this.goldcost = 0;
			this.gemcost = 0;
			
			this.backgroundStory = string.Empty;
			
			this.isOwn = false;
		}
		
	}
}
