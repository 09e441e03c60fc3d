using UnityEngine;

/// <summary>
/// One coin pack in the coin store; its buy button buys the pack through InAppHandler.
/// </summary>
public class InAppItemScript : MonoBehaviour {

	[SerializeField] TextMesh coinsText, priceText;
	[SerializeField] tk2dUIItem buyButton;

	string productId;

	void Start() {
		buyButton.OnClick += OnBuyPressed;
	}

	public void setItem(string id, int coins, string price) {
		productId = id;
		coinsText.text = coins.ToString();
		priceText.text = price;
	}

	void OnBuyPressed() {
		InAppHandler.BuyProduct(this, productId);
	}
}
