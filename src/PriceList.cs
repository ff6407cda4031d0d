/// <summary>
/// One store product's localized price, as IAPManager keeps them by product id.
/// </summary>
[System.Serializable]
public class PriceList {
	public string id;
	public string price;
}
