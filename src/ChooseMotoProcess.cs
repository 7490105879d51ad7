using UnityEngine;

/// <summary>
/// One of the six bike buttons in the choose scene: an owned bike starts the run, an unowned one is
/// bought when the spending balance covers its price.
/// </summary>
public class ChooseMotoProcess : MonoBehaviour {

	public byte moto;
	public UILabel labelPrice;
	public UILabel labelBalance;

	// Bike 0 is owned from the start.
	private static int[] prices = new int[]{ 0, 1000, 2000, 3000, 4000, 5000 };

	void Start () {
		ShowLabels ();
	}

	void OnPress (bool isPressed) {
		// Acts on release, as ButtonOnclickProcess does.
		if (!isPressed) {
			if (GameData.buyXe [moto] == 1) {
				GameData.MOTO = moto;
				AutoFade.LoadLevel ("3-Play", 0.5f, 0.5f, Color.black);
			} else if (GameData.scoreToBuyItem >= prices [moto]) {
				GameData.scoreToBuyItem -= prices [moto];
				GameData.buyXe [moto] = 1;
				Profile.setInt ("BuyXe" + moto, 1);
				Profile.setInt ("ScoreToBuyItem", GameData.scoreToBuyItem);
				PlayerPrefs.Save ();
				ShowLabels ();
			}
		}
	}

	void ShowLabels () {
		labelBalance.text = GameData.scoreToBuyItem + "m";
		labelPrice.text = GameData.buyXe [moto] == 1 ? "" : prices [moto] + "m";
	}
}
