/// <summary>
/// Two static lookup tables: tagNames holds six tags, and dymDirs is indexed by pack number 0 to 2,
/// with each entry listing folder names.
/// </summary>
public class ObjectConfig
{
    //场景里预先摆放的对象(名字为 ID_xxx)所用的tag
    public static readonly string[] tagNames = { "Player", "Monster", "Pet", "Door", "BangBox", "Untagged" };

    //三个数据包各自包含的资源目录
    public static readonly string[][] dymDirs =
    {
        new string[] { "Player", "Pet", "Monster" },
        new string[] { "Effect", "Skill", "Buff", "Bonus", "Mode" },
        new string[] { "Sound", "Music", "Movie" },
    };
}
