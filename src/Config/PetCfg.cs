/*
 * Holds one pet's static configuration, filled by Init and read afterwards through lookup helpers.
 * GetName wraps a localized text in a quality color tag, while the skill, skill icon and evolution
 * material accessors map a 1-based slot number onto the fixed named fields of the grouped structs.
 */
namespace Config
{
    public class PetCfg
    {
        public int id;
        public string name;
        public string icon;
        public byte type;
        public byte quality;
        public SPetAttr attrMax;

        public Message.SkinCostType tradeWay;
        public SPetEvoTarget evoTarget;
        public SPetEvoTarget evoRate;
        public SPetEvoMaterial evoMaterial;
        /// <summary>
        /// Pairs slot by slot with evoMaterial: material N here is the count for material N there,
        /// and GetMaterialIDAndCount reads both together.
        /// </summary>
        public SPetEvoMaterial evoMatCount;

        public short maxLvl;

        public SPetSkill skills;
        /// <summary>
        /// Parallel to skills, so GetSkillIcon slot N belongs to GetSkill slot N.
        /// </summary>
        public SPetSkill skillIcons;

        public void Init(int ID,string Name, string Icon,byte Type,byte Quality, 
            SPetAttr AttrMax, Message.SkinCostType TradeWay,
            SPetEvoTarget EvoTarget,SPetEvoTarget EvoRate, SPetEvoMaterial EvoMaterial,SPetEvoMaterial EvoMatCount,short maxLvl, 
            SPetSkill Skills, SPetSkill SkillIcons)

        {
            id = ID;
            name = Name;
            icon = Icon;
            type = Type;
            quality = Quality;
            attrMax = AttrMax;

            tradeWay = TradeWay;
            evoTarget = EvoTarget;
            evoRate = EvoRate;
            evoMaterial = EvoMaterial;
            evoMatCount = EvoMatCount;

            // The parameter shadows the field, so without this the assignment would hit the
            // parameter itself and the field would stay 0.
            this.maxLvl = maxLvl;

            skills = Skills;
            skillIcons = SkillIcons;
        }

        public string GetName()
        {
            string color = StorageItem.GetQualityColor(quality);
            // The text index is 885 + id - 1, so id 1 reads text 885 and id 3 reads 887; "[-]"
            // ends the color span opened before it.
            return "[" + color + "]" + StringImport.GetText(885 + id - 1) + "[-]";
        }

        public string GetSkill(int index)
        {
            // Only slots 1 to 4 are mapped; any other index, including 0, returns the literal
            // "empty".
            string name = "empty";
            if (index == 1)
            {
                name = skills.skill1;
            }
            else if (index == 2)
            {
                name = skills.skill2;
            }
            else if (index == 3)
            {
                name = skills.skill3;
            }
            else if (index == 4)
            {
                name = skills.skill4;
            }

            return name;
        }

        public string GetSkillIcon(int index)
        {
            // Same slot rule as GetSkill: indexes outside 1 to 4 yield "empty".
            string name = "empty";
            if (index == 1)
            {
                name = skillIcons.skill1;
            }
            else if (index == 2)
            {
                name = skillIcons.skill2;
            }
            else if (index == 3)
            {
                name = skillIcons.skill3;
            }
            else if (index == 4)
            {
                name = skillIcons.skill4;
            }

            return name;
        }

        public void GetMaterialIDAndCount(int index,ref int matID,ref int matCount)
        {
            // Indexes outside 1 to 5 match no case, so matID and matCount keep the values the
            // caller passed in.
            switch (index)
            {
                case 1: matID = evoMaterial.material1; matCount = evoMatCount.material1; break;
                case 2: matID = evoMaterial.material2; matCount = evoMatCount.material2; break;
                case 3: matID = evoMaterial.material3; matCount = evoMatCount.material3; break;
                case 4: matID = evoMaterial.material4; matCount = evoMatCount.material4; break;
                case 5: matID = evoMaterial.material5; matCount = evoMatCount.material5; break;
            }
        }
    }
}
