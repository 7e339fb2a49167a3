/*
 * Drives a keypad device built from resources named after DeviceName. Each digit button appends
 * its zero-based value to CurrentVals, and the sequence is checked after every press, or only on
 * Enter when HasEnterButton is set. A correct sequence plays the success sounds, adds the related
 * flag and moves to NextFOV. Once that flag is held, any press only moves to NextFOV. Update
 * clears the entered digits each time the device's canvas goes from disabled to enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// リモコンなどでNOしかない場合などに利用します。
// 1つ前に独自の処理を書いていましたが、デジタルキーパッド式などの予定ではなかったり、チェックにタイミングのラグがあります
public class GeneralFlowInputManager : MonoBehaviour {

	// Resourceから読み込む、デバイス名をインスペクタで指定する
	public string DeviceName;

	// デジタル部品の桁行数
	public int DigitNum = 0;

	// キーパッドイメージを指定しておく
	Image BaseImage;
	Image ButtonImage;
	Sprite BaseImageSprite;

	// ENTERボタンがあるタイプか
	public bool HasEnterButton = false;
	Button EnterButton;

	// 対象とするアイテムID
	public ItemID ActivationItem;

	public SoundID soundID;
	public SoundID buttonSoundID;
	SoundManager soundMan;
	// 操作完了後に遷移するビューを指定する
	public FOV NextFOV;

	GameManager gameMan;

	Canvas canvas;


	// キーパッドのボタンを専用の入れ物にところてん式にずらす、最初はすべて0に仕けておく
	List<Button> DigitButtons = new List<Button>();
	List<int> CurrentVals = new List<int>();

	public List<int> AnsList = new List<int>();

	// 重複した取得に対応する
	List<Image> DigitImages = new List<Image>();
	bool inputReseted = false;


	// ビューを表示しても、本体をクリアしても連携しないことに対応しておいた
	// この入力を介すと、ほかの画像と判定が重なるため、このデバイスが紐ずくフラグを用意しておいて、本体をクリアしたときは、このデバイスのみの画像に置き換えられる
	public GameFlag RelatedGameFlag = GameFlag.NONE;
	public LocalFlag LocalFlag = LocalFlag.NONE;


	// Use this for initialization
	void Start () {

		canvas = transform.Find("Canvas").GetComponent<Canvas>();

		// デバイス表示物と、パスをそろえる
		string folderPath = "EscapeGames/" + DeviceName + "/";
		string keyPadBasePath = folderPath + DeviceName + "Base";
		// For example, DeviceName "Pad" loads "EscapeGames/Pad/PadBase" and the button sprites
		// "EscapeGames/Pad/Pad_Button_1" and onward.
		string keyPadButtonPath = folderPath + DeviceName + "_Button_";

		string baseImagePath = "Canvas/BaseImage";
		string buttonImagePath = baseImagePath + "/ButtonImage";
		string enterButtonPath = baseImagePath + "/EnterButton";
		string digitButtonPath = baseImagePath + "/Button";


		// 各変数に参照を持たせておく
		BaseImage = transform.Find(baseImagePath).GetComponent<Image>();
		ButtonImage = transform.Find(buttonImagePath).GetComponent<Image>();

		if(HasEnterButton){
			EnterButton = transform.Find(enterButtonPath).GetComponent<Button>();
			EnterButton.onClick.AddListener(()=>OnEnterClicked());
		}


		// ボタンリストに、デバイスのボタンの数だけ登録ルーチンを走らせる
		// foreach では、中で参照しているtdの値は最後のものしか保持されないため、for文で回している
		var sprState = new SpriteState();
		// Buttons are numbered from 1 to DigitNum in the hierarchy and in the sprite names.
		for(var td = 1; td <= DigitNum; td++)
		{

			// たどりやすいように、ボタン、表示する画像を変数に保存しておく
			Button btn = transform.Find(digitButtonPath + td).GetComponent<Button>();

			// ボタンのイメージを更新するように設定する
			btn.transition = Selectable.Transition.SpriteSwap;
			btn.targetGraphic = ButtonImage;

			// ボタンのプロパティを書き換えてキャッシュしておく
			var sprite = Resources.Load<Sprite>( keyPadButtonPath + td );
			sprState.pressedSprite = sprite;
			// SpriteState is a struct, so each button gets its own copy even though the variable
			// is reused.
			btn.spriteState = sprState;

			// ボタンクリックイベントに発火して欲しい処理を追加する
			int tmp = td;
			btn.onClick.AddListener(()=>OnButtonClicked(tmp));


			DigitButtons.Add(btn);

		}

		// 画像を生成する
		BaseImageSprite = Resources.Load<Sprite>(keyPadBasePath);
		BaseImage.sprite = BaseImageSprite;
		// ボタンクリックのイメージは本体画像で初期化しておく
		ButtonImage.sprite = BaseImageSprite;
		soundMan = SoundManager.Instance;
		gameMan = GameManager.Instance;
	}

	void Update ()
	{
		if(canvas.enabled){
			// inputReseted makes the clear happen once per enable, not on every frame while the
			// canvas stays enabled.
			if(!inputReseted){
				inputReseted = true;
				InputReset();
			}
		}else{
			inputReseted = false;
		}
	}

	void InputReset()
	{
		CurrentVals.Clear();
	}

	void CheckAns(){

		// A sequence that is too short just waits for more input. A full-length mismatch clears
		// the digits and starts over, and so does a longer one, which only enter mode can hold.
		if(AnsList.Count == CurrentVals.Count){
			for(int i=0; i < AnsList.Count; i++){
				if(AnsList[i] != CurrentVals[i] ){
					CurrentVals.Clear();
					return;
				}
			}
		}else{
			// For example, with AnsList [3,1,4], entering 3,1,5 clears the input, 3,1 keeps
			// waiting and 3,1,4 succeeds.
			if(CurrentVals.Count > AnsList.Count) CurrentVals.Clear();
			return;
		}

		InputCleared();
	}

	void InputCleared(){
		soundMan.PlaySound(this.soundID);
		soundMan.PlaySound(SoundID.Success);
		if( RelatedGameFlag == GameFlag.LocalFlag){
			// RelatedGameFlag set to LocalFlag means the LocalFlag field is the one added.
			gameMan.AddFlag(LocalFlag);
		}else{
			gameMan.AddFlag(RelatedGameFlag);
		}
		gameMan.ChangeFOV(NextFOV);
	}

	// クリックされたとき、どっちの番号が押されたか教示してくれる
	public　void OnButtonClicked(int btnID){
		// A device that is already solved forwards the player to NextFOV instead of recording the
		// digit.
		if(CheckForInputFinishOrNot()) return;
		soundMan.PlaySound(this.buttonSoundID);
		// For example, button 4 records the value 3.
		var num = btnID - 1; // 1稼働の数字を0距動に合わせる
		CurrentVals.Add(num);
		if(! HasEnterButton){
			CheckAns();
		}
	}

	// ENTERをクリックした時、今の値が正解かチェックしてくれる
	public　void OnEnterClicked(){
		// Unlike a digit press, Enter plays its sound before the solved check.
		soundMan.PlaySound(this.buttonSoundID);
		if(CheckForInputFinishOrNot()) return;
		CheckAns();
	}

	// 入力終了状態に入っているか
	bool CheckForInputFinishOrNot (){
		if(RelatedGameFlag == GameFlag.LocalFlag ? gameMan.HasFlag(LocalFlag) : gameMan.HasFlag(RelatedGameFlag)){
			gameMan.ChangeFOV(NextFOV);
			return true;
		}else{
			return false;
		}
	}

}
