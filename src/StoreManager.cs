/// <summary>
/// In-app purchases through the store's billing; every answer goes to
/// GameManager.PurchaseProductResult.
/// </summary>
public class StoreManager
{
	public void PurchasePackage (string package)
	{
		Billing.Purchase (package, OnPurchaseResult);
	}

	public void RestoreCompletedTransactions ()
	{
		Billing.Restore (OnPurchaseResult);
	}

	void OnPurchaseResult (string package, bool result)
	{
		SingeltonBase<GameManager>.Instance.PurchaseProductResult (package, result);
	}
}
