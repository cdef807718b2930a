/*
 * Shows short slide-in notices, for a bonus item or for a player appearing or leaving, stacked in
 * up to three rows under the top anchor. ShowHit instantiates the notice prefab, places it in the
 * first row no tracked notice occupies, fills its icon and label by type and records it in gObjs.
 * Each notice destroys itself 5 seconds after its first Update, and its OnDestroy removes it from
 * gObjs, which frees its row.
 */
using UnityEngine;

public class BonusHint : MonoBehaviour {

    /// <summary>
    /// Row heights in local units below the anchor, tried from top to bottom.
    /// </summary>
    private static float[] TOPs = new float[] { -90, -190, -290};
    public static System.Collections.Generic.List<GameObject> gObjs = new System.Collections.Generic.List<GameObject>();
    static public void ShowHit(int id, ShowHitType type, string name)
    {
        // At most two older notices are kept before adding one, so the list never exceeds three;
        // dropped entries are only forgotten, not destroyed, so their row counts as free.
        while (gObjs.Count >= 3)
            gObjs.RemoveAt(0);

        float top = 0;
        // A row is taken when a tracked notice sits within 1 unit of its height; with at most two
        // tracked notices and rows 100 units apart, one row is always found free.
        for (int i = 0; i < TOPs.Length; i++)
        {
            bool b = false;
            for (int j = 0; j < gObjs.Count; j++)
            {
                float dif = gObjs[j].transform.localPosition.y - TOPs[i];
                if (dif < 1 && dif > -1)
                {
                    b = true;
                    break;
                }
            }
            if (!b)
            {
                top = TOPs[i];
                break;
            }
        }

        GameObject OBj = (GameObject)GameObject.Instantiate(K17Tools.Load("UIRes/Game/BonusHint", typeof(GameObject)));
        GameObject pos = GameObject.Find("Anchor-Top/offset") as GameObject;
        OBj.transform.parent = pos.transform;
        OBj.transform.localScale = Vector3.one;
        // x is fixed at -300 and y is the chosen row, e.g. -190 when only the top row is taken.
        OBj.transform.localPosition = Vector3.zero + new Vector3(-300, top, 0);
        UILabel useLabel = OBj.transform.FindChild("Label").gameObject.GetComponent("UILabel") as UILabel;
        UISprite useSprite = OBj.transform.FindChild("Icon").gameObject.GetComponent("UISprite") as UISprite;
        if (useSprite != null && useLabel != null)
        {
            switch(type)
            {
                case ShowHitType.Bonus:
                    {
                        Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(id);
                        if (item != null)
                        {
                            K17Tools.SetSprite(OBj.transform, "Icon", item.icon, 1);
                            useLabel.text = Config.StringImport.GetText(663) + item.GetName();
                        }
                    }
                    break;
                case ShowHitType.PlayerAppear:
                    {
                        // id packs two values split by 256: 515 gives 2 (id / 256) and 3 (id %
                        // 256) for GetSkinIcon.
                        K17Tools.SetSprite(OBj.transform, "Icon", Config.PlayerHero.GetSkinIcon(id / 256, id % 256), 1);
                        useLabel.text = name + " " + Config.StringImport.GetText(258);
                    }
                    break;
                case ShowHitType.PlayerDisappear:
                    {
                        K17Tools.SetSprite(OBj.transform, "Icon", Config.PlayerHero.GetSkinIcon(id / 256, id % 256), 1);
                        useLabel.text = name + " " + Config.StringImport.GetText(259);
                    }
                    break;
            }
        }
      
        // Slides the notice in over 2 seconds from the point 300 units to its left in its own
        // space.
        iTween.MoveFrom(OBj, OBj.transform.TransformPoint(new Vector3(-300, 0, 0)), 2);
        gObjs.Add(OBj);
    }


    private float time = 0;

	void Start () {
	
	}
	
	void Update () {
        time += Time.deltaTime;
        if (time > 5)
        {
            Destroy(this.gameObject);
        }
	}

    /// <summary>
    /// Frees this notice's row; if ShowHit already dropped it from the list, Remove simply finds
    /// nothing.
    /// </summary>
    void OnDestroy()
    {
        gObjs.Remove(this.gameObject);
    }
}
