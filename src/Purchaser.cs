/*
 * Starts store purchases by index. When the store reports payment, it updates the shop, adds to
 * the paid-diamond total, restarts two bonus timers, and writes a numbered purchase log to
 * PlayerPrefs. productInfo uses the same indices as the shop's list.
 */
using UnityEngine;
using Billing;

// アイテム購入(IAPManager)
public class Purchaser : MonoBehaviour {

	[System.Serializable]
	public class ProductInfo {
		public string productId;
		public string price;		// 表示価格
		public int diamondNum;		// 有料ダイヤ
	}
	public ProductInfo[] productInfo;	// ShopManager.shopInfoの番号順
	int sumDia;		// 有料ダイヤ Save

	public string GetMoneyNum(int index){
		return productInfo [index].price;
	}

	public void BuyConsumable(int index){
		Store.Purchase (productInfo [index].productId, isPaid => {
			if (isPaid) {
				OnPurchase (index);
			}
		});
	}

	// 購入完了
	void OnPurchase(int index){
		ScriptManager.shopManagerScript.OnIsBuy (index);
		sumDia += productInfo [index].diamondNum;
		ExecManager strExec = GameObject.Find ("ShopOmakeStrExecManager").GetComponent<ExecManager> ();
		ExecManager speedExec = GameObject.Find ("ShopOmakeSpeedExecManager").GetComponent<ExecManager> ();
		// The timers start before the log is written, so strExec.GetTime returns the new duration
		// used for the bonus end time below.
		strExec.StartExec (0);
		speedExec.StartExec (0);
		string goodsName = ScriptManager.shopManagerScript.GetGoodsName (index);
		// A missing count reads as 0, so the first entries are buyLog0 and IAPTerm0; the count
		// goes up only after both are written.
		int logNum = PlayerPrefs.GetInt ("buyLogNum");
		PlayerPrefs.SetString ("buyLog" + logNum, System.DateTime.Now.ToString ("yyyy/MM/dd HH:mm") + " " + goodsName + " " + GetMoneyNum (index));
		PlayerPrefs.SetString ("IAPTerm" + logNum, " おまけ期限:" + System.DateTime.Now.AddSeconds (strExec.GetTime ()).ToString ("yyyy/MM/dd HH:mm"));
		PlayerPrefs.SetInt ("buyLogNum", logNum + 1);
		ScriptManager.logManagerScript.CreateInformation (goodsName + "を購入しました", LogManager.LOG_COLOR.GREEN);
	}

	public int GetSumDia(){
		return sumDia;
	}

	// 有料ダイヤを増減(マイナスで消費)
	public void SubDia(int addNum){
		sumDia += addNum;
	}

	public void Save(){
		PlayerPrefs.SetInt ("sumDia", sumDia);
	}

	public void Load(){
		sumDia = PlayerPrefs.GetInt ("sumDia");
	}
}
