/// <summary>
/// Plain data holders: pet version numbers with a delete flag, and numeric payment result codes.
/// </summary>
public class PublicData
{
    public int serverPetVersion = 1;
    public int localPetVersion = 4;
    public bool isNeedDeletLocal = false;
}

public class PaymentResultCode
{
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;
}
