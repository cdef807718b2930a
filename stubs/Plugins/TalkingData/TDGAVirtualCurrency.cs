// Stand-in for TalkingData analytics: TDGAVirtualCurrency (plain stand-in, not TalkingData's code; it sends nothing).
public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
    }

    public static void OnChargeSuccess(string orderId)
    {
    }
}
