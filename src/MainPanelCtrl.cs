/*
 * Main menu: shows coins, three paid upgrades (deep, net, off) and a sound toggle, and starts a
 * round. Each upgrade handler returns early at its maximum; otherwise it charges the price if
 * coins cover it and then refreshes the panel. showMainPanelMsg scrolls the coin count and greys
 * out buttons that are at their maximum or cannot be afforded. It also writes labels in English or
 * Chinese and shows the sound button that matches the saved SILENCE flag. The start button sets
 * the state to Down, which starts GameManager's drop, and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainPanelCtrl : MonoBehaviour
{
	private Text _moneyLab;
	private Text _maxLab;

	private Transform _deepBtn;
	private Text _deepLab;
	private Text _deepNum;
	private Text _deepPrice;

	private Transform _netBtn;
	private Text _netLab;
	private Text _netNum;
	private Text _netPrice;
	
	private Transform _offBtn;
	private Text _offLab;
	private Text _offNum;
	private Text _offPrice;

	private Transform _soundOnBtn;
	private Transform _soundOffBtn;


	void Awake () {
		// Coin
		_moneyLab = transform.Find("MoneyLab").GetComponent<Text>();
		_maxLab = transform.Find("MaxLab").GetComponent<Text>();
		// Deep
		_deepBtn = transform.Find("DeepBtn");
		_deepLab = transform.Find("DeepBtn/DeepLab").GetComponent<Text>();
		_deepNum = transform.Find("DeepBtn/DeepNum").GetComponent<Text>();
		_deepPrice = transform.Find("DeepBtn/DeepPrice").GetComponent<Text>();
		// Net
		_netBtn = transform.Find("NetBtn");
		_netLab = transform.Find("NetBtn/NetLab").GetComponent<Text>();
		_netNum = transform.Find("NetBtn/NetNum").GetComponent<Text>();
		_netPrice = transform.Find("NetBtn/NetPrice").GetComponent<Text>();
		// Off
		_offBtn = transform.Find("OffBtn");
		_offLab = transform.Find("OffBtn/OffLab").GetComponent<Text>();
		_offNum = transform.Find("OffBtn/OffNum").GetComponent<Text>();
		_offPrice = transform.Find("OffBtn/OffPrice").GetComponent<Text>();

		_soundOnBtn = transform.Find("SoundOnBtn");
		_soundOffBtn = transform.Find("SoundOffBtn");

		// 初始赋值金钱
		_moneyLab.text = "$" + string.Format("{0:N0}", GameData.GetCoin());
	}

	void OnEnable () {
		showMainPanelMsg();
		// 显示banner广告
		Advertisement.Instance.ShowAdmobBar();
		_ifShowMax();
	}

	// 开始下沉游戏开始
	public void onStartBtnClk () {
		// 暂停bgm
		AudioManager.Instance.pauseWhichClip((int)Sound.INTRO);
		AudioManager.Instance.playWhichClip((int)Sound.PULLING);
		AudioManager.Instance.playWhichClip((int)Sound.WIND);
		AudioManager.Instance.playWhichClip((int)Sound.DROPING);
		// 隐藏banner广告
		Advertisement.Instance.HideAdmobBar();
		// 记录开始游戏事件
		Advertisement.Instance.FlurryLogEvent(1001);
		// 根据地图更新当前关卡要钓的鱼
		FishManager.Instance.updateFish();

		BoatCtrl.Instance.killShake();
		GameState.currentState = GameState.State.Down;
		this.gameObject.SetActive(false);
		// 标记首次游戏已结束
		GameData.SetFirstGameAsFalse();
	}


	public void onTestBtnClk () {
		AudioManager.Instance.stopWhichClip((int)Sound.SPEEDUP);
	}


	/// <summary>
	/// The click sound is played before audio is silenced.
	/// </summary>
	public void onSoundOnBtnClk () {
		AudioManager.Instance.playWhichClip((int)Sound.CLICK);
		AudioManager.Instance.setAudioSilence(true);
		
		_soundOffBtn.gameObject.SetActive(true);
		_soundOnBtn.gameObject.SetActive(false);
	
	}


	public void onSoundOffBtnClk () {
		AudioManager.Instance.setAudioSilence(false);
		AudioManager.Instance.playWhichClip((int)Sound.INTRO);

		_soundOffBtn.gameObject.SetActive(false);
		_soundOnBtn.gameObject.SetActive(true);
	}


	/// <summary>
	/// The price is read before SetDeep, so the charge is for the current level. The early return
	/// at the maximum skips the panel refresh.
	/// </summary>
	public void onDeepBtnClk () {
		if (GameData.GetDeep() >= GameData.MAX_DEEP) {
			AudioManager.Instance.playWhichClip((int)Sound.CLICK);
			return;
		}
		if (GameData.GetCoin() >= GameData.CurrentDeepNeedCoin()) {
			AudioManager.Instance.playWhichClip((int)Sound.PUTCOIN);
			GameData.AddCoin(-GameData.CurrentDeepNeedCoin());
			GameData.SetDeep(1);
		}
		else {
			AudioManager.Instance.playWhichClip((int)Sound.CLICK);
		}
		showMainPanelMsg();
	}


	public void onNetBtnClk () {
		if (GameData.GetNet() >= GameData.MAX_NET) {
			AudioManager.Instance.playWhichClip((int)Sound.CLICK);
			return;
		}
		if (GameData.GetCoin() >= GameData.CurrentNetNeedCoin()) {
			AudioManager.Instance.playWhichClip((int)Sound.PUTCOIN);
			GameData.AddCoin(-GameData.CurrentNetNeedCoin());
			GameData.SetNet(1);
		}
		else {
			AudioManager.Instance.playWhichClip((int)Sound.CLICK);
		}
		showMainPanelMsg();
	}


	
	public void onOffBtnClk () {
		if (GameData.GetOff() >= GameData.MAX_OFF) {
			AudioManager.Instance.playWhichClip((int)Sound.CLICK);
			return;
		}
		if (GameData.GetCoin() >= GameData.CurrentOffNeedCoin()) {
			AudioManager.Instance.playWhichClip((int)Sound.PUTCOIN);
			GameData.AddCoin(-GameData.CurrentOffNeedCoin());
			// Each off upgrade adds 3 rather than 1.
			GameData.SetOff(3);
		}
		else {
			AudioManager.Instance.playWhichClip((int)Sound.CLICK);
		}
		showMainPanelMsg();
	}


	/// <summary>
	/// Shows the coin-cap label in the current language once coins reach MAX_COIN.
	/// </summary>
	private void _ifShowMax () {
		if (GameData.ShowEnglishVersion) {
			if (GameData.GetCoin() >= GameData.MAX_COIN) {
				_maxLab.text = "MAX";
				_maxLab.gameObject.SetActive(true);
			}
			else {
				_maxLab.gameObject.SetActive(false);
			}
		}
		else {
			if (GameData.GetCoin() >= GameData.MAX_COIN) {
				_maxLab.text = "最大";
				_maxLab.gameObject.SetActive(true);
			}
			else {
				_maxLab.gameObject.SetActive(false);
			}
		}
	}


	public void showMainPanelMsg () {
		// _ifShowMax is passed to scrollNumber as a callback, and OnEnable also calls it directly.
		ScrollNumber.Instance.scrollNumber(_moneyLab, GameData.GetCoin(), true, 0, delegate {_ifShowMax();});
		// 达到一定程度变灰，覆盖原有Color
		if (GameData.GetDeep() < GameData.MAX_DEEP && GameData.GetCoin() >= GameData.CurrentDeepNeedCoin()) {
			_deepBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		else {
			_deepBtn.GetComponent<Image>().color = new Color(0.78f, 0.78f, 0.78f, 1f);
		}
		if (GameData.GetNet() < GameData.MAX_NET && GameData.GetCoin() >= GameData.CurrentNetNeedCoin()) {
			_netBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		else {
			_netBtn.GetComponent<Image>().color = new Color(0.78f, 0.78f, 0.78f, 1f);
		}
		if (GameData.GetOff() < GameData.MAX_OFF && GameData.GetCoin() >= GameData.CurrentOffNeedCoin()) {
			_offBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		else {
			_offBtn.GetComponent<Image>().color = new Color(0.78f, 0.78f, 0.78f, 1f);
		}

		// Depth is shown in tens, so level 7 reads "70M".
		_deepNum.text = string.Format("{0:N0}", GameData.GetDeep() * 10) + "<size=23>M</size>";
		_netNum.text = string.Format("{0:N0}", GameData.GetNet()) + " " + (GameData.ShowEnglishVersion? "FISH": "条鱼");
		_offNum.text = string.Format("{0:N0}", GameData.GetOff()) + "<size=23>$/MIN</size>";
		_deepLab.text = GameData.ShowEnglishVersion? "<size=23>LENGTH</size>" : "深度";
		_netLab.text = GameData.ShowEnglishVersion? "<size=23>STRENGTH</size>" : "渔网尺寸";
		_offLab.text = GameData.ShowEnglishVersion? "<size=23>OFFLINE</size>\n<size=23>EARNINGS</size>" : "离线收益";

		_deepPrice.text = "$" + string.Format("{0:N0}", GameData.CurrentDeepNeedCoin());
		_netPrice.text = "$" + string.Format("{0:N0}", GameData.CurrentNetNeedCoin());
		_offPrice.text = "$" + string.Format("{0:N0}", GameData.CurrentOffNeedCoin());
		// At the maximum, the price text is replaced with the MAX label.
		if (GameData.GetDeep() >= GameData.MAX_DEEP) {
			_deepPrice.text = GameData.ShowEnglishVersion? "MAX" : "最大";

		}
		if (GameData.GetNet() >= GameData.MAX_NET) {
			_netPrice.text = GameData.ShowEnglishVersion? "MAX" : "最大";

		}
		if (GameData.GetOff() >= GameData.MAX_OFF) {
			_offPrice.text = GameData.ShowEnglishVersion? "MAX" : "最大";

		}

		// 判断是否为静音状态
		if (PlayerPrefs.GetInt(AudioManager.SILENCE) == 1) {
			_soundOffBtn.gameObject.SetActive(true);
			_soundOnBtn.gameObject.SetActive(false);
		}
		else {
			_soundOffBtn.gameObject.SetActive(false);
			_soundOnBtn.gameObject.SetActive(true);
		}
	}


	public void onStorePanelBtnClk () {
		AudioManager.Instance.playWhichClip((int)Sound.CLICK);
		UIManager.Instance.showStorePanel();
	}

}
