/*
 * Drives stage 05, a chain of item puzzles. Gimmic routes each tapped 3D object by name either to
 * a screen move or to one of the item handlers. Getting the first can turns it into the second
 * can, which breaks the cage and opens the stairs and bedroom. The film and box lead to the
 * keypad, which opens the box and yields the card. The card opens the door. OpenLockDoor raises
 * clearcnt to 1. The next back press sees that value, raises it to 2, and starts StageClear, so
 * the stage clears only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager05 : GameManager
{
    [Header("St05変数")]
    [SerializeField] private St05Obj st05;
    [SerializeField] private St05UpObj st05up;
    [SerializeField] private St05ColObj st05col;
    [SerializeField] private St05TweenObj st05tween;
    /// <summary>
    /// Cage hits so far. Only the first hit, at zero, consumes the can and removes the cage.
    /// </summary>
    int break_count = 0;
    /// <summary>
    /// Clear progress counter: 0 while playing, 1 after the door opens, 2 once StageClear has
    /// started.
    /// </summary>
    int clearcnt = 0;
    [System.Serializable]
    public class St05Obj
    {
        public GameObject scr00_cage;
        public GameObject scr00stair;
        public GameObject scr00bedroom;
        public GameObject st05_film_dummy;
        public GameObject st05_box_dummy;
    }
    [System.Serializable]
    public class St05UpObj
    {
        public GameObject[] st05_box_open;
        public SpriteRenderer st05_use_film;
        public GameObject up_cageobj;
        public GameObject st05_use_canning_2;
        public GameObject st05_canning;
        public GameObject st05_film_box;
        public GameObject st05_film;
        public GameObject st05_box;
        public St05_Input st05_input;
        public GameObject st05_input_obj;
        public GameObject[] st05_input_btn;
    }
    [System.Serializable]
    public class St05ColObj
    {

    }
    [System.Serializable]
    public class St05TweenObj
    {
        public TweenAlpha st05door;
    }

	/// <summary>
	/// Waits for the base setup to finish before enabling the tools, then waits briefly before
	/// starting music and the opening line.
	/// </summary>
	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		this.ui.tool.move.obj.SetActive(true);
		this.ui.tool.action.obj.SetActive(true);
		yield return new WaitForSeconds(0.01f);
		AudioController.PlayMusic("bgm");
		UpscreenShow("Up_Text", "upscreen", false);
		TextShow("ステージ05開始時のセリフ", 0, true);
		yield break;
	}

	protected override void StageUpdate()
	{
	}

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);
		string name_3d = string.Empty;
		string name_2d = string.Empty;
		if (obj3d != null)
		{
			name_3d = obj3d.name;
			// Each handled name returns right away, so only one action runs per tap.
			switch (name_3d)
			{
			case "Scr00Stair":
				OnScrTapMove(1);
				return;
			case "Scr00Bedroom":
				OnScrTapMove(3);
				return;
			case "Scr01_Foodroom":
				OnScrTapMove(4);
				return;
			case "Scr01_Kitchen":
				UpscreenShow("Up_Scr01_chubodoor", "upscreen", true);
				TextShow("共通セリフ", 20, true);
				return;
			case "Scr01_Freeze":
				OnScrTapMove(2);
				return;
			case "Scr06_Exit":
				OnScrTapMove(7);
				return;
			case "Scr04_Corridor":
				OnScrTapMove(1);
				return;
			case "Scr05_Corridor":
				OnScrTapMove(1);
				return;
			case "Scr05_Dining":
				OnScrTapMove(6);
				return;
			case "St05_Box_Open":
				St05_Box_Open(false, true);
				return;
			case "St05_Box_Close":
				// Closing the box first closes any open text.
				TextClose();
				St05_Box_Open(true, true);
				return;
			case "St05_Canning":
				GetCanning01();
				return;
			case "item_canning_01_col":
				GetCanning02();
				return;
			case "St05_Use_Canning_2":
				UseCanning02();
				return;
			case "St05_film_Box":
				GetFilm_Box();
				return;
			case "St05_Use_Film":
				UseFilm02();
				return;
			case "St05_Card":
				GetCard();
				return;
			case "St05_Lock":
				UseCard();
				return;
			case "St05_Ring":
				TextShow("ステージ05セリフ", 18, true);
				return;
			}
		}
		if (obj2d != null)
		{
			name_2d = obj2d.name;
		}
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
	}

	public override void TapBtnAction(string text_gimmic = "")
	{
		base.TapBtnAction(text_gimmic);
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();
		// Panel 0 being active means the box is open, so backing out closes it.
		if (this.st05up.st05_box_open[0].activeSelf)
		{
			St05_Box_Open(false, false);
		}
		// An enabled film renderer means the film was placed by UseFilm02. Backing out returns the
		// film item, hides it, and makes its spot tappable again.
		if (this.st05up.st05_use_film.enabled)
		{
			ItemGet("item_5_film", false, false);
			this.st05up.st05_use_film.enabled = false;
			this.st05up.st05_use_film.GetComponent<Collider>().enabled = true;
		}
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);
            StartCoroutine(StageClear());
        }
    }

	public void St05_Box_Open(bool open, bool sound = true)
	{
		// The two panels are always set to opposite states, giving an open view and a closed view.
		this.st05up.st05_box_open[0].SetActive(open);
		this.st05up.st05_box_open[1].SetActive(!open);
	}

	public void GetCanning01()
	{
		this.st05up.st05_canning.SetActive(false);
		ItemGet("item_5_canning_1", false, true);
		UpscreenClose(true);
		UpscreenShow("item_5_canning_1", "item", false);
		TextShow("アイテムゲット時St05", 0, true);
	}

	public void GetCanning02()
	{
		// Uses up the first can and gives the second one in its place.
		ItemUse("item_5_canning_1");
		ItemGet("item_5_canning_2", false, true);
		UpscreenClose(true);
		UpscreenShow("item_5_canning_2", "item", false);
		TextShow("アイテムゲット時St05", 2, true);
	}

	public void UseCanning02()
	{
		// With the second can held, the first hit runs the full cage-removal sequence and later
		// hits only play the cut effect. Without the can, a generic line is shown.
		if (item.item_state.Contains("item_5_canning_2"))
		{
			if (break_count == 0)
			{
				ItemUse("item_5_canning_2");
				StartCoroutine(BrokenCage());
				return;
			}
			StartCoroutine(BreakCage());
			return;
		}
		else
		{
			TextShow("共通セリフ", 6, true);
		}
	}

	private IEnumerator BreakCage()
	{
		break_count++;
		AudioController.Play("st_5_cut");
		this.ui.tool.obj.SetActive(false);
		TextClose();
		// Input is held in event mode for the 0.5 s effect, then released.
		EventMode(true);
		yield return new WaitForSeconds(0.5f);
		EventMode(false);
		this.ui.tool.obj.SetActive(true);
		yield break;
	}

	private IEnumerator BrokenCage()
	{
		break_count++;
		AudioController.Play("st_5_cut");
		this.ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		this.st05up.up_cageobj.GetComponent<TweenAlpha>().PlayForward();
		// Disables the can-use spot so the cage cannot be hit again while it fades or afterwards.
		this.st05up.st05_use_canning_2.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(2f);
		// After the 2 s fade, the cage is swapped for the stair and bedroom exits.
		this.st05.scr00_cage.SetActive(false);
		this.st05.scr00stair.SetActive(true);
		this.st05.scr00bedroom.SetActive(true);
		UpscreenClose(true);
		EventMode(false);
		this.ui.tool.obj.SetActive(true);
		UpscreenShow("Up_Text", "upscreen", true);
		TextShow("ステージ05セリフ", 0, true);
		yield break;
	}

	public void GetFilm_Box()
	{
		// Film and box are taken together, so both their dummies and their close-up objects are
		// hidden.
		this.st05.st05_film_dummy.SetActive(false);
		this.st05.st05_box_dummy.SetActive(false);
		this.st05up.st05_film_box.SetActive(false);
		this.st05up.st05_film.SetActive(false);
		this.st05up.st05_box.SetActive(false);
		ItemGet("item_5_film", false, true);
		ItemGet("item_5_box", false, false);
		UpscreenClose(true);
		UpscreenShow("St05_Film_Box", "item", false);
		TextShow("アイテムゲット時St05", 4, true);
	}

	public void UseFilm02()
	{
		// The film is consumed and placed only when item_state holds the film's "_u" entry. Both
		// branches show the same line.
		if (item.item_state.Contains("item_5_film_u"))
		{
			ItemUse("item_5_film");
			this.st05up.st05_use_film.enabled = true;
			this.st05up.st05_use_film.GetComponent<Collider>().enabled = false;
			TextShow("共通セリフ2", 8, true);
			return;
		}
		TextShow("共通セリフ2", 8, true);
	}

	private IEnumerator OpenLockSt05Box()
	{
		this.st05up.st05_input_obj.SetActive(false);
		// Enables the box's closed-view panel collider while the keypad is hidden.
		this.st05up.st05_box_open[1].GetComponent<Collider>().enabled = true;
		this.ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		// Two 1 s waits, with the key sound between them, before showing the opened box.
		yield return new WaitForSeconds(1f);
		AudioController.Play("input_key");
		yield return new WaitForSeconds(1f);
		UpscreenClose(true);
		UpscreenShow("item_5_box", "upscreen", true);
		EventMode(false);
		this.ui.tool.obj.SetActive(true);
		TextShow("共通セリフ", 0, true);
		yield break;
	}

	public void GetCard()
	{
		ItemUse("item_5_box");
		ItemGet("item_5_card", false, true);
		UpscreenClose(true);
		UpscreenShow("item_5_card", "item", false);
		TextShow("アイテムゲット時St05", 6, true);
	}

	public void UseCard()
	{
		if (item.item_state.Contains("item_5_card_u"))
		{
			ItemUse("item_5_card");
			// The card is consumed only when item_state holds its "_u" entry. Otherwise a refusal
			// line is shown.
			StartCoroutine(OpenLockDoor());
			return;
		}
		TextShow("共通セリフ", 22, true);
	}

	private IEnumerator OpenLockDoor()
	{
		EventMode(true);
		AudioController.Play("st_5_7_cardkey_camera");
		this.ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		yield return new WaitForSeconds(1f);
		EventMode(false);
		this.ui.tool.obj.SetActive(true);
		AudioController.Play("dooropen");
		// Sets clearcnt to 1. BackBtnAction then finishes the stage.
		clearcnt++;
		UpscreenClose(true);
		UpscreenShow("Up_Text", "upscreen", false);
		st05tween.st05door.PlayForward();
		btn.top_limiter = true;
		btn.item_limiter = true;
		TextShow("ステージ05クリアセリフ", 0, true);
		yield break;
	}

	/// <summary>
	/// Public entry points that each start a coroutine for a keypad press, a correct code or a
	/// wrong code.
	/// </summary>
	public void InputAction01(int num)
	{
		StartCoroutine(BtnAction01(num));
	}

	public void InputClear01()
	{
		StartCoroutine(OpenLockSt05Box());
	}

	public void InputFaild01()
	{
		StartCoroutine(FaildAction01());
	}

	private IEnumerator BtnAction01(int num)
	{
		AudioController.Play("tap");
		// Blocks every keypad collider for 0.1 s while the pressed key's sprite blinks off. The
		// number is passed to St05_Input only after the blink.
		for (int i = 0; i < this.st05up.st05_input_btn.Length; i++)
		{
			this.st05up.st05_input_btn[i].GetComponent<Collider>().enabled = false;
		}
		this.st05up.st05_input_btn[num].GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		this.st05up.st05_input_btn[num].GetComponent<SpriteRenderer>().enabled = true;
		for (int i = 0; i < this.st05up.st05_input_btn.Length; i++)
		{
			this.st05up.st05_input_btn[i].GetComponent<Collider>().enabled = true;
		}
		this.st05up.st05_input.TenkeyInput(num);
		yield break;
	}

	private IEnumerator FaildAction01()
	{
		// On a wrong code, every keypad key is hidden and untappable for 1 s, with input in event
		// mode.
		this.ui.tool.obj.SetActive(false);
		TextClose();
		EventMode(true);
		for (int i = 0; i < this.st05up.st05_input_btn.Length; i++)
		{
			this.st05up.st05_input_btn[i].GetComponent<SpriteRenderer>().enabled = false;
			this.st05up.st05_input_btn[i].GetComponent<Collider>().enabled = false;
		}
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < this.st05up.st05_input_btn.Length; i++)
		{
			this.st05up.st05_input_btn[i].GetComponent<SpriteRenderer>().enabled = true;
			this.st05up.st05_input_btn[i].GetComponent<Collider>().enabled = true;
		}
		EventMode(false);
		this.ui.tool.obj.SetActive(true);
		yield break;
	}
}
