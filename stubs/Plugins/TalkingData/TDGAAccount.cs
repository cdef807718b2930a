// Stand-in for TalkingData analytics: TDGAAccount and AccountType (plain stand-in, not TalkingData's code; it sends nothing).
public enum AccountType
{
    REGISTERED
}

public class TDGAAccount
{
    private string mAccountId;
    private string mAccountName;
    private AccountType mAccountType;

    public static TDGAAccount SetAccount(string accountId)
    {
        TDGAAccount account = new TDGAAccount();
        account.mAccountId = accountId;
        return account;
    }

    public void SetAccountName(string accountName)
    {
        mAccountName = accountName;
    }

    public void SetAccountType(AccountType type)
    {
        mAccountType = type;
    }
}
