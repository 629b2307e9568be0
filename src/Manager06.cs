/*
 * Runs one escape stage on top of GameManager. Gimmic maps the name of each tapped top-screen
 * object to a screen move, a shelf toggle or an item step. The item steps are chained by enabling
 * colliders, so each object becomes tappable only after the step before it. Each animation
 * coroutine hides the tool UI and enters event mode, then restores both when it ends. A
 * finger-swap puzzle opens the key and a code panel reaches OpenLockDoor, which sets clearcnt to 1
 * so that the next back press runs StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager06 : GameManager {
	[Header("St06変数")]
	[SerializeField] St06Obj st06 = null;
	[SerializeField] St06UpObj st06up = null;
	[SerializeField] St06ColObj st06col = null;
	[SerializeField] St06TweenObj st06tween = null;

	/// <summary>
	/// Progress marker: UseRing sets it to 1 and OpenLockKey sets it to 2.
	/// </summary>
	int use_finger = -1;

	/// <summary>
	/// While no finger is selected, finger_num and sprite_num are both -1. The first tap in
	/// ChangeFinger sets them, and the second tap or a back press resets them.
	/// </summary>
	int finger_num = -1;
	int sprite_num = -1;

	//クリア条件 クリアカウント
	int clearcnt = 0;
	//肉の場所を格納している変数 0通常状態 1左上に動かす 2右上に動かす
	int meat_move = 0;

	/// <summary>
	/// Compared with the current finger sprite indices joined as text. For example, fingers showing
	/// 2, 0 and 1 give "201". Its value comes from the Inspector.
	/// </summary>
	public string
		finger_answer;

	//以下ゲーム進行用に共通で使える関数群

	protected override IEnumerator Start() {

		// The base setup has to finish before the UI members below are touched.
		yield return StartCoroutine(base.Start());

		//常設UI設定
		ui.tool.move.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);

		yield return new WaitForSeconds(0.01f);
		//音楽切り替え、演出、ステージ独特の演出

		AudioController.PlayMusic("bgm");
		UpscreenShow("Up_Text", "upscreen", false);
		TextShow("ステージ06開始時のセリフ");
	}

	protected override void StageUpdate() {
		
	}

	public override void LocationEvent(int screen_num) {
		//画面移動時のみに使いたい関数
		base.LocationEvent(screen_num);

	}

	//表示しているテキスト下についてるボタンを押した時に持つ処理
	public override void TapBtnAction(string text_gimmic = "") {
		base.TapBtnAction(text_gimmic);
	}

	//バックボタン裏
	public override void BackBtnAction() {
		base.BackBtnAction();

		// Only OpenLockDoor raises clearcnt to 1, so this runs once after the door opens. Raising
		// it to 2 stops StageClear from starting a second time.
		if(clearcnt == 1) {
			clearcnt++;
			UpscreenClose();
			StartCoroutine(StageClear());
		}

		//選択中の指を元に戻す

		if(sprite_num != -1) {
			// Whenever sprite_num is not -1, finger_num is also set, so this restores the colour
			// and tap of the half-selected finger.
			st06up.st06_finger[finger_num].GetComponent<SpriteRenderer>().color = Color.white;
			st06up.st06_finger[finger_num].GetComponent<Collider>().enabled = true;

			sprite_num = -1;
			finger_num = -1;
		}


		//棚の２段目を下まで開けてる時は閉じる
		if (st06up.scr04_shelftop_open[0].activeSelf) {
			// Passing sound false keeps the back press silent.
			Scr04_Shelf_Open(0, false, false);

		}
	}

	//ギミック発動用の処理=><=脱出ゲームの核になる処理

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {

		base.Gimmic(obj3d, obj2d);

		//上画面ギミック
		string top = string.Empty;
		//下画面ギミック
		string item = string.Empty;

		//上画面タップ時の処理

		if (obj3d != null) {
			top = obj3d.name;
			// Cases match GameObject names exactly, and a name with no case does nothing here.
			switch (top) {

				//画面移動
				case "Scr00Stair":

					OnScrTapMove(1);

					break;

				case "Scr00Bedroom":

					OnScrTapMove(3);

					break;

				case "Scr01_Foodroom":

					OnScrTapMove(4);

					break;

				case "Scr01_Kitchen":

					OnScrTapMove(5);

					break;

				case "Scr01_Freeze":

					OnScrTapMove(2);

					break;

				case "Scr06_Exit":

					OnScrTapMove(7);

					break;

				case "Scr04_Corridor":

					OnScrTapMove(1);

					break;

				case "Scr05_Corridor":

					OnScrTapMove(1);

					break;

				case "Scr05_Dining":

					OnScrTapMove(6);

					break;

				//棚
				case "scr04_shelftop_open":

					// In Scr04_Shelf_Open, true shows element 0 and hides element 1. Both close
					// cases clear the text box first.
					Scr04_Shelf_Open(0, false, true);

					break;

				case "scr04_shelftop_close":

					TextClose();
					Scr04_Shelf_Open(0, true, true);

					break;

				case "scr04_shelfbtm_open":

					Scr04_Shelf_Open(1, false, true);

					break;

				case "scr04_shelfbtm_close":

					TextClose();
					Scr04_Shelf_Open(1, true, true);

					break;

				//鉤
				case "St06_Fook":

					GetHook();

					break;

				//指輪
				case "St06_Ring":

					UseHook();

					break;

				//指輪
				case "St06_Use_Ring":

					UseRing();

					break;

				//鍵
				case "St06_Key":

					GetKey();

					break;

				//鍵を使用
				case "St06_Lock":

					//鍵があるなら 場所一箇所
					UseKey();

					break;

				//洗剤
				case "St06_Detergent":

					GetDetergent();

					break;

				//汚れ
				case "St06_Dirt":

					UseDetergent();

					break;


				//肉
				case "scr04_pork":

					// The argument is the index into st06_meat_move, and MeatMove uses it to
					// decide where the last piece moves.
					StartCoroutine(MeatMove(0));

					break;
				//鶏肉
				case "scr04_chicken":

					StartCoroutine(MeatMove(1));

					break;
				//牛
				case "scr04_meat":

					StartCoroutine(MeatMove(2));

					break;



			}
		}

		//下画面タップ時の処理

		if (obj2d != null) {
			item = obj2d.name;
		}

	}

	#region 使用する拡張メソッド群

	/// <summary>
	/// meat_move holds 0 before any tap, 1 after index 0, 2 after index 1 and 3 once index 2 has a
	/// target. Tapping 0 and then 2 sends piece 2 to x -1.38, and tapping 1 and then 2 sends it to
	/// x 1.38. If index 2 is tapped while meat_move is still 0, it plays with its existing target.
	/// </summary>
	IEnumerator MeatMove(int meat_num) {

		//肉の処理をチェック
		//0か1が先に使われていたら動き出す

		if (meat_num == 0) {
			//ポークは肉と鶏肉の状態を確認
			if (meat_move != 3) {
				meat_move = 1;
				st06up.st06_meat_move[2].GetComponent<Collider>().enabled = true;
			}
		}

		else if (meat_num == 1) {
			//ポークは肉と鶏肉の状態を確認
			if (meat_move != 3) {
				meat_move = 2;
				st06up.st06_meat_move[2].GetComponent<Collider>().enabled = true;
			}
		}

		else if(meat_num == 2) {
			//0に先に使われていたら左に行く
			if (meat_move == 1) {
				st06up.st06_meat_move[2].to = new Vector3(-1.38f, 0.92f, -0.01f);
				meat_move = 3;
			}
			else if (meat_move == 2) {
				st06up.st06_meat_move[2].to = new Vector3(1.38f, 0.92f, -0.01f);
				meat_move = 3;
			}

		}


		EventMode(true);
		ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		
		// The tapped piece loses its collider so it can't be replayed, and the UI comes back 0.1 s
		// after the tween's duration.
		st06up.st06_meat_move[meat_num].PlayForward();
		st06up.st06_meat_move[meat_num].GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(st06up.st06_meat_move[meat_num].duration + 0.1f);
		EventMode(false);
		ui.tool.obj.SetActive(true);

		//フックが出るようにする
		if(meat_num == 2) {
			// The hook becomes tappable only after piece 2 has finished moving.
			st06up.st06_fook.GetComponent<Collider>().enabled = true;
		}
	}

	//鉤は使用できないのでテキストのみ
	public void GetHook() {
		st06up.st06_fook.SetActive(false);
		ItemGet("item_6_hook_2",false,true);
		UpscreenClose();
		UpscreenShow("item_6_hook_2", "item", false);
		TextShow("アイテムゲット時St06");
	}


	//アイテムに鉤の画像が無い＆使うのは上部なので使用処理はこちらで持たせる
	public void UseHook() {
	
		// The hook is consumed and the ring is picked up in its place. Without the hook, nothing
		// happens.
		if (item.item_state.Contains("item_6_hook_2")) {
			ItemUse("item_6_hook_2");
			st06up.st06_ring.SetActive(false);

			ItemGet("item_6_ring_2", false, true);
			UpscreenClose();
			UpscreenShow("item_6_ring_2", "item", false);
			TextShow("アイテムゲット時St06",2);
		}
		else {
			//通常のテキストを仮
		}


	}

	//ハンドボタンを押した時
	public void OnHandSt06() {

		//上のstハンドは指輪の回収状態で挙動が変わるのでこれだけは使用者側が動きを作る
		//回収後
		if (st06up.st06_use_ring.activeSelf) {
			// UseRing deactivates st06_use_ring, so this line shows only before the ring has been
			// placed.
			TextShow("共通セリフ2", 22);

		}
		else {
			TextShow("ステージ06セリフ", 6);
		}

		
	}

	//指輪を使用する時
	public void UseRing() {
		//共通処理
		if (item.item_state.Contains("item_6_ring_2")) {
			// Placing the ring shows the first finger and its dummy and makes every finger
			// tappable for the swap puzzle.
			use_finger = 1;

			ItemUse("item_6_ring_2");
			st06up.st06_use_ring.SetActive(false);
			//スプライトの指を出してタップできるようにする
			st06.st06_finger_dummy[0].gameObject.SetActive(true);
			st06up.st06_finger[0].gameObject.SetActive(true);
			//クリックイベントON

			for(int i=0;i< st06up.st06_finger.Length; i++) {
				st06up.st06_finger[i].GetComponent<Collider>().enabled = true;

			}


			TextShow("ステージ06セリフ",4);

		}
		else {
			//通常のテキストを仮
		}
	}

	//鍵を開けて取る
	IEnumerator OpenLockKey() {
		// Starts once the finger order is correct. After the key slides out, its collider turns on
		// so that a second tap on St06_Key reaches GetKey.
		use_finger = 2;
		ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);

		yield return new WaitForSeconds(1);
		AudioController.Play("input_key");
		st06up.st06_key.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(1);

		EventMode(false);
		ui.tool.obj.SetActive(true);
		//もう一回タップする
		st06up.st06_key.GetComponent<Collider>().enabled = true;

	}

	//鍵取得時
	public void GetKey() {
		//下に回収できるようにする 中身の鍵をアイテムに追加
		st06.st06_key_dummy.SetActive(false);
		// The key is hidden in both the dummy layer and the top screen before it is added as an
		// item.
		st06up.st06_key.SetActive(false);
		//アイテムを取得
		ItemGet("item_6_key", false, true);
		//テキストを表示
		UpscreenClose();
		UpscreenShow("item_6_key", "item", false);
		TextShow("アイテムゲット時St06",4);
	}

	//棚を開く

	public void Scr04_Shelf_Open(int num, bool open, bool sound = true) {
		//音だすかどうか
		if (sound) {
			AudioController.Play("comm_drawer_01");
		}

		//上のやつ
		if (num == 0) {
			st06up.scr04_shelftop_open[0].SetActive(open);
			st06up.scr04_shelftop_open[1].SetActive(!open);
		}

		else if(num == 1) {
			//下のやつ

		}
	}


	//鍵使用時

	public void UseKey() {
		//共通処理
		if (item.item_state.Contains("item_6_key")) {
			// The key is used up before the unlock animation starts.
			ItemUse("item_6_key");

			StartCoroutine(OpenLockDrawer());
		}
		else {
			//通常のテキストを仮
		}
	}

	//鍵があいて鍵がある時は回収できるコルーチン

	IEnumerator OpenLockDrawer() {
		ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("input_key");
		yield return new WaitForSeconds(1f);
		EventMode(false);
		ui.tool.obj.SetActive(true);
		//ロック消す
		st06up.st06_lock.SetActive(false);
		//コライダーオンにする
		st06up.scr04_shelftop_open[1].GetComponent<Collider>().enabled = true;

		// About 1.5 s after starting, the lock object is gone and element 1 of the top shelf can
		// be tapped.
		TextShow("共通セリフ");

	}

	//洗剤を取得
	public void GetDetergent() {
		//洗剤を画面から消す
		//アイテムを取得
		st06up.st06_detergent.SetActive(false);
		ItemGet("item_6_detergent", false, true);
		//テキストを表示
		UpscreenClose();
		UpscreenShow("item_6_detergent", "item", false);
		TextShow("アイテムゲット時St06",6);
	}

	//アイテム使用時
	public void UseDetergent() {
		//共通処理
		if (item.item_state.Contains("item_6_detergent_u")) {
			AudioController.Play("st_6_wash");
			ItemUse("item_6_detergent");
			StartCoroutine(CleanDirt());
		}
		else {
			//通常のテキストを仮
		}
	}


	//汚れを消すコルーチン
	IEnumerator CleanDirt() {
		ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		// The fade is given a fixed 2 s. Afterwards the dirt is removed and the input object's
		// collider is enabled, which gives access to the code panel.
		st06up.st06_dirt.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2f);

		EventMode(false);
		ui.tool.obj.SetActive(true);
		TextShow("ステージ06セリフ",2);
		//コライダーをオンにする
		st06up.st06_dirt.SetActive(false);
		st06up.st06_input_obj.GetComponent<Collider>().enabled = true;
	}

	//暗証番号の扉を開ける
	IEnumerator OpenLockDoor() {

		//ドア解除画像が消え鍵穴がアップに表示される
		EventMode(true);
		AudioController.Play("input_key");
		ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		yield return new WaitForSeconds(1f);

		EventMode(false);
		ui.tool.obj.SetActive(true);

		// Raising clearcnt from 0 to 1 arms the stage clear in BackBtnAction. The two limiter
		// flags then block further top-screen and item gimmicks.
		clearcnt++;
		UpscreenClose();
		UpscreenShow("Up_Text", "upscreen", false);
		st06tween.st06door.PlayForward();

		//すべてのギミックを使用不可能に

		btn.top_limiter = true;
		btn.item_limiter = true;
		TextShow("ステージ06クリアセリフ");

	}

	//暗証番号用の関数

	public void ChangeFinger(int num) {
		// The first tap greys out a finger, turns off its tap and remembers its sprite index. The
		// second tap swaps the two fingers' indices and mirrors them on the dummies. For example,
		// with finger 0 showing 2 and finger 3 showing 1, tapping 0 and then 3 leaves finger 0
		// showing 1 and finger 3 showing 2.
		AudioController.Play("tap");

		//入れ替えの下地が無い場所かある場合での動きの変数
		if (sprite_num == -1) {
			st06up.st06_finger[num].GetComponent<SpriteRenderer>().color = Color.gray;
			st06up.st06_finger[num].GetComponent<Collider>().enabled = false;
			sprite_num = st06up.st06_finger[num].GetNowSpriteNum();
			finger_num = num;
		}
		else {
			int save = st06up.st06_finger[num].GetNowSpriteNum();
			st06up.st06_finger[finger_num].GetComponent<SpriteRenderer>().color = Color.white;
			st06up.st06_finger[num].ChangeNum(sprite_num);
			st06up.st06_finger[finger_num].ChangeNum(save);
			st06up.st06_finger[finger_num].GetComponent<Collider>().enabled = true;


			//ダミーとシャッフルをリンクさせる

			st06.st06_finger_dummy[num].ChangeNum(sprite_num);
			st06.st06_finger_dummy[finger_num].ChangeNum(save);

			sprite_num = -1;
			finger_num = -1;

			FingerCheck();
		}
	}
	
	//並びが正解と一致しているか確認する
	public void FingerCheck() {
		// Index digits are appended in finger order, so an index of 10 or more adds two
		// characters.
		string st_answer = string.Empty;
		for (int i = 0; i < st06up.st06_finger.Length; i++) {
			st_answer += st06up.st06_finger[i].GetNowSpriteNum();
		}

		if (finger_answer == st_answer) {
			// After a match the order is locked by removing every finger's tap.
			for (int i = 0; i < st06up.st06_finger.Length; i++) {
				//指全部のコライダーを消す
				st06up.st06_finger[i].GetComponent<Collider>().enabled = false;
			}

			StartCoroutine(OpenLockKey());
		}
	}

	//暗証番号を入力するパネル関数

	public void InputAction01(int num) {
		// This method and the three below only start their coroutine and return at once.
		StartCoroutine(BtnAction01(num));
	}

	//決定の○ボタン
	public void InputCheck01() {
		StartCoroutine(CheckAction01());
	}

	//クリア時Action
	public void InputClear01() {
		StartCoroutine(OpenLockDoor());
	}

	//はずれ時Action
	public void InputFaild01() {
		StartCoroutine(FaildAction01());
	}

	//入力ボタンを押した時
	IEnumerator BtnAction01(int num) {

		AudioController.Play("tap");
		
		// Every input button is blocked during the 0.1 s grey flash, and the panel gets the press
		// only after the buttons are restored.
		for(int i = 0; i < st06up.st06_input_btn.Length; i++) {
			st06up.st06_input_btn[i].GetComponent<Collider>().enabled = false;

		}

		st06up.st06_input_btn[num].GetComponent<SpriteRenderer>().color = Color.gray;

		yield return new WaitForSeconds(0.1f);

		st06up.st06_input_btn[num].GetComponent<SpriteRenderer>().color = Color.white;
		
		for (int i = 0; i < st06up.st06_input_btn.Length; i++) {
			st06up.st06_input_btn[i].GetComponent<Collider>().enabled = true;

		}

		st06up.st06_input.ToggleInput(num);
	}

	IEnumerator CheckAction01() {
		AudioController.Play("tap");

		st06up.st06_check_btn.GetComponent<Collider>().enabled = false;
		st06up.st06_check_btn.GetComponent<SpriteRenderer>().color = Color.gray;
		yield return new WaitForSeconds(0.1f);
		st06up.st06_check_btn.GetComponent<SpriteRenderer>().color = Color.white;
		st06up.st06_check_btn.GetComponent<Collider>().enabled = true;

		// The panel is told to check only after the flash and re-enable.
		st06up.st06_input.ToggleCheck();
	}

	//はずれ時の関数

	IEnumerator FaildAction01() {
		// A wrong code locks interaction for 1 s, then gives back the tools.
		ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		yield return new WaitForSeconds(1f);

		EventMode(false);
		ui.tool.obj.SetActive(true);

	}

	

	#endregion

	/// <summary>
	/// Inspector reference groups. st06_finger_dummy is kept in step with st06_finger by index, so
	/// both arrays need the same length.
	/// </summary>
	[System.Serializable]
	public class St06Obj {
		public SpriteController[] st06_finger_dummy;
		public GameObject st06_key_dummy;

	}
	[System.Serializable]
	public class St06UpObj {
		/// <summary>
		/// MeatMove indexes st06_meat_move from 0 to 2, and Scr04_Shelf_Open needs at least two
		/// entries in scr04_shelftop_open.
		/// </summary>
		public TweenPosition[] st06_meat_move;
		public GameObject st06_fook;
		public GameObject st06_ring;
		public GameObject st06_use_ring;
		public SpriteController[] st06_finger;
		public GameObject st06_key;
		public GameObject[] scr04_shelftop_open;
		public GameObject st06_lock;
		public GameObject st06_detergent;
		public GameObject st06_dirt;
		public St06_Input st06_input;
		public GameObject st06_input_obj;
		public GameObject[] st06_input_btn;
		public GameObject st06_check_btn;

	}
	[System.Serializable]
	public class St06ColObj {
	}
	[System.Serializable]
	public class St06TweenObj {
		public TweenAlpha st06door;
	}

}
