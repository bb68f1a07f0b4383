/*
 * Runs a fishing round frame by frame: a mouse drag steers the hook sideways, and a switch on
 * GameState.currentState moves the hook's Rigidbody2D, redraws the line through LineCtrl and plays
 * sounds. Awake takes screen bounds and finds the controllers by hierarchy path. Start puts the
 * hook 2.5 units below the rod anchor and loads saved fish flags. HookCtrl moves the state to
 * SpeedUp and sets speedUpPos, which _updateSpeedUp starts from. LateUpdate runs after the hook
 * has moved, so the camera follows the hook's position for this frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager> {
	
	private CameraCtrl _cameraCtrl;
	private HookCtrl _hookCtrl;
	private LineCtrl _lineCtrl;
	private RodCtrl _rodCtrl;
	private BGFollowCtrl _bgFollowCtrl;
	private WaterFollowCtrl _waterFollowCtrl;

	/// <summary>
	/// World coordinates of the top-right screen corner, taken once in Awake.
	/// </summary>
	[HideInInspector]
	public float boundX;
	[HideInInspector]
	public float boundY;
	

	/// <summary>
	/// _hookDownPos is where the hook was when the current drag began, and steering is measured
	/// from it.
	/// </summary>
	private Vector3 _hookStartPos;
	private Vector3 _hookDownPos;
	private Rigidbody2D _hookRigid2d;
	private float _timer;

	// 便于获取移动当前位置
	private Vector3 _mouseDiff;
	// 记录初始按下鼠标处位置
	private Vector3 _mouseTouchPos;

	[SerializeField]
	private AnimationCurve _speedUpCurve;
	[SerializeField]
	private AnimationCurve _dropCurve;
	private float _upTimer;		// 上升用时
	private float _dropTimer;	// 下降用时
	private Vector3 _returnVelocity = Vector3.zero;

	[HideInInspector]
	public List<int> newFishList = new List<int>(0);

	/// <summary>
	/// Makes the surfacing sounds play once per rise; Over sets it back to true.
	/// </summary>
	private bool _exeOnce = true;

	void Awake () {
		Application.targetFrameRate = 300;
		Advertisement.Instance.InitAdsInGame();
		// 实时获取分辨率，限制钓钩的移动范围
		var tempPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
		boundX = tempPos.x;
		boundY = tempPos.y;
		_innerFind();
	}


	void Start () {
		// Start runs after every Awake, so _innerFind has already set _rodCtrl, and LineCtrl gets
		// its anchor here before Update first calls updateLineIdle.
		_hookStartPos = _rodCtrl.lineAnchor.position + new Vector3(0, -2.5f, 0);
		_hookCtrl.setHookStartPos(_hookStartPos);
		_timer = 0;

		_lineCtrl.lineAnchor = _rodCtrl.lineAnchor;
		_getNewFishList();

		AudioManager.Instance.playWhichClip((int)Sound.INTRO);
	}


	/// <summary>
	/// Index i holds the value saved under GameData.FISH plus (i + 1), or 0 when no value is saved.
	/// </summary>
	private void _getNewFishList () {
		for (var i = 0; i < 30; ++i) {
			newFishList.Add(PlayerPrefs.GetInt(GameData.FISH + (i + 1), 0));
		}
	}


	/// <summary>
	/// Moves the hook from speedUpPos back to the start point over 2 seconds along _speedUpCurve;
	/// for example, after 1 s the curve is sampled at 0.5. When the 2 seconds are up, it ends the
	/// round itself.
	/// </summary>
	private void _updateSpeedUp () {
		_upTimer += Time.deltaTime;
		var tempX = _upTimer / 2f;
		_hookRigid2d.position = Vector3.Lerp(_hookCtrl.speedUpPos, _hookStartPos, _speedUpCurve.Evaluate(tempX));
		if (tempX >= 1) {
			_upTimer = 0;
			GameState.currentState = GameState.State.Over;
			CollectPanelCtrl.Instance.runFloatingText();
		}
	}


	/// <summary>
	/// Moves the hook down to GetDeep units below the start over 2 seconds along _dropCurve, and
	/// keeps the rigidbody's x so that steering is not overwritten.
	/// </summary>
	private void _updateDrop () {
		_dropTimer += Time.deltaTime;
		var tempX = _dropTimer / 2f;
		var tempPos = Vector3.Lerp(_hookStartPos, _hookStartPos + Vector3.down * GameData.GetDeep(), _dropCurve.Evaluate(tempX));
		tempPos.x = _hookRigid2d.position.x;
		_hookRigid2d.position = tempPos;
		if (tempX >= 1) {
			// 计时器复位
			_upTimer = 0;
			// 手感调整
			_returnVelocity = Vector3.zero;
		}
	}


	/// <summary>
	/// The hook's x is its x at press time plus twice the drag, so a 1.5-unit drag moves it 3
	/// units. At a screen edge, x is clamped and the press point and hook base are taken again, so
	/// dragging back moves the hook off the edge at once.
	/// </summary>
	private void _updateXPos () {
		// 转换为屏幕坐标，限制钩子的水平移动范围
		Vector3 tempPos = _hookRigid2d.position;
		tempPos.x = _hookDownPos.x + _mouseDiff.x * 2;
		Vector3 screenPos = Camera.main.WorldToScreenPoint(tempPos);
		// 水平越过限定值，强制赋值
		if (screenPos.x > Screen.width) {
			screenPos.x = Screen.width;
			tempPos = Camera.main.ScreenToWorldPoint(screenPos);
			_mouseTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_hookDownPos = _hookCtrl.transform.position;
		}
		else if (screenPos.x < 0) {
			screenPos.x = 0;
			tempPos = Camera.main.ScreenToWorldPoint(screenPos);
			_mouseTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_hookDownPos = _hookCtrl.transform.position;
		}
		_hookRigid2d.position = tempPos;
	}


	/// <summary>
	/// Eases _returnVelocity toward a fixed upward value, then scales it by deltaTime * 60, so at
	/// 60 fps each frame moves the hook by exactly the stored amount.
	/// </summary>
	private void _updateFishCatch () {
		_returnVelocity = Vector3.Lerp(_returnVelocity, Vector3.up * 6f * Time.fixedDeltaTime, Time.deltaTime * 10);
		_hookCtrl.transform.position += _returnVelocity * Time.deltaTime * 60;
		_hookRigid2d.position = _hookCtrl.transform.position;
	}


	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			_mouseTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_hookDownPos = _hookCtrl.transform.position;
		}
		if (Input.GetMouseButton(0)) {
			_mouseDiff = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _mouseTouchPos;
		}

		switch (GameState.currentState) {
			case GameState.State.Idle:
				_mouseDiff = Vector3.zero;
				_hookDownPos = _rodCtrl.lineAnchor.position;
				_lineCtrl.updateLineIdle();
				_timer = 0;
			break;


			case GameState.State.Down:
				// This is the only place that checks for the switch to Wait, so this frame still
				// drops and steers the hook.
				if (_hookCtrl.transform.position.y < -GameData.GetDeep()) {
					GameState.currentState = GameState.State.Wait;
				}
				_updateDrop();
				_updateXPos();
				// Below y -10 the line takes the trailing form; above it, the line runs straight
				// from the rod anchor.
				if (_hookCtrl.transform.position.y < -10f) {
					_lineCtrl.updateLine();
				}
				else {
					_lineCtrl.updateLineIdle();
				}
			break;


			case GameState.State.Wait:
				_timer += Time.deltaTime;
				if (_timer > 0.8f) {
					GameState.currentState = GameState.State.Up;
					_timer = 0;
				}
				_lineCtrl.updateLine();
				_updateXPos();
			break;


			case GameState.State.Up:
				_updateFishCatch();
				_updateXPos();
				// 鱼钩上升至水面时，结算，更换当前状态为Over
				if (_hookCtrl.transform.position.y > -2f) {
					GameState.currentState = GameState.State.Over;
					CollectPanelCtrl.Instance.runFloatingText();
				}
				else if (_hookCtrl.transform.position.y > -4f) {
					_hookCtrl.transform.position = new Vector2(_rodCtrl.lineAnchor.position.x, _hookCtrl.transform.position.y);
					if (_exeOnce) {
						AudioManager.Instance.stopWhichClip((int)Sound.SPEEDUP);
						AudioManager.Instance.stopWhichClip((int)Sound.DROPING);
						AudioManager.Instance.stopWhichClip((int)Sound.PULLING);
						AudioManager.Instance.playWhichClip((int)Sound.SPLASH);
						AudioManager.Instance.playWhichClip((int)Sound.INTRO);

						_exeOnce = false;
					}
				}
				if (_hookCtrl.transform.position.y < -10f) {
					_lineCtrl.updateLine();
				}
				else {
					_lineCtrl.updateLineIdle();
				}
			break;


			case GameState.State.SpeedUp:
				// Unlike Up, SpeedUp ends on _updateSpeedUp's timer rather than on a depth check.
				if (_hookCtrl.transform.position.y > -4 && _exeOnce) {
						AudioManager.Instance.stopWhichClip((int)Sound.SPEEDUP);
						AudioManager.Instance.stopWhichClip((int)Sound.DROPING);
						AudioManager.Instance.stopWhichClip((int)Sound.PULLING);
						AudioManager.Instance.playWhichClip((int)Sound.SPLASH);
						AudioManager.Instance.playWhichClip((int)Sound.INTRO);
						_exeOnce = false;
				}
				_updateSpeedUp();
				_lineCtrl.updateLineIdle();
			break;


			case GameState.State.Over:
				_hookCtrl.transform.position = new Vector2(_rodCtrl.lineAnchor.position.x, -2.1f);
				_lineCtrl.updateLineIdle();
				_exeOnce = true;
			break;

			default:
			break;
		}
	}

	void LateUpdate () {
		_cameraCtrl.followTarget(_hookCtrl.transform.position.y + 2);
		// Water and background follow the camera only at or below y -15; above that they stay at
		// -15.
		if (_cameraCtrl.transform.position.y <= -15f) {
			_waterFollowCtrl.transform.position = new Vector2(0, _cameraCtrl.transform.position.y);
			_bgFollowCtrl.transform.position = new Vector2(0, _cameraCtrl.transform.position.y);
		}
		else {
			_waterFollowCtrl.transform.position = new Vector2(0, -15);
			_bgFollowCtrl.transform.position = new Vector2(0, -15);
		}
		

	}

	/// <summary>
	/// If any of these paths is missing, Find returns null and GetComponent then throws.
	/// </summary>
	void _innerFind () {
		_cameraCtrl = Camera.main.GetComponent<CameraCtrl>();
		_hookCtrl = transform.Find("Boat/Player/Hook").GetComponent<HookCtrl>();
		_hookRigid2d = _hookCtrl.GetComponent<Rigidbody2D>();
		_lineCtrl = transform.Find("Boat/Player/Hook").GetComponent<LineCtrl>();
		_rodCtrl = transform.Find("Boat/Player/Rod").GetComponent<RodCtrl>();
		_bgFollowCtrl = transform.Find("BGFollow").GetComponent<BGFollowCtrl>();
		_waterFollowCtrl = transform.Find("WaterFollow").GetComponent<WaterFollowCtrl>();
	}




}
