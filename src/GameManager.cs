/*
 * Runs an escape-room style game. A POV holds FOVs, each FOV holds candidate Views, and the View
 * shown is chosen from two sets of flag bits. Start wires up the UI, loads the saved flags and
 * volumes, creates the real-time cameras and opens the first FOV of the POV loaded from resources.
 * Turn buttons and hidden action-point buttons then call ChangeFOV or the flag methods. Every flag
 * change is saved to PlayerPrefs and rebuilds the view through DeactiveViewForPrepare and then
 * SetUpView. Other components reach the manager through the static Instance set in Awake, and the
 * ending runs when an InvokeEvent action point adds GameEnded.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;


// ゲームの進行管理と、そのほかマネージャーの取りまとめを行います
public class GameManager : MonoBehaviour
{

	// シングルトンとして扱います
	// 異なるインスタンスが見つかった場合は自己破壊します
	private static GameManager instance = null;
	public static GameManager Instance {
		get {
			return instance;
		}
	}

	// 管理対象とするカメラコンポーネントです
	public POV CurrentPOV;
	public FOV CurrentFOV;
	public View CurrentView;

	// メインビューイメージクラスです
	public Image MainViewImage;
	public Image DiffImage;
	public Image ButtonImage;

	// アクションポイントのボタンの配列を保存する変数です
	// ここに登録されているButtonコンポーネントを利用して処理を行います
	public Button[] APButtons;

	// 右、左、戻る、ボタン
	public Button RightButton;
	public Button LeftButton;
	public Button BackButton;

	// 画像の中での配置を組む時になどに使う
	public Canvas MultiFlagCanvas;


	public Canvas EndingCanvas;
	public Canvas ReviewViewCanvas;
	public Canvas CongraturationCanvas;

	SoundManager soundMan;

	// 現在のゲームフラグを管理します
	public GameFlag CurrentMainFlag = GameFlag.NONE;

	// 管理している、POV一覧を作っておく
	List<POV> POVs = new List<POV>();

	// 全POVを対象として、動的に変更される変数を保存しておく
	public GameFlag Flags = GameFlag.NONE;
	/// <summary>
	/// A second set of flag bits. It is read instead of Flags whenever a View or ActionPoint names
	/// GameFlag.LocalFlag as its condition.
	/// </summary>
	public LocalFlag localFlags = LocalFlag.NONE;

	// 各ビューのリアルタイムカメラを管理するための辞書
	public Dictionary<string, GameObject> RealCameraDic = new Dictionary<string, GameObject>();

	// アクションポイントの数は、for文繰り返しで毎回取るまでもないので変数にしておく
	int button_num = 6;

	// 外部から参照できるのはGetter以下のプロパティだけにして、1インスタンスのみの制約中に定義します
	void Awake()
	{
		// 参照を作っておく
		if (instance)
		{
			// デストロイメソッドだと、削除されるタイミングがフリーズしてからのため、これを利用する。
			DestroyImmediate(this.gameObject);
			// The duplicate leaves before touching Flags, so the instance that was already
			// registered keeps its state.
			return;
		}
		else
		{
			instance = this;
		}
		// Flags starts empty here, and Start replaces it with the saved value through LoadFlags.
		this.Flags = GameFlag.NONE;
	}

	void Start ()
	{

		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventAppOpen);


		this.Flags = GameFlag.NONE;
		soundMan = SoundManager.Instance;


		// 親オブジェクト内で、Viewが表示されるイメージを変数に保存しておく
		MainViewImage = GameObject.Find("GameMainImage").GetComponent<Image>();
		// The diff and button overlay images start hidden. SetUpView and RecomposeActionRegions
		// show them only for a View that needs them.
		DiffImage = GameObject.Find("GameDiffImage").GetComponent<Image>();
		DiffImage.gameObject.SetActive(false);
		ButtonImage = GameObject.Find("GameButtonImage").GetComponent<Image>();
		ButtonImage.gameObject.SetActive(false);

		MultiFlagCanvas = GameObject.Find("MultiFlagCanvas").GetComponent<Canvas>();
		MultiFlagCanvas.enabled = false;

		// アクションIDを振ったイベントを準備するために、Image以下にある、Buttonコンポーネントをアタッチしている物を変数に保存しておく
		APButtons = MainViewImage.gameObject.GetComponentsInChildren<Button>();

		// Every button draws its pressed state on the shared ButtonImage by sprite swap, so a
		// pressed sprite set for one action point appears over the main image.
		for (int i = 0; i < APButtons.Length; i++){

			// Each iteration gets a fresh copy, so each listener keeps its own index instead of
			// sharing the loop variable. Index i is the same index RecomposeActionRegions uses for
			// ActionPoints[i].
			int tmp = i;
			APButtons[i].onClick.AddListener(()=> ActionPointClicked(tmp));

			// ボタンのハイライトで表示するイメージをButtonImageに変更する
			APButtons[i].targetGraphic = ButtonImage;
			// 複数の状態を取ることができるように変更する
			APButtons[i].transition = Selectable.Transition.SpriteSwap;
		}

		// オブジェクト内の全POVを一覧にして取得して、管理しておく、POVはResoucesフォルダーから読み込まれるためFindObjectOfTypeでは取得できないのに対応するため、ResourceのFindOfectTypeAllで読み込んでいる
		POVs = new List<POV>(Resources.FindObjectsOfTypeAll<POV>());

		// インスペクター上で変数を埋め込んでいても再度読み込んでおく
		CurrentPOV  = (POV)Resources.Load("EscapeGames/POV1");

		// ボタンを取得しておく
		if(RightButton == null){
			RightButton = GameObject.Find("RightButton").GetComponent<Button>();
		}
		if(LeftButton == null){
			LeftButton = GameObject.Find("LeftButton").GetComponent<Button>();
		}
		if(BackButton == null){
			BackButton = GameObject.Find("BackButton").GetComponent<Button>();

		}

		RightButton.onClick.AddListener(RightButtonClicked);
		LeftButton.onClick.AddListener(LeftButtonClicked);
		BackButton.onClick.AddListener(BackButtonClicked);

		// The order matters. LoadFlags must run before ChangeFOV because SetUpView picks the View
		// from the flags. SetUpRealTimeFOVs must also run first because a RealTime view is looked
		// up in RealCameraDic by its name.
		LoadFlags();
		LoadVolumes();
		SetUpRealTimeFOVs();
		// Opens the first FOV of POV1, and ChangeFOV then sets CurrentPOV again from that FOV's
		// pov field.
		ChangeFOV(CurrentPOV.FOVList[0]);
	}

	// 回転ボタンが押されたときの処理を書く
	public void RightButtonClicked(){
		MasterAudio.PlaySound("FOOTSTEP_Leather_Wood_Hollow_Jog_RR1_mono");
		// ChangeFOV returns early on a null neighbour, and UpdateControllButtons already hides any
		// turn button whose neighbour is null.
		ChangeFOV(CurrentFOV.RightFOV);
	}

	public void LeftButtonClicked(){
		MasterAudio.PlaySound("FOOTSTEP_Leather_Wood_Hollow_Jog_RR1_mono");
		ChangeFOV(CurrentFOV.LeftFOV);
	}

	public void BackButtonClicked(){
		MasterAudio.PlaySound("FOOTSTEP_Leather_Wood_Hollow_Jog_RR1_mono");
		ChangeFOV(CurrentFOV.BackFOV);
	}


	// アクションポイントがクリックされた時の処理を書く
	public void ActionPointClicked (int clickedID)
	{
		// clickedID is a button index. It matches this list because RecomposeActionRegions placed
		// the buttons in list order for this same CurrentView.
		ActionPoint ap = CurrentView.ActionPoints[clickedID];

		switch (ap.actionPointType)
		{
			case ActionPointType.ChangeFOV:
				ChangeFOV(ap.destinationFOV);
				soundMan.PlaySound(ap.sound);
				break;

			case ActionPointType.ChangePOV:
				ChangePOV (ap.destPOV, ap.destinationFOV);
				soundMan.PlaySound(ap.sound);
				break;

			case ActionPointType.InvokeEvent:
				AddFlag(ap);
				if(ap.tempShowFOV) StartCoroutine("ShowFovForTemp", ap.tempShowFOV);
				soundMan.PlaySound(ap.sound);

				// The flag is added and saved before this check, so GameEnded is already stored
				// when StartEnding runs.
				if(ap.flag == GameFlag.GameEnded){
					StartEnding();
				}
				break;

			case ActionPointType.ToggleFlag:
				ToggleFlag(ap);
				soundMan.PlaySound(ap.sound);
				break;

			// アイテム獲得時
			case ActionPointType.GotItem:
				// An action point with no item does nothing at all, not even play a sound.
				if(ap.item != ItemID.NONE){
					if(ap.ToggleFlag){
						ToggleFlag(ap);
					}else{
						AddFlag(ap);
					}
					soundMan.PlaySound(SoundID.GotItem);
					InventoryManager.Instance.GotItem(ap.item);
				}
				break;

			// 正しいアイテムを持っているか
			case ActionPointType.CheckItem:
				// 指定したアイテムのフラグを持っているか
				if(ap.item != ItemID.NONE){
					// Only the item currently selected in the inventory counts. Holding the right
					// item without selecting it plays the Fail sound.
					if(InventoryManager.Instance.GetSelectedItemID() == ap.item){
						// アイテムフラグを消費するか
						if(ap.ConsumeItem){
							InventoryManager.Instance.LostItemID(ap.item);
						}
						if(ap.ToggleFlag){
							ToggleFlag(ap);
						}else{
							AddFlag(ap);
						}
						// After the flag change, so that its UpdateView does not bring back the hidden
						// action points.
						if(ap.tempShowFOV) StartCoroutine("ShowFovForTemp", ap.tempShowFOV);
						soundMan.PlaySound(ap.sound);
					}else{
						// 持っていなかった
						soundMan.PlaySound(SoundID.Fail);
					}
				}
				break;

			//　デバッグなどで未実装のボタンを削除する時に利用
			case ActionPointType.DoNothing:
				soundMan.PlaySound(ap.sound);
				break;
		}
	}

	public void ChangeFOV(FOV nextFOV)
	{
		if (nextFOV == null) {
			return;
		}
		// Teardown runs while CurrentView still points at the old view, because
		// DeactivateRealTimeView uses it to find the old camera canvas. Swapping first would leave
		// the old canvas on.
		DeactiveViewForPrepare();
		CurrentFOV = nextFOV;
		// CurrentPOV follows the FOV, so entering an FOV that belongs to another POV also switches
		// the POV.
		CurrentPOV = nextFOV.pov;
		SetUpView();
		UpdateControllButtons();
	}

	// similar to change
	public void ShowChangedFovForTemp(FOV fov){
		if(fov == null) return;
		DeactiveViewForPrepare();
		StartCoroutine("ShowFovForTemp", fov);
	}

	/// <summary>
	/// 一時的に他のfov画像を表示させるための処理、現在はテレパシーを受信した時の事前処理に利用している
	/// </summary>
	/// <param name="fov"></param>
	/// <returns></returns>
	IEnumerator ShowFovForTemp(FOV fov){
		// Only CurrentFOV is swapped and CurrentPOV stays as it was. After 1.5 seconds the saved
		// FOV is restored, and its View is picked again from the flags as they stand then.
		FOV tmpFov = CurrentFOV;
		CurrentFOV = fov;
		UpdateView();
		DeactiveControllButtons();
		// Hidden turn buttons and zero-size action points keep the player from acting on the
		// temporary image.
		DeactiveAPs();

		yield return new WaitForSeconds(1.5f);
		CurrentFOV = tmpFov;
		UpdateView();
		UpdateControllButtons();
	}



	// =====================
	// View連る
	// =====================

	public void ChangeView (View destView)
	{
		CurrentView = destView;
		UpdateView();
	}

	public void UpdateView()
	{
		DeactiveViewForPrepare();
		SetUpView();
	}

	// Viewの変更前に、前のView画像の削除などを行う
	void DeactiveViewForPrepare(){
		// 前のフレームに設定されていたViewを非アクティブにしておく
		DeactivateRealTimeView();
		DeactiveDiffImage();
		DeactiveButtonImage();
		DeactiveMultiFlagCanvas();
	}

	void DeactivateRealTimeView(){
		// Only a RealTime view has anything to undo here: the main image comes back and that
		// view's camera canvas is turned off.
		if(CurrentView != null){
			if(CurrentView.viewType == ViewType.RealTime){
				MainViewImage.gameObject.SetActive(true);
				RealCameraDic[CurrentView.name].transform.Find("Canvas").GetComponent<Canvas>().enabled = false;
			}
		}
	}

	void DeactiveDiffImage(){
		DiffImage.sprite = null;
		DiffImage.gameObject.SetActive(false);
	}

	void DeactiveButtonImage(){
		ButtonImage.sprite = null;
		ButtonImage.gameObject.SetActive(false);
	}

	void DeactiveMultiFlagCanvas(){
		MultiFlagCanvas.enabled = false;
	}

	// CurrentFOVに収容されている、Viewの中から、
	void SetUpView()
	{
		// 一度クリアしておかないと、View変更時に同じアクションポイントが指定されてしまう
		CurrentView = null;


		View viewWithNoFlagCondition = null;

		// for文でUI要素、ボタンに表示する物の判定を行う、
		// for文なのは、FOVのViewの最後の要素をフラグの指定なしにしておくことで、フラグによって条件分けされた、View物がない場合の状態を処理するため、
		for(int i=0; i < CurrentFOV.Views.Count; i++){
			// 対象、そのフレームに表示するViewの決定
			View view = CurrentFOV.Views[i];

			// A LocalFlag condition is tested against localFlags and any other condition against
			// Flags. Later matches overwrite earlier ones, so the last matching View in the list
			// wins. For example, with Views [A needs X, B needs Y] and both X and Y set, B is
			// shown; with only X set, A is shown.
			if(view.relatedFlag == GameFlag.LocalFlag){
				if(HasFlag(view.localFlag)){
					CurrentView = view;
				}
			}else{
				// Viewのフラグを、持っている場合はカレントした要素データを渡す
				if(HasFlag(view.relatedFlag)) CurrentView = view;
			}
		}


		// 対応するフラグが見つからなかった場合
		if(CurrentView == null){
			// 指定なしでViewListに格納しているものがあったら
			if(viewWithNoFlagCondition != null){
				// それを表示する
				CurrentView = viewWithNoFlagCondition;
			}else{
				// デフォルトで、指定なしにしているアクションポイントを表示しておく
				CurrentView = CurrentFOV.Views[0];
			}
		}


		switch (CurrentView.viewType)
		{
			case ViewType.StaticImage:
				if(!CurrentView.isDiffImage){
					MainViewImage.sprite = CurrentView.ViewImage;
				}else{
					// diffの場合は前のViewを表示する
					int curIndex = CurrentFOV.Views.IndexOf(CurrentView);
					// A diff View is drawn on DiffImage over a base image. The base is the
					// directly preceding View's image if that View is not a diff, otherwise the
					// first View's image. For example, a diff at index 2 with a plain View at
					// index 1 uses View 1's image.
					if(curIndex - 1 >= 0 && !CurrentFOV.Views[curIndex - 1].isDiffImage){
						MainViewImage.sprite = CurrentFOV.Views[curIndex - 1].ViewImage;
					}else{
						MainViewImage.sprite = CurrentFOV.Views[0].ViewImage;
					}
					DiffImage.gameObject.SetActive(true);
					DiffImage.sprite = CurrentView.ViewImage;
				}
				RecomposeActionRegions();
				break;

			case ViewType.RealTime:
				// The action-point buttons are children of MainViewImage, so hiding it also hides
				// them. A RealTime view therefore takes input only through its own camera canvas.
				RealCameraDic[CurrentView.name].transform.Find("Canvas").GetComponent<Canvas>().enabled = true;
				MainViewImage.gameObject.SetActive(false);
				break;
			case ViewType.MultiFlagView:
				// MultiFlagCanvas appears over the main image, which keeps whatever sprite it
				// already had.
				MultiFlagCanvas.enabled = true;
				RecomposeActionRegions();
				break;
                default:
                    break;
		}
	}

	void ChangePOV (POV nextPOV, FOV nextFOV)
	{
		CurrentPOV = nextPOV;
		// A null nextFOV falls back to the first FOV of the new POV.
		if (nextFOV) {
			ChangeFOV(nextFOV);
		} else {
			ChangeFOV(nextPOV.FOVList[0]);
		}
	}

	// 適切なアクションポイント領域を再配置する
	void RecomposeActionRegions(){
		List<ActionPoint> dataSet = CurrentView.ActionPoints;
		// 現状のFOVの持つアクションポイントを使わない受ける場合は、誰かが使っているViewから持ってくる
		if (dataSet.Count == 0 && !CurrentView.useOwnAPs) {
			int curViewIndex = CurrentFOV.Views.IndexOf(CurrentView);
			if (curViewIndex != 0 && CurrentFOV.Views[curViewIndex - 1].ActionPoints.Count != 0) {

				// 1つ前のアクションポイントは、一応参照下から値コピーをコピーしておく
				dataSet = CurrentFOV.Views[curViewIndex - 1].ActionPoints;
				CurrentView.ActionPoints = new List<ActionPoint>(dataSet);
			} else {
				// 1つ前の配列が空だったら、最初ののViewにしているアクションポイントを使う
				dataSet = CurrentFOV.Views[0].ActionPoints;
				CurrentView.ActionPoints = new List<ActionPoint>(dataSet);
			}
		}

		// ボタンイメージを再初期化しておく
		int i = 0;
		SpriteState clickedSprite;
		clickedSprite = new SpriteState();
		clickedSprite.pressedSprite = null;
		// Clears the pressed sprites and button images left by the previous View before the new
		// layout is applied.
		for (int j = 0; j < APButtons.Length; j++) {
			APButtons[j].spriteState = clickedSprite;
			APButtons[j].gameObject.GetComponent<Image>().sprite = null;
		}

		// ボタンを再配置する
		if (dataSet.Count != 0) {
			// APの配置を書き換える
			SpriteState spriteState;
			spriteState = new SpriteState();

			for (int j = 0; j < dataSet.Count; j++) {
				// actionポイントの個数分だけ、ボタンの位置やサイズを書き換える
				RectTransform APButtonRectTransform = APButtons[i].gameObject.GetComponent<RectTransform>();
				// Button i takes the j-th action point's position and size. i and j advance
				// together, so button k always serves ActionPoints[k].
				APButtonRectTransform.anchoredPosition = dataSet[j].anchoredPos;
				APButtonRectTransform.sizeDelta = dataSet[j].sizeDelta;
				// ボタンイメージを設定していたら
				if(dataSet[j].buttonImage){
					// クリック時に差し替えるためのイメージを変更しておく
					spriteState.pressedSprite = dataSet[j].buttonImage;
					APButtons[i].spriteState = spriteState;
					// 一旦画像を_MainViewImageで初期化し、その上に重ねる
					ButtonImage.sprite = MainViewImage.sprite;
					ButtonImage.gameObject.SetActive(true);
				}
				i++;
			}
		}

		// Buttons from index i up to button_num - 1 shrink to zero size so they cannot be hit. For
		// example, two action points place buttons 0 and 1 and shrink buttons 2 through 5.
		for (int j = button_num - 1; j >= i; j--) {
			RectTransform APButtonRectTransforms = APButtons[j].gameObject.GetComponent<RectTransform>();
			APButtonRectTransforms.anchoredPosition = Vector2.zero;
			APButtonRectTransforms.sizeDelta = Vector2.zero;
		}
	}
	// アクションポイントを無効化する
	void DeactiveAPs(){

		// すべてのボタンの位置とサイズをゼロにしておく
		for (int j = 0; j < button_num; j++) {
			RectTransform APButtonRectTransforms = APButtons[j].gameObject.GetComponent<RectTransform>();
			APButtonRectTransforms.anchoredPosition = Vector2.zero;
			APButtonRectTransforms.sizeDelta = Vector2.zero;
		}
	}

	// 隣接する位置の回転ボタンは表示非表示に処理する
	public void UpdateControllButtons()
	{
		// A turn button is shown only where a neighbouring FOV exists.
		RightButton.gameObject.SetActive(CurrentFOV.RightFOV != null );
		LeftButton.gameObject.SetActive(CurrentFOV.LeftFOV != null);
		BackButton.gameObject.SetActive(CurrentFOV.BackFOV != null);
	}

	public void DeactiveControllButtons()
	{
		RightButton.gameObject.SetActive(false);
		LeftButton.gameObject.SetActive(false);
		BackButton.gameObject.SetActive(false);
	}

	// リアルタイム用のFOV,View周りの作成
	void SetUpRealTimeFOVs(){
		foreach(POV pov in POVs){
			for(int i=0; i < pov.FOVList.Count; i++){
				List<View> views = pov.FOVList[i].Views;
				for(int j=0; j < views.Count; j++){
					if(views[j].viewType == ViewType.RealTime){
						// RealCameraDic is keyed by View name, so each distinct name gets one
						// camera across all POVs, and Views that share a name share a camera.
						if(!RealCameraDic.ContainsKey(views[j].name)){

							GameObject camera = Instantiate(views[j].ViewCamera);
							RealCameraDic.Add(views[j].name, camera);
							// 直接書き換えると、ビュー移動時に1フレーム表示される
							Canvas can = camera.transform.Find("Canvas").GetComponent<Canvas>();
							can.enabled = false;
						}
					}
				}
			}
		}
	}


	// =====================
	// フラグ連らる
	// =====================

	public GameFlag AddFlag(GameFlag flag)
	{
		// OR sets the bits. The save happens before the view refresh done in
		// CheckAndInvokeEventByFlagAdded.
		this.Flags |= flag;
		SaveFlags();
		CheckAndInvokeEventByFlagAdded(flag);
		return this.Flags;
	}

	public LocalFlag AddFlag(LocalFlag flag)
	{
		this.localFlags |= flag;
		SaveFlags();
		UpdateView();
		return this.localFlags;
	}

	public void AddFlag(ActionPoint ap){
		if(ap.flag == GameFlag.LocalFlag){
			this.AddFlag(ap.localFlag);
		}else{
			this.AddFlag(ap.flag);
		}
	}

	public GameFlag RemoveFlag(GameFlag flag)
	{
		// 全体の中から、対象とするフラグのビットをすべて0にしたい時は、ANDと対象となるビットのNOTを使う
		this.Flags &= ~flag;
		SaveFlags();
		UpdateView();
		return this.Flags;
	}

	public LocalFlag RemoveFlag(LocalFlag flag)
	{
		this.localFlags &= ~flag;
		SaveFlags();
		UpdateView();
		return this.localFlags;
	}

	public GameFlag ToggleFlag(GameFlag flag)
	{
		// HasFlag needs every bit to be set, so toggling a multi-bit value that is only partly set
		// adds the missing bits instead of clearing it.
		if(HasFlag(flag)){
			RemoveFlag(flag);
		}else{
			AddFlag(flag);
		}

		return this.Flags;
	}

	public LocalFlag ToggleFlag(LocalFlag flag)
	{
		if(HasFlag(flag)){
			RemoveFlag(flag);
		}else{
			AddFlag(flag);
		}

		return this.localFlags;
	}

	// アクションポイントの比較記法に対応させる
	public void ToggleFlag(ActionPoint ap){
		if(ap.flag == GameFlag.LocalFlag){
			this.ToggleFlag(ap.localFlag);
		}else{
			this.ToggleFlag(ap.flag);
		}
	}

	public bool HasFlag(GameFlag flag){
		// True only if every bit of flag is set. With Flags = 0b0110, 0b0010 gives true and 0b0011
		// gives false, and a zero argument always gives true.
		return (this.Flags & flag) == flag;
	}

	public bool HasFlag(LocalFlag flag){
		return (this.localFlags & flag) == flag;
	}

	// ゲーム状態のフラグが変化した時に便利なメソッドを呼び出しておく
	void CheckAndInvokeEventByFlagAdded(GameFlag flag)
	{
		// GameFlagに表示途中フェーズの情報は表示しないため、あえて値として排他的に持たせるエネムを利用して、条件分けを使わずに分岐している
		if (IsMainGameStateFlag(flag))
		{
			// CurrentMainFlag is only written here, so it holds the last main-state flag that was
			// added.
			ChangeCurrentMainGameFlag(flag);
		}
		UpdateView();
	}

	void ChangeCurrentMainGameFlag(GameFlag flag)
	{
		CurrentMainFlag = flag;
	}

	// 進行状況上に表示するべき、GameFlagか
	bool IsMainGameStateFlag(GameFlag flag)
	{

		// GameFlagのすべでを回して	,入力されたフラグがMainGameStateFlagのグループかどうか判定する

		bool flag_is_MainGameStateFlag = false;
		// Enum.GetValues returns the members sorted by value. A flag counts as a main state if it
		// equals a member reached before the loop passes LocalFlag. LocalFlag itself also counts,
		// because equality is tested before the break. A combined value that is not a single
		// member returns false.
		foreach (GameFlag gameStateFlag in System.Enum.GetValues(typeof(GameFlag)))
		{
			if (gameStateFlag == flag)
			{
				flag_is_MainGameStateFlag = true;
				break;
			}
			else
			{
				// FOVフラグに当たっても中断する
				if (gameStateFlag == GameFlag.LocalFlag)
				{
					break;
				}
			}
		}
		return flag_is_MainGameStateFlag;
	}

	// 次に必要なフラグを探す
	public GameFlag FindNextMainGameFlag()
	{
		// Returns the first member, in GetValues order, whose bits are not all set, or NONE when
		// every member is held.
		foreach (GameFlag gameStateFlag in System.Enum.GetValues(typeof(GameFlag)))
		{
			if(! HasFlag(gameStateFlag))
			{
				return gameStateFlag;
			}
		}
		return GameFlag.NONE;
	}



	// =====================
	// セーブ連らる
	// =====================

	public void SaveFlags()
	{
		// FIRSTPLAY is set to 1 on every save.
		PlayerPrefs.SetInt(Const.FIRSTPLAY, 1);

		// PlayerPrefにフラグを整数型で保存しておく
		PlayerPrefs.SetInt(Const.FLAGS, (int)this.Flags);
		PlayerPrefs.SetInt(Const.LOCALFLAGS, (int)this.localFlags);
		PlayerPrefs.Save();
	}

	public void LoadFlags()
	{
		// When nothing is saved, both sets fall back to the value 1.
		this.Flags = (GameFlag)PlayerPrefs.GetInt(Const.FLAGS, 1); // 保存がなければ、最初から始める
		this.localFlags = (LocalFlag)PlayerPrefs.GetInt(Const.LOCALFLAGS, 1);
	}

	public void LoadSaveData(){
		LoadFlags();
		// Also reloads the inventory from PlayerPrefs, which LoadFlags alone does not do.
		InventoryManager.Instance.LoadItemFromPrefs();
		LoadVolumes();
	}

	public void SaveVolumes()
	{
		PlayerPrefs.SetFloat(Const.VOLUME, MasterAudio.PlaylistMasterVolume );
		PlayerPrefs.SetFloat(Const.SE_VOLUME, MasterAudio.MasterVolumeLevel );
		PlayerPrefs.Save();
	}

	public void LoadVolumes()
	{
		// Falls back to 0.4 for the playlist volume and 1 for the master level when nothing is
		// saved.
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat(Const.VOLUME, 0.4f);
		MasterAudio.MasterVolumeLevel  =  PlayerPrefs.GetFloat(Const.SE_VOLUME, 1);
	}


// エンディング演出

	void StartEnding(){

		// Logs the clear to Firebase Analytics as an unlocked achievement.
		FirebaseAnalytics.LogEvent(
			FirebaseAnalytics.EventUnlockAchievement,
			FirebaseAnalytics.ParameterAchievementId, "Game_Cleared");

		// Music is faded to 0 for the ending jingle. ShowReviewView fades it back to 1 after 5
		// seconds; the saved music volume is PlaylistMasterVolume, which applies on top of the fade.
		MasterAudio.FadeAllPlaylistsToVolume(0,1);
		MasterAudio.PlaySound("All Clear_004");
		EndingCanvas.enabled = true;
		CongraturationCanvas.enabled = true;
		MasterAudio.StartPlaylist("Ocean");
		// The coroutine is started by name. It opens the review canvas after five seconds.
		StartCoroutine("ShowReviewView");

	}

	IEnumerator ShowReviewView(){
		yield return new WaitForSeconds(5f);
		ReviewViewCanvas.enabled = true;
		soundMan.PlaySound(SoundID.MenuOpen);
		MasterAudio.FadeAllPlaylistsToVolume(1,1);
	}

}
