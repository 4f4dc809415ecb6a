// Stand-in for the UM_ in-app purchase plug-in: there is no store, so every purchase finishes
// unsuccessful. Only tests set UM_InAppPurchaseManager.TestPurchasesSucceed to make purchases succeed.
using System;

public interface UM_InAppClient
{
    event Action<UM_PurchaseResult> OnPurchaseFinished;

    void Purchase(string productId);
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
    class StoreClient : UM_InAppClient
    {
        public event Action<UM_PurchaseResult> OnPurchaseFinished;

        public void Purchase(string productId)
        {
            var result = new UM_PurchaseResult { isSuccess = TestPurchasesSucceed, product = new UM_InAppProduct { id = productId } };
            OnPurchaseFinished?.Invoke(result);
        }
    }

    // Tests only: purchases succeed while this is true.
    public static bool TestPurchasesSucceed;

    public static UM_InAppClient Client { get; } = new StoreClient();
}
