/// <summary>
/// Pairs an id with a per value, both set once by the constructor.
/// </summary>
public class ExpMsg
{
    public int mId;
    public int mPer;

    public ExpMsg(int id, int per)
    {
        this.mId = id;
        this.mPer = per;
    }
}
