/*
 * Lets the player pick a team of up to four heroes and two pets for a rush battle, and keeps the
 * picks in a six-slot int array. Start fills the pet list, loads the saved team from PlayerPrefs
 * and draws each slot. Clicking a slot opens the hero or pet chooser, and choosing an entry writes
 * that slot. goBattle sends the team to the server, and OnDestroy saves it only if a pick was
 * made.
 */
using UnityEngine;
using System.Collections;

public class RushGameUI : MonoBehaviour {

	const int MAX_HERO = 4;
	const int MAX_PET = 2;
	
	/// <summary>
	/// Set to the slot 0 hero id each time goBattle passes its check and sends a team.
	/// </summary>
	public static int rushHeroId;
	

	/// <summary>
	/// Set by OnSelectData, so OnDestroy writes PlayerPrefs only after the team was edited.
	/// </summary>
	bool mChanged = false;
	/// <summary>
	/// Pet slots index into this list by 1-based position, so the list order links loading,
	/// picking, showing and saving.
	/// </summary>
	ArrayList petList = new ArrayList();
	/// <summary>
	/// Slots 0-3 hold hero ids and slots 4-5 hold 1-based positions in petList; 0 means empty.
	/// </summary>
	int[] ids;
	GameObject[] members;
	GameObject herosUI;
	GameObject petsUI;
	/// <summary>
	/// Slot that the next OnSelectData writes, set by OnClickSelect.
	/// </summary>
	int mSelectId;

	void OnDestroy()
	{
		if (mChanged)
		{
			SaveTeam();
		}
	}

	/// <summary>
	/// Writes a comma-separated line with hero slots as stored and pet slots turned from list
	/// positions into pet ids; e.g. ids {3,0,5,0,2,0} with petList[1].id 12 gives "3,0,5,0,12,0".
	/// </summary>
	void SaveTeam()
	{
		string saveStr = string.Empty + ids[0];
		for (int i = 1; i < ids.Length; ++i)
		{
			if (ids[i] == 0)
			{
				saveStr += "," + ids[i];
			}
			else if (i < 4)
			{
				saveStr += "," + ids[i];
			}
			else
			{
				Config.PlayerPet pet = (Config.PlayerPet)petList[ids[i]-1];
				saveStr += "," + pet.id;
			}
		}
		PlayerPrefs.SetString("rushTeam", saveStr);
	}

	void LoadTeam()
	{
		if (!PlayerPrefs.HasKey("rushTeam"))
			return;
		string saveStr = PlayerPrefs.GetString("rushTeam");
		if (saveStr == null)
			return;
		if (saveStr == string.Empty)
			return;

		// Pet slots in the saved line hold pet ids, and each is mapped back to its position in the
		// current petList; a pet not found in the list leaves its slot at 0.
		string[] splitTeam = saveStr.Split(new char[] { ',' });
		for (int i = 0; i < splitTeam.Length; ++i)
		{
			ids[i] = System.Convert.ToInt32(splitTeam[i]);
			if (ids[i] == 0)
				continue;

			if (i < 4)
				continue;

			int petId = ids[i];
			ids[i] = 0;

			//获得武将后，本地化参战武将后没有改参战武将的服务器数据
			for (int j = 0; j < petList.Count; j++)
			{
				Config.PlayerPet pet = (Config.PlayerPet)petList[j];
				if (pet.id == petId)
				{
					ids[i] = j + 1;
					break;
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		
		// petList must be filled and ids allocated before LoadTeam, which writes ids and looks
		// pets up in the list.
		Config.PlayerPetManager.Instance().getDisplayPetList(ref petList);
		
		ids = new int[MAX_HERO + MAX_PET];
		LoadTeam();
		
		members = new GameObject[ids.Length];
		for (int i = 0; i < (MAX_HERO + MAX_PET); ++i)
		{
			// Slot i maps to the child Member(i+1).
			members[i] = transform.FindChild( "TeamSetting/TeamMember/MemberGrid/Member" + (i+1) ).gameObject;
			SetIcon(i);
		}
		
		K17Tools.AddMessage(transform, "TeamSetting/BtnStart", "goBattle");

	}
	
	void goBattle()
	{
		if (UIGuideMgr.s_guideUI != null)
		{
			UIGuideMgr.s_guideUI.MoveNextStep();
		}
		
		// A team needs a hero in the first slot, otherwise an error note is shown and nothing is
		// sent.
		if ( ids[0] == 0 )
		{
			Message.Client.ErrorNote("HeadNeed");
			return;
		}


		rushHeroId = ids[0];

		System.Collections.Generic.List<int> herosId = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> petsId = new System.Collections.Generic.List<int>();
		
		// Empty slots are skipped, so heroes in slots 0 and 2 send two ids in slot order.
		for (int i = 0; i < MAX_HERO; ++i)
		{
			if ( ids[i] != 0 ) {
				herosId.Add ( ids[i] );
			}
		}
		
		for (int i = 0; i < MAX_PET; ++i)
		{
			if ( ids[i+MAX_HERO] != 0 ) {
				int petPosId = ids[i + MAX_HERO];
				// Pet slots store 1-based positions, so position 2 reads petList[1] and that pet's
				// id is sent.
				Config.PlayerPet pet_ = (Config.PlayerPet) petList[petPosId-1] ;
				petsId.Add ( pet_.id  );
			}
		}

		Message.Server.StartRushGame(herosId.ToArray(), petsId.ToArray());
	}


	/// <summary>
	/// Empty slots get a placeholder image; slots from MAX_HERO on are pet slots and take their
	/// sprite from the pet's config.
	/// </summary>
	void SetIcon(int n)
	{
		if ( ids[n] == 0)
		{
			if (n >= MAX_HERO)
			{
				K17Tools.SetSprite( members[n].transform, "Icon", "Nopet", 1 );
			}
			else
			{
				Message.Net.SetChildDataImage( members[n], "Icon", "NoHero" );
			}
		}
		else if (n >= MAX_HERO)
		{
			K17Tools.SetSprite( members[n].transform, "Icon", GetPetIcon(ids[n]), 1 );
		}
		else
		{
			Message.Net.SetChildDataImage( members[n], "Icon", GetHeroIcon(ids[n]) );
		}
	}

	string GetHeroIcon(int n)
	{
		// Hero 3 gives "hskin3_1".
		return "hskin" + n + "_1";
	}

	/// <summary>
	/// n is a 1-based petList position; without a config entry the name falls back to "picon" plus
	/// the pet's petID.
	/// </summary>
	string GetPetIcon(int n)
	{
		Config.PlayerPet pet = (Config.PlayerPet)petList[n-1];
		
		Config.PetCfg cfg = Config.PetSysMgr.Instance().GetPetCfg(pet.petID);
		if (cfg != null)
		{
			return cfg.icon;
		}
		
		return "picon" + pet.petID;
	}


	int GetPetLevel(int n)
	{
		Config.PlayerPet pet = (Config.PlayerPet)petList[n-1];
		return pet.level;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void ShowHeros()
	{
		GameObject mem = null;
		bool create = false;
		// The chooser is looked up once; create marks that first build, when the empty entry gets
		// its handler and the grid is laid out.
		if (herosUI == null)
		{
			herosUI = GameObject.Find("HeroChooseBox");
			create = true;
		}

		int count = Config.HeroCfg.Instance().getHeroCount();
		// Member1 is the empty choice with data 0, so owned heroes fill Member2 onward in hero
		// index order.
		int n = 2;

		Transform child = herosUI.transform.FindChild( "HeroGrid/Member1" );
		mem = child.gameObject;
		if (create)
		{
			K17Tools.AddIndexMessage(gameObject, mem, "OnSelectData", 0);
			Message.Net.SetChildDataImage( mem, "Icon", "NoHero" );
			Message.Net.SetChildData( mem, "Label", "Empty" );
		}

		for (int i = 1; i <= count; ++i)
		{
			Config.Hero hero = Config.HeroCfg.Instance().getHero(i);
			if (hero == null)
				continue;
			
			if ( hero.isOwn )
			{
				child = herosUI.transform.FindChild( "HeroGrid/Member" + n );
				if ( child )
				{
					mem = child.gameObject;
				}
				else
				{
					// When the grid has too few entries, the last filled entry is cloned and its
					// OnMessage id is set to the hero index, the value a hero slot stores.
					GameObject prot = mem;
					mem = Instantiate( mem ) as GameObject;
					mem.transform.parent = prot.transform.parent;
					mem.transform.localScale = Vector3.one;
					mem.transform.localPosition = prot.transform.localPosition;
					mem.name = "Member" + n;
					
					OnMessage onMsg = mem.GetComponent<OnMessage>();
					onMsg.id = i;
				}
				
				Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(hero.id);

				Message.Net.SetChildDataImage( mem, "Icon", GetHeroIcon(i) );
				Message.Net.SetChildData( mem, "Label", "Lv."+playerHero.level );
				
				++n;
			}
		}
		
		if (create)
		{
			mem = herosUI.transform.FindChild("HeroGrid").gameObject;
			UIGrid grid = mem.GetComponent<UIGrid>();
			grid.Reposition();
		}
	}
	
	void ShowPets()
	{
		GameObject pet = null;
		bool create = false;
		if (petsUI == null)
		{
			petsUI = GameObject.Find ("PetChooseBox");
			create = true;
		}

		// Pet1 is the empty choice with data 0; the pet at position i sits in Pet(i+1).
		Transform child = petsUI.transform.FindChild("PetGrid/Pet1");
		pet = child.gameObject;
		K17Tools.AddIndexMessage(gameObject, pet, "OnSelectData", 0);
		Message.Net.SetChildData(pet, "Label", "Empty");
		K17Tools.SetSprite( pet.transform, "Icon", "Nopet", 1 );

		for (int i = 1; i <= petList.Count; ++i)
		{
			child = petsUI.transform.FindChild( "PetGrid/Pet" + (i+1) );
			if ( child )
			{
				pet = child.gameObject;
			}
			else
			{
				// Clones carry the 1-based pet position as their id, the same value pet slots in
				// ids hold; only newly cloned entries get their level and icon set here.
				GameObject prot = pet;
				pet = Instantiate( prot ) as GameObject;
				pet.transform.parent = prot.transform.parent;
				pet.transform.localScale = Vector3.one;
				pet.transform.localPosition = Vector3.zero;
				pet.name = "Pet" + (i+1);
				
				OnMessage onMsg = pet.GetComponent<OnMessage>();
				onMsg.id = i;

				Message.Net.SetChildData(pet, "Label", "Lv." + GetPetLevel(i));
				K17Tools.SetSprite( pet.transform, "Icon", GetPetIcon(i), 1 );
			}
		}
		
		if (create)
		{
			pet = petsUI.transform.FindChild("PetGrid").gameObject;
			UIGrid grid = pet.GetComponent<UIGrid>();
			grid.Reposition();
		}
	}

	
	/// <summary>
	/// Slots below MAX_HERO open the hero chooser, the rest the pet chooser.
	/// </summary>
	void OnClickSelect(int id)
	{
		if (UIGuideMgr.s_guideUI != null)
		{
			UIGuideMgr.s_guideUI.MoveNextStep();
		}
		
		mSelectId = id;
		if (id < MAX_HERO)
		{
			ShowHeros();
		}
		else
		{
			ShowPets();
		}
	}
	
	void OnSelectData(int data)
	{
		if (UIGuideMgr.s_guideUI != null)
		{
			UIGuideMgr.s_guideUI.MoveNextStep();
		}
		
		// Only the group of the selected slot is searched, heroes 0-3 or pets 4-5.
		int beginIndex = 0;
		int endIndex = MAX_HERO;
		if (mSelectId >= 4)
		{
			beginIndex = MAX_HERO;
			endIndex = MAX_HERO + MAX_PET;
		}
		
		// Clears any slot of the group already holding the picked value, so one hero or pet does
		// not fill two slots; e.g. slot 2 holds hero 5 and hero 5 is picked for slot 0: slot 2
		// becomes 0 and slot 0 becomes 5.
		for (int i = beginIndex; i < endIndex; ++i)
		{
			if ( ids[i] == data )
			{
				ids[i] = 0;
				SetIcon(i);
			}
		}
		
		ids[mSelectId] = data;
		SetIcon(mSelectId);
		
		mChanged = true;
	}
}
