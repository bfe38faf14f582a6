/*
 * Holds shop figures in one lazily created shared instance and turns a box rating into a random
 * reward popup. SetRbtRatingBuyCount fills three string lists from server JSON, and the
 * Rebirth*Count methods read them back by rating. MaterialBoxOpen builds the result popup and asks
 * MaterialBuyResult for a rolled reward set. It opens the popup only when the popup's SetResult
 * accepts that set.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
///  인앱이랑 관련된 class!
/// </summary>
public class InAppData {

	static InAppData m_InAppData;

    //인앱에서 사용하는 자료들
    public List<string> rbtRatingPosition = new List<string>();
    public List<string> rbtRatingSton = new List<string>();
	public List<string> rbtRatingHSton = new List<string>();

    public int material_box_cnt = 5;
	
	public InAppData(){
	}

	//싱글톤
	public static InAppData GetInstance(){
		// The instance is created on the first call, and every later call returns the same object
		// with its lists.
		if (m_InAppData == null) {
			m_InAppData = new InAppData ();
		}
		return m_InAppData;
	}

	/// <summary>
	/// Each of the three fields is a comma-separated string whose parts are decoded one by one and
	/// appended. The lists are not cleared first, so a second call extends them, and index 0 still
	/// refers to the first set.
	/// </summary>
	public void SetRbtRatingBuyCount(JSONObject obj){
		string[] conv = obj ["rbt_buy_p"].Str.Split (',');
		for (int i=0; i<conv.Length; i++) {
            rbtRatingPosition.Add(GameDatabase.DecodeShakeString (conv[i]));
		}
		string[] conv2 = obj ["rbt_buy_s"].Str.Split (',');
		for (int i=0; i<conv2.Length; i++) {
            rbtRatingSton.Add(GameDatabase.DecodeShakeString(conv2[i]));
		}
		string[] conv3 = obj ["rbt_buy_hs"].Str.Split (',');
		for (int i=0; i<conv3.Length; i++) {
			rbtRatingHSton.Add (GameDatabase.DecodeShakeString (conv3 [i]));
		}
	}

	/// <summary>
	/// A rating at or past the list length falls back to entry 0; for example, with three entries,
	/// rt 5 reads index 0. A negative rating or an empty list throws, and a non-numeric entry makes
	/// int.Parse throw.
	/// </summary>
	public int RebirthRatingPotionCount(int rt){
		if (rt < rbtRatingPosition.Count) {
			return int.Parse (rbtRatingPosition[rt]);
		} else {
			return int.Parse (rbtRatingPosition[0]);
		}
	}

	public int RebirthRatingStonCount(int rt){
		if (rt < rbtRatingSton.Count) {
			return int.Parse (rbtRatingSton[rt]);
		} else {
			return int.Parse (rbtRatingSton[0]);
		}
	}

	public int RebirthRatingHStonCount(int rt){
		if (rt < rbtRatingHSton.Count) {
			return int.Parse (rbtRatingHSton [rt]);
		} else {
			return int.Parse (rbtRatingHSton [0]);
		}
	}


	//물약 구입에 사용하는 다이아몬드 함수
	public int MaterialBuyDiaCount(int _boxRating){
		// Ratings 0 to 4 each have their own encoded price, and any other rating uses the fallback
		// price below.
		switch(_boxRating) {
		case 0 : return int.Parse (GameDatabase.DecodeShakeString ("==QN"));
		case 1 : return int.Parse (GameDatabase.DecodeShakeString ("=ATM"));
		case 2 : return int.Parse (GameDatabase.DecodeShakeString ("=AjM"));
		case 3 : return int.Parse (GameDatabase.DecodeShakeString ("=AzM"));
		case 4 : return int.Parse (GameDatabase.DecodeShakeString ("=ATN"));
		}
		return int.Parse(GameDatabase.DecodeShakeString("==AM"));
	}
	//리턴은 리스트 2개. [결과리턴num값][갯수]1:1
	List<int>[] MaterialBuyResult(int _boxRating){
		// The result is two parallel lists: [0][i] is an item number and [1][i] is its count. An
		// unknown rating returns null instead, and that null is what MaterialBoxOpen passes to
		// SetResult.
		List<int>[] retunResult = new List<int>[2];
		//결과리턴값            [결과리턴num값] 
		List<int> numResult = new List<int> ();
		//갯수
		List<int> buyCount = new List<int> ();

		int[] typeP = new int[4] { 0, 1, 2, 3 };
		int[] typeS = new int[4] { 4, 5, 6, 7 };
		int[] typeHS = new int[4]{ 8, 9, 10, 11 };
		int[] typeML = new int[4]{ 12, 13, 14, 15 };
		int[] typeTiny = new int[5]{ 16, 17, 18, 19, 20 };

		// Random.Range on ints excludes the upper bound, so (18, 181) yields 18 to 180. Counts
		// grow with rating r: item 21 gets 18(r+1) to 180(r+1), the typeP pick gets 1250(r+1) and
		// the typeS pick gets 375r. For example, rating 2 gives typeP 3750, typeS 750, typeHS 65,
		// item 21 with 54 to 540 and item 22 with 12 to 120.
		switch(_boxRating) {
		case 0:
			numResult.Add (typeP [Random.Range (0, typeP.Length)]);	buyCount.Add (1250);
			numResult.Add (21);	buyCount.Add (Random.Range (18, 181));
			break;
		case 1:
			numResult.Add (typeP [Random.Range (0, typeP.Length)]);	buyCount.Add (2500);
			numResult.Add (typeS [Random.Range (0, typeS.Length)]);	buyCount.Add (375);
			numResult.Add (21);	buyCount.Add (Random.Range (36, 361));
			break;
		case 2:
			numResult.Add (typeP [Random.Range (0, typeP.Length)]);	buyCount.Add (3750);
			numResult.Add (typeS [Random.Range (0, typeS.Length)]);	buyCount.Add (750);
			numResult.Add (typeHS [Random.Range (0, typeHS.Length)]);	buyCount.Add (65);
			numResult.Add (21);	buyCount.Add (Random.Range (54, 541));
			numResult.Add (22);	buyCount.Add (Random.Range (12, 121));
			break;
		case 3:
			numResult.Add (typeP [Random.Range (0, typeP.Length)]);	buyCount.Add (5000);
			numResult.Add (typeS [Random.Range (0, typeS.Length)]);	buyCount.Add (1125);
			numResult.Add (typeHS [Random.Range (0, typeHS.Length)]);	buyCount.Add (130);
			numResult.Add (typeML [Random.Range (0, typeML.Length)]);	buyCount.Add (65);
			numResult.Add (21);	buyCount.Add (Random.Range (72, 721));
			numResult.Add (22);	buyCount.Add (Random.Range (24, 241));
			break;
		case 4:
			numResult.Add (typeP [Random.Range (0, typeP.Length)]);	buyCount.Add (6250);
			numResult.Add (typeS [Random.Range (0, typeS.Length)]);	buyCount.Add (1500);
			numResult.Add (typeHS [Random.Range (0, typeHS.Length)]);	buyCount.Add (195);
			numResult.Add (typeML [Random.Range (0, typeML.Length)]);	buyCount.Add (130);
			numResult.Add (typeTiny [Random.Range (0, typeTiny.Length)]);	buyCount.Add (60);
			numResult.Add (21);	buyCount.Add (Random.Range (90, 901));
			numResult.Add (22);	buyCount.Add (Random.Range (36, 361));
			numResult.Add (23);	buyCount.Add (Random.Range (6, 61));
			break;
		default: return null;
		}
		retunResult [0] = numResult;
		retunResult [1] = buyCount;

		return retunResult;
	}


	//물약상자 열기
	public void MaterialBoxOpen(int _boxRating, string type = "random"){
		// The popup is parented under the sword UI box and reset through PrefabCreatePRSDefalt
		// before SetResult fills it, and POPUP_OPEN runs only when SetResult returns true.
		GameObject pop = GameObject.Instantiate (GameDatabase.LoadResourcesPrefab ("popup_material_box_result")) as GameObject;
        pop.transform.parent = GameManager.swordUiBoxPnt.transform;
        GameManager.PrefabCreatePRSDefalt(pop);
        if (pop.GetComponent<MaterialBoxResult> ().SetResult (_boxRating, MaterialBuyResult (_boxRating), type))
		GameManager.gm.POPUP_OPEN(pop);
	}






}
